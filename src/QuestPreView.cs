/*
 * Fills a quest preview panel for a chosen map index and mode. ChangeQuestInfo sets the complete
 * markers and buttons, writes the main quest's target, description and progress from the rank
 * quest manager, and writes the sub quest's fish and catch count from player data. For map-bound
 * main quests it also calls ShowQuestTip, which warns when the chosen map differs from the quest's
 * map, or else shows a rank hint. The last index and mode are kept for the sub quest popup, and
 * the arrow's collapsed state lives in Player.IsShowQuestPreView and is mirrored in its collider
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestPreView : MonoBehaviour
{
	/// <summary>
	/// Index 0 belongs to the main quest and index 1 to the sub quest, as ChangeQuestInfo sets
	/// them.
	/// </summary>
	public GameObject[] Complete;
	public UILabel[] Label_MainQuestInfo;
	public UILabel[] Label_SubQuestInfo;
	public UILabel[] Label_QuestTabName;
	public GameObject[] mainQuestBtn;
	public GameObject[] subQuestBtn;
	public UILabel[] labelMainQuestBtn;
	public UILabel[] labelSubQuestBtn;
	public UISprite sprMainQuestModeCon;
	public UIPlayTween BTN_arrow_Sprite;
    public GameObject HelpFocus;

	/// <summary>
	/// Written by ChangeQuestInfo and passed to the sub quest popup in OnClickQuestPreView.
	/// </summary>
	private int m_imapIndex = 0;
	private int m_imapMode = 0;

    public GameObject questTip;
    public UISprite sprAlert;
    public UISprite sprTipBg;
    public UILabel LabelTip;

    /// <summary>
    /// Channels are byte values divided by 255; this warning colour and the tip colour below differ
    /// only in their red and green parts.
    /// </summary>
    private Color warning_color = new Color(225.0f / 255.0f, 47.0f / 255.0f, 0, 1);
    private Color tip_color = new Color(103.0f / 255.0f, 246.0f / 255.0f, 0, 1);

    private static Dictionary<string, int> ui;

    void Start()
    {
        // The flag is set to true just before SetPreView, so the panel starts expanded and
        // SetPreView takes its else branch.
        Player.Instance().IsShowQuestPreView = true;
        for (int i = 0; i < 2; i++)
        {
            // Tab names come from quest text ids 1 and 2 and button labels from ids 6 and 7; the
            // main and sub button at the same index get the same text.
            Label_QuestTabName[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(1 + i);

            string str = RF2UI_Control.instance().m_UI_SystemFont.GetQuest(6 + i);
            labelMainQuestBtn[i].text = str;
            labelSubQuestBtn[i].text = str;

        }
        SetPreView();

        ViewHelpFocus(false);
    }

    public void ShowQuestTip(int mapIndex, int mapMode, Class_RankQuest_grp currentMainQuest)
    {
        // Stages at or beyond MAX_STAGE return before the tip is hidden, so the tip keeps its
        // previous state.
        if (mapIndex >= RF2UI_Control.instance().selectMapControl.MAX_STAGE)
            return;

        questTip.SetActive(false);
        int id = 0;
        id = GlobalData.Instance().GetMapID(mapIndex, mapMode);
        // parameter1 holds the quest's map id here; a mismatch shows the warning with "#" replaced
        // by that map's name.
        if (id != currentMainQuest.parameter1)
        {
            sprTipBg.color = warning_color;
            LabelTip.color = warning_color;
            sprAlert.color = warning_color;
            string str = string.Empty;
            str = RF2UI_Control.instance().m_UI_SystemFont.GetQuestTip(2);
            str = str.Replace("#", RF2UI_Control.instance().m_SourceTextData.Get_MapName(currentMainQuest.parameter1));
            LabelTip.text = str;
            questTip.SetActive(true);
        }
        else
        {
            int level = 0;
            level = RF2UI_Control.instance().rankQuest_Mamanger.QuestTip(id);
            // A negative level leaves the tip hidden.
            if (level < 0)
                return;
            // Levels 0 to 6 index the rank letters, e.g. level 3 gives "B"; level 100 shows the
            // green hint text; any other level keeps the label's previous text and colours but
            // still shows the tip.
            if (level <= 6)
            {
                string str = RF2UI_Control.instance().m_UI_SystemFont.GetQuestTip(0);
                string[] str2 = new string[] { "E", "D", "C", "B", "A", "S", "SS" };
                str = str.Replace("#", str2[level]);
                LabelTip.text = str;

                sprTipBg.color = warning_color;
                LabelTip.color = warning_color;
                sprAlert.color = warning_color;
            }
            else if (level == 100)
            {
                LabelTip.text = RF2UI_Control.instance().m_UI_SystemFont.GetQuestTip(1);

                sprTipBg.color = tip_color;
                LabelTip.color = tip_color;
                sprAlert.color = tip_color;
            }
            questTip.SetActive(true);
        }
    }

	public void ChangeQuestInfo(int mapIndex, int mapMode)
	{
        // Same MAX_STAGE guard as in ShowQuestTip; nothing on the panel is updated for such
        // stages.
        if (mapIndex >= RF2UI_Control.instance().selectMapControl.MAX_STAGE)
            return;

		this.m_imapIndex = mapIndex;
		this.m_imapMode = mapMode;
		
        if (RF2UI_Control.instance().rankQuest_Mamanger.IsComplete())
		{
			mainQuestBtn[0].SetActive(false);
			mainQuestBtn[1].SetActive(true);
			Complete[0].SetActive(true);
		}
		else
		{
			mainQuestBtn[0].SetActive(true);
			mainQuestBtn[1].SetActive(false);
			Complete[0].SetActive(false);
		}

		if (Player.Instance().GetMapQuestFishState_Clear(mapIndex, mapMode))
		{
			subQuestBtn[0].SetActive(false);
			subQuestBtn[1].SetActive(true);
			Complete[1].SetActive(true);
		}
		else
		{
			subQuestBtn[0].SetActive(true);
			subQuestBtn[1].SetActive(false);
			Complete[1].SetActive(false);
		}

		string[] level = new string[] { "E", "D", "C", "B", "A", "S" ,"SS"};
        // 메인 퀘스트
        if (RF2UI_Control.instance().rankQuest_Mamanger.GetCompleteEND())
        {
            // When every main quest is finished, only the middle label stays visible with the
            // all-clear text, and the detail button replaces the complete button set above.
            Label_MainQuestInfo[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("QuestAllClear");
            Label_MainQuestInfo[0].gameObject.SetActive(false);
            Label_MainQuestInfo[2].gameObject.SetActive(false);
            mainQuestBtn[0].SetActive(true);
            mainQuestBtn[1].SetActive(false);
            Complete[0].SetActive(false);
            sprMainQuestModeCon.gameObject.SetActive(false);
        }
        else
        {
		    int currentQuestIndex_rank = RF2UI_Control.instance().rankQuest_Mamanger.NowQuestNumber;
		    // NowQuestNumber indexes RankQuest_Data directly; the quest type selects the
		    // description key, e.g. "MainQuest_Info_2", and sets the meaning of the parameters
		    // used below.
		    Class_RankQuest_grp currentMainQuest =  RF2UI_Control.instance().rankQuest_Mamanger.RankQuest_Data[currentQuestIndex_rank];

		    int Quest_Type = currentMainQuest.Quest_Type;
            string cont =RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("MainQuest_Info_" + Quest_Type);

		    string mapname = string.Empty;
            if (Quest_Type == 1)
            {
                // Types 1, 6 and 7 are not tied to a map, so they show a fixed location text and
                // hide the day/night icon; every other type names the quest map, shows a sun or
                // moon icon and runs ShowQuestTip.
                mapname = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("MainQuest_Map_All");
                sprMainQuestModeCon.gameObject.SetActive(false);
            }
            else if (Quest_Type == 6)
            {
                mapname = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("MainQuest_Map_Shop");
                sprMainQuestModeCon.gameObject.SetActive(false);
            }
			else if(Quest_Type == 7)
			{
				mapname = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("IconName_9");   //부스터 아이템
				sprMainQuestModeCon.gameObject.SetActive(false);
			}
            else
            {
                mapname = RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg(currentMainQuest.parameter1);

                if (GlobalData.Instance().IsDayMode(currentMainQuest.parameter1))
                    sprMainQuestModeCon.spriteName = "pico_sun_small";
                else
                    sprMainQuestModeCon.spriteName = "pico_moon_small";
                sprMainQuestModeCon.gameObject.SetActive(true);
                ShowQuestTip(mapIndex, mapMode, currentMainQuest);
            }

		    switch (Quest_Type)
		    {
			    case 1:
				    Label_MainQuestInfo[0].text = mapname;
				    cont = cont.Replace("#",""+currentMainQuest.parameter1);
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter1_player + " / " + currentMainQuest.parameter1;
				    break;
			    case 2:
				    Label_MainQuestInfo[0].text = mapname;
                    // parameter2 is a rank index here, e.g. 4 gives "A"; progress uses parameter3.
                    cont = cont.Replace("#", level[(int)currentMainQuest.parameter2]);
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter3_player + " / " + currentMainQuest.parameter3;
				    break;
			    case 3:

				    Label_MainQuestInfo[0].text = mapname;
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter2_player + " / " + currentMainQuest.parameter2;
				    break;
			    case 4:
				    Label_MainQuestInfo[0].text = mapname;
				    cont = cont.Replace("#", RF2UI_Control.instance().m_UI_SystemFont.getFishName((int)currentMainQuest.parameter2));
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter3_player + " / " + currentMainQuest.parameter3;
				    break;
			    case 5:
				    Label_MainQuestInfo[0].text = mapname;
				    // parameter2 is shown with two decimals, e.g. 1.5 becomes "1.50".
				    cont = cont.Replace("#", string.Format("{0:f2}",currentMainQuest.parameter2));
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter3_player + " / " + currentMainQuest.parameter3;
				    break;
			    case 6:
				    Label_MainQuestInfo[0].text = mapname;
				    // A parameter1 below 200 is read as a rod id and one below 300 as a line id;
				    // higher values leave "#" in the text. Progress only reflects IsComplete.
				    if (currentMainQuest.parameter1 < 200)
				    {
                        cont = cont.Replace("#", RF2UI_Control.instance().m_UI_SystemFont.GetRodName((int)currentMainQuest.parameter1));
				    }
				    else if (currentMainQuest.parameter1 < 300)
				    {
                        cont = cont.Replace("#", RF2UI_Control.instance().m_UI_SystemFont.GetLineName((int)currentMainQuest.parameter1));
				    }
				    Label_MainQuestInfo[1].text = cont;

				    if (RF2UI_Control.instance().rankQuest_Mamanger.IsComplete())
				    {
					    Label_MainQuestInfo[2].text = "1 / 1";
				    }
				    else
				    {
					    Label_MainQuestInfo[2].text = "0 / 1";
				    }
				    break;
			    case 7:
				    Label_MainQuestInfo[0].text = mapname;
				    cont = cont.Replace("#", "" + currentMainQuest.parameter1);
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter1_player + " / " + currentMainQuest.parameter1;
				    break;
			    case 8:
				    Label_MainQuestInfo[0].text = mapname;
				    cont = cont.Replace("#", RF2UI_Control.instance().m_UI_SystemFont.getFishName((int)currentMainQuest.parameter2));
				    Label_MainQuestInfo[1].text = cont;
				    Label_MainQuestInfo[2].text = currentMainQuest.parameter3_player + " / " + currentMainQuest.parameter3;
				    break;
		    }

		    // Whatever the case wrote is wrapped in brackets, e.g. "3 / 10" becomes "( 3 / 10 )".
		    Label_MainQuestInfo[2].text = "( " + Label_MainQuestInfo[2].text + " )";
        }
		// 서브퀘스트

		if (Player.Instance().CheckMapQuestMax(mapIndex, mapMode))
		{
			// When the map's sub quests are at their maximum, only the third label stays visible,
			// holding the all-clear text.
			Label_SubQuestInfo[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("QuestAllClear");
			Label_SubQuestInfo[2].gameObject.SetActive(true);
			Label_SubQuestInfo[0].gameObject.SetActive(false);
			Label_SubQuestInfo[1].gameObject.SetActive(false);
		}
		else
		{
			// Field 1 of the map quest data is parsed as the fish id and field 2 as the goal;
			// int.Parse throws on text that is not a number.
			int fishid = int.Parse(Player.Instance().GetMapQuestData(mapIndex, 1, mapMode));
		    int fishCatchCount = 0;
            int questMax = 0;

		    // Mode 0 reads the normal catch counts and mode 1 the Ex counts; any other mode leaves
		    // count and goal at 0, shown as "( 0 / 0 )".
		    switch (mapMode)
		    {
			    case 0:
				    fishCatchCount = Player.Instance().MapQuest_FishEA_Normal[mapIndex];
                    questMax = int.Parse(Player.Instance().GetMapQuestData(mapIndex, 2, mapMode));
				    break;
			    case 1:
				    fishCatchCount = Player.Instance().MapQuest_FishEA_Ex[mapIndex];
                    questMax = int.Parse(Player.Instance().GetMapQuestData(mapIndex, 2, mapMode));
				    break;
		    }
		    FishData data2 = GlobalData.Instance().GetFishDataOriginal(fishid);

		    // The fish's level indexes the same rank letters, giving text such as "(B) " followed
		    // by the fish name.
		    Label_SubQuestInfo[0].text = "(" + level[(int)data2.level] + ") " + RF2UI_Control.instance().m_UI_SystemFont.getFishName(fishid);
		    Label_SubQuestInfo[1].text = "( " + fishCatchCount.ToString() + " / " + questMax.ToString() + " )";
			
			Label_SubQuestInfo[0].gameObject.SetActive(true);
			Label_SubQuestInfo[1].gameObject.SetActive(true);
			Label_SubQuestInfo[2].gameObject.SetActive(false);
		}
	}

	public void SetPreView()
	{
		// When the panel is collapsed, the arrow tween plays forward and the hit area shifts 26
		// units right; when expanded, it shifts 26 left. The size is reset in both cases.
		if (!Player.Instance().IsShowQuestPreView)
		{
            BTN_arrow_Sprite.Play(true);
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(26, 0, 0);
		}
		else
		{
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(-26, 0, 0);
		}
		BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().size = new Vector3(80, 170, 0);
	}

    public void OnClickQuestPreView(GameObject go)
    {
        switch(go.name)
        {
            case "BTN_Main_Detail":
            case "BTN_Main_Complete":
                // Main quest buttons open the popup with fixed arguments, while sub quest buttons
                // pass the map index and mode saved by the last ChangeQuestInfo.
                RF2UI_Control.instance().popup_control.ShowQuest_030_Window(1,0,0);
                break;
            case "BTN_Sub_Detail":
            case "BTN_Sub_Complete":
                RF2UI_Control.instance().popup_control.ShowQuest_030_Window(0,m_imapIndex,m_imapMode);
                break;
        }
    }

	public void TweenEnd_Arrow(GameObject go)
	{
		// An arrow at exactly zero z rotation after the tween counts as collapsed and any other
		// angle as expanded; the collider offset follows the same ±26 rule as SetPreView.
		if (go.transform.localEulerAngles.z == 0)
		{
			Player.Instance().IsShowQuestPreView = false;
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(26, 0, 0);
		}
		else
		{
			Player.Instance().IsShowQuestPreView = true;
            BTN_arrow_Sprite.gameObject.GetComponent<BoxCollider>().center = new Vector3(-26, 0, 0);
		}
	}

	public void ViewHelpFocus(bool isShow)
    {
        HelpFocus.SetActive(isShow);
    }
}
