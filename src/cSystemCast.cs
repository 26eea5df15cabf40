/*
 * Runs the casting phase of a fishing round, between leaving idle and the lure landing. Start
 * fires the lure shot and camera tracking, resolves which casting-spot bonus the throw landed on
 * and shows its label, counts the cast toward achievements and wears down the equipped rod and
 * line. Update plays the throw sound, pulls the line toward the camera and advances an on-screen
 * distance counter. End resets the camera, hides the lure object and clears the per-cast fields so
 * the next Start begins fresh.
 */
using UnityEngine;

public class cSystemCast : GameSystem
{
    /// <summary>
    /// Label text indexed by castBonusType (0–7). Each adjacent pair shares one icon in Start's
    /// switch, for example 0 and 1 both show BigFish_sprite with "+ 10%" and "+ 25%".
    /// </summary>
    string[] castBonusStr = new string[]{ "+ 10%", "+ 25%", "+ 20%", "+ 50%","+ 5%", "+ 15%", "+ 5%", "+ 15%"};

    /// <summary>
    /// Time.time when Start ran. Update uses it to switch the line point after 1.5 seconds.
    /// </summary>
    float startTime = 0;
    /// <summary>
    /// Animated distance readout that grows each frame until it is reset in Start.
    /// </summary>
    float castfeet  = 0;
    bool  sndPlay = false;

    public override void Start()
    {
        GameData gameData = GameData.Instance();
        Player player = Player.Instance();
        
		gameData.CastDistance030( player.GetEquippedLineData() );
        
        
        LureManager.Instance().LureShot();
        CameraManager.Instance().TrackingStart();
        
        BattleUI.Instance().ShowCastPanel(true);

        RF2UI_Control.instance().facebook_json.Game_Start();    //낚시를 시작
        
        if(RF2UI_Control.instance().NoUIBattle == false)
        {
            BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().setRotation(false);
            
            // The spot manager reports which bonus spot the cast hit. A negative value means no
            // bonus, and then nothing is shown.
            BattleUI.Instance().castBonusType = BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().getSelectSpotKind();
            if(BattleUI.Instance().castBonusType > -1)
            {
                Transform obj = BattleUI.Instance().iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
                obj.FindChild("Bonus_Number").gameObject.GetComponent<UILabel>().text = castBonusStr[BattleUI.Instance().castBonusType];

                switch(BattleUI.Instance().castBonusType)
                {
                case 0:
                case 1:
                    obj.FindChild("BigFish_sprite").gameObject.SetActive(true);
                    break;
                case 2:
                case 3:
                    obj.FindChild("EXP_sprite").gameObject.SetActive(true);
                    break;
                case 4:
                case 5:
                    obj.FindChild("STR_sprite").gameObject.SetActive(true);
                    break;
                case 6:
                case 7:
                    obj.FindChild("TEN_sprite").gameObject.SetActive(true);
                    break;
                }
                
                BattleUI.Instance().iTween_TXT_Bonus.SetActive(true);
                // Clears the all-points flag after a bonus is used. cSystemIdle only spends item
                // 411 to set it again while it is false.
                BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().IsAllPoint = false;
			}
			else
			{
				BattleUI.Instance().castBonusType = -1;
			}
		}
		else
		{
			BattleUI.Instance().castBonusType = -1;
		}
            
		//페로몬 사용했으면
		if(player.UsePeromon)
		{
			RF2UI_Control.instance().Buff_Middle_grp[1].SetActive(true);

			Transform obj = BattleUI.Instance().iTween_TXT_PermonBonus.transform.GetChild(0).GetChild(0);
			obj.FindChild("Bonus_Number").gameObject.GetComponent<UILabel>().text = "+50%";
			BattleUI.Instance().iTween_TXT_PermonBonus.SetActive(true);
		}
        
        // Restarting the counter and the clock here keeps Update's feet readout and 1.5 s switch
        // measured from this cast.
        castfeet = 0;
        startTime = Time.time;
        
        GameCenterData.fishingCount++;
        GameCenterData.CheckAchievement();
        
        RF2UI_Control.instance().ShowBattleCast();
       
        RodData rodData		= player.GetEquippedRodData();
        LineData lineData	= player.GetEquippedLineData();

        //rival battle시에는 내구도 안깎는다
        if (!RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            // Rival battles skip wear. Otherwise each cast costs one point of durability on both
            // rod and line.
            rodData.CurDuration--;
            lineData.CurDuration--;

            // Snapping anything under 1 to exactly 0.0f lets cSystemIdle.CheckEquipment detect
            // broken gear with an exact == 0.0f test. For example, 1.5 becomes 0.5 here and is
            // then stored as 0.0.
            if (rodData.CurDuration < 1.0f)
            {
                rodData.CurDuration = 0.0f;
            }

            if (lineData.CurDuration < 1.0f)
            {
                lineData.CurDuration = 0.0f;
            }
        }
    }
    
    public override void Update()
    {
        // Plays the throw sound once, and only after other sound has stopped. sndPlay stays true
        // until End clears it.
        if (sndPlay == false && SoundManager.Instance().IsPlaySnd() == false)
        {
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.LureShot, false);
            sndPlay = true;
        }
        
        Vector3 dest = CameraManager.Instance().transform.position;//카메라의 월드 좌표
        // The line target point is index 2 for the first 1.5 seconds of the throw and index 3
        // after that.
        if (Time.time - startTime < 1.5f)
        {
            FishLineManager.Instance().SetLinePoint(2, dest);
        }
        else
        {
            FishLineManager.Instance().SetLinePoint(3, dest);
        }
        
        // Adds Distance/2.2 per second, so the readout reaches Distance about 2.2 s after Start.
        // For example, Distance 110 grows by 50 per second. Nothing here caps it.
        castfeet += Time.deltaTime * GameData.Instance().Distance / 2.2f;
        RF2UI_Control.instance().SetLineFeetMeter((int)castfeet);
        RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);
    }
    
	public override void End(eState nextState)
	{
		CameraManager.Instance().CameraReset();//카메라 시점을 원상복귀
		LureManager.Instance().DisableObject();
		// Clearing these lets the next cast replay the sound and retime the line switch.
		sndPlay = false;
		startTime = 0.0f;
		
		RF2UI_Control.instance().ShowBattleCast();
	}
}
