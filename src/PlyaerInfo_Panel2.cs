/*
 * Fills the player-info panel once, in Awake. It sets localized captions, then the name, the VIP
 * icon, and strength, tension and line length from the equipped rod, line and lure with their
 * bonus lines. It also sets experience, the rank label and the trophy. Later Player changes are
 * not redrawn by this class. Buttons close the panel or toggle the status-info box.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlyaerInfo_Panel2 : MonoBehaviour
{
	public GameObject[] Trophy_grp;

	public UILabel Rank_Label;
    public UILabel RankLV_Label;


	public UILabel playerSTR;
	public UILabel playerTEN;
	public UILabel playerLength;
    public UILabel playerName;

	public UISlider Player_Exp_Slider;
	public UILabel EXP_Value;
	public UILabel TotalEXP_Value;

	public UILabel[] UI_FontText;
    public UILabel lengthFontText;

    public GameObject memberShipIcon;

    public GameObject statusInfo;
    public UILabel statusInfoLabel;

    RF2UI_Control mUiControl;
	
	void Awake()
	{
		// RF2UI_Control must exist before this panel wakes, since every caption below reads from
		// it.
		mUiControl = RF2UI_Control.instance();

        statusInfo.SetActive(false);

        // UI_FontText must hold at least six labels.
        UI_FontText[0].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(0); //"스트랭스";
		UI_FontText[1].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(1); //"LV";
		UI_FontText[2].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(2); //"텐션";
		UI_FontText[3].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(4); //"바이탈리티";
		UI_FontText[4].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(5); //"에보이던스";
		UI_FontText[5].text = mUiControl.m_UI_SystemFont.GetPlayerInfo(19); //누적경험치
        lengthFontText.text = mUiControl.m_UI_SystemFont.GetBattle_Pause(4); //줄보호;

        statusInfoLabel.text = mUiControl.m_UI_SystemFont.GetPlayerInfo(21);

		initInfo();
	}
	/// <summary>
	/// Shows the one-based level number and the rank name looked up with the zero-based rank.
	/// </summary>
	void SetPlayerInfoRankLabel(int lv, int FontKind)
	{
        RankLV_Label.text = lv.ToString();
        
        Rank_Label.text = mUiControl.m_SourceTextData.Get_RankName(lv - 1); 
	}

    void initInfo()
    {
		Player player = Player.Instance();
		int Rank = (int)player.Rank;

		playerName.text = GameMain.Instance().NICKNAME;

        memberShipIcon.SetActive(Player.Instance().IsTotalVIP);

		playerSTR.text = player.GetEquippedRodData().power.ToString();
		// A lure power bonus adds a second line in NGUI color markup; for example, power 40 with
		// bonus 5 shows 40 above (+5).
		if (player.GetEquippedLureData().powerPlus != 0 )
		{
			playerSTR.text += "\n[7DF7FF](+" + player.GetEquippedLureData().powerPlus + ")[-]";
		}

		playerTEN.text = player.GetEquippedLineData().tension.ToString();
		if(player.GetEquippedLureData().tensionPlus != 0 )
		{
			playerTEN.text += "\n[7DF7FF](+" + player.GetEquippedLureData().tensionPlus + ")[-]";
		}

		//줄보호 설정
		int plusLimitProtect = player.PlusLimit;
		
		// The snap distance is truncated to a whole number, so 123.7 shows 123; a positive
		// PlusLimit adds a bonus line.
		playerLength.text = ((int)(float)player.GetEquippedLineData().lineSnapDistance).ToString();
		
		if(plusLimitProtect > 0)
		{
			playerLength.text += "\n[7DF7FF](+" + plusLimitProtect + ")[-]";
		}
				
		int LvInfo = 0;
        // At rank 39 and above, the bar is full and the next-level total shows "-".
        if (Rank < 39)
        {
            Player_Exp_Slider.value = player.CurExp / player.NextExp;
            EXP_Value.text = (int)player.CurExp + "/" + (int)player.NextExp;
            TotalEXP_Value.text = ((int)player.TotalExp).ToString();
        }
        else
        {
            Player_Exp_Slider.value = 1;
			EXP_Value.text = (int)player.CurExp + "/-";
			TotalEXP_Value.text = ((int)player.TotalExp).ToString();
        }    

		// The trophy tier is rank / 5 capped at 7, so rank 23 gives tier 4.
		LvInfo = Rank / 5;
		if (LvInfo >= 7)
		{
			LvInfo = 7;
		}
		SetPlayerInfoRankLabel(Rank + 1, LvInfo >= 6 ? 3 : LvInfo % 3);					//grade or lv MODE


		// Only the trophy for the tier stays active, so Trophy_grp needs eight entries.
		for (int i = 0; i < 8; i++)
		{

			if(LvInfo != i)
			{
				Trophy_grp[i].SetActive(false);
			}
			else
			{
				Trophy_grp[i].SetActive(true);
			}
		}
    }

    /// <summary>
    /// Only the close button's name is handled; it asks mUiControl to close the panel.
    /// </summary>
    public void PlayerInfoBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "2_xBtn_PlayerInfo":
                mUiControl.ClosePlayerInfo();
                break;
        }
        
    }

    /// <summary>
    /// Shows the status-info box, and hides it again when the background window is clicked.
    /// </summary>
    void OnBtn(GameObject go)
    {
        switch (go.name)
        {
            case "StatusInfoBtn":
                statusInfo.SetActive(true);
                break;
            case "200_BackgroundWindow":
                statusInfo.SetActive(false);
                break;
        }
    }
}
