/*
 * Runs the retrieve phase after the lure lands, in which the player reels in and fish may bite.
 * Start shows the reel UI, starts lure tracking and records the reel angle as a baseline. Update
 * turns reel rotation since that baseline into reduced GameData.Distance, rolls for a bite or
 * forces one near ForceCatchDistance, and returns to idle when the line reaches zero. FishSelect
 * decides what bites: a rival fish, a scripted tutorial fish, a catch item, a boss or named fish,
 * or a rank-based fish from the map lists picked with the lure's targetPercentNew table. On
 * success it loads GameData.fishData and spawns the fish at the lure before Update switches to
 * state_Battle.
 */
using UnityEngine;
using System.Collections;

//==========================================================================================
// Lure System
//==========================================================================================

public class cSystemLure : GameSystem
{
    /// <summary>
    /// Reel turns, as angle/360, at the last point where Distance was applied.
    /// </summary>
    float   prevRollCnt = 0.0f;

    /// <summary>
    /// Frames elapsed since the last reel movement. It gates the idle bite roll to every sixth
    /// still frame.
    /// </summary>
    int		checkFrame;
    
    float   particleTimer   = 0.0f;
    bool    particleStart   = false;

    public override void Start()
    {
        LureManager.Instance().DisableObject();
        LureManager.Instance().lureCon.SetCastDistance();
        HelpMgr.Instance().StartTalk((int)HelpId.help_4);
        
        BattleUI battleUI = BattleUI.Instance();
        battleUI.ShowUIReel(true);
        
        RF2UI_Control.instance().SetLineFeetMeter((int)GameData.Instance().Distance);
        particleTimer = 0.0f;
        particleStart = false;
        
        // The baseline is taken from the current reel angle, so rotation made before this state
        // does not shorten the line.
        prevRollCnt = battleUI.reelControl.RotateAngle / 360.0f;
        
        RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);

        RF2UI_Control.instance().SetTensionValue(0,false);
        

        RF2UI_Control.instance().ShowBattleLure();

        if (BattleUI.Instance().castSpot != null)
            BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.SetActive(false);
        
        //테일램프를 모두 끄도록한다.
        RF2UI_Control.instance().SetBuffIcon(-1, true);
        
        //루어 추적을 시작한다.
        CameraManager.Instance().LookAtLure();

        //VIP AutoFishing을 켜준다.
        battleUI.SetVipAuto();
    }
    
    public override void Update()
    {
        // The landing particle plays for one second before it is swapped for the basic particle.
        if (particleStart == false)
        {
            if (particleTimer < 1.0f)
            {
                particleTimer += Time.deltaTime;
            }
            else
            {
                particleStart = true;
                ParticleManager.Instance().lureFalll.DestroyParticle();
                ParticleManager.Instance().basic.Show();
            }
        }
        
        ReelControl reelControl = BattleUI.Instance().reelControl;
        GameData gameData = GameData.Instance();
        
        float curRollCnt = reelControl.RotateAngle / 360.0f;
        
        
        // Aims the line's middle point halfway between lure and rod tip, lowered 0.2 to sag. The
        // lerp moves it 10% of the remaining gap each frame.
        Vector3 dest = (LureManager.Instance().lureObject.transform.position + RodManager.Instance().rodEdge.position) / 2.0f;//릴과 낚싯비늘 정중앙
        dest.y -= 0.2f;
        FishLineManager.Instance().linePoint.position = Vector3.Lerp(FishLineManager.Instance().linePoint.position, dest, 0.1f);//낚싯줄과 낚싯비늘 연결선
        if (curRollCnt != prevRollCnt)
        {
            checkFrame = 0;
            
			float delta = curRollCnt - prevRollCnt;
			// Reeling backward only re-bases the baseline and does not change the distance.
			if(delta<0)
			{
				prevRollCnt = curRollCnt;
				return;
			}
			else if(delta < 0.25f)
			{
				return;
			}
			float temp = gameData.Distance;

            // Each reel turn removes 2 × GearRatio. For example, delta 0.5 with GearRatio 5 cuts 5
            // from Distance.
            gameData.Distance = temp - 2.0f * (delta) * gameData.GearRatio;
			prevRollCnt = curRollCnt;
			
			// At zero the lure is fully retrieved with nothing caught, so the state returns to
			// idle.
			if (gameData.Distance <= 0.0f)
			{
				gameData.Distance = 0.0f;
				
				StateManager.Instance().ChangeState(eState.state_Idle);
				return;
			}
            
            // During the help_4 tutorial, a bite only happens once inside ForceCatchDistance, and
            // FishSelect then returns the scripted fish.
            if (HelpMgr.Instance().CheckPlayingTalk((int)HelpId.help_4))
            {
                if (gameData.Distance <= gameData.ForceCatchDistance)
                {
                    if (FishSelect())
                    {
                        StateManager.Instance().ChangeState(eState.state_Battle);
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                        
                        gameData.BiteDistance = gameData.Distance;
                    }
                }
            }
            else
            {
                // Outside ForceCatchDistance, each qualifying reel step rolls Chance(250, 1000).
                // Inside it, every step attempts FishSelect.
                if (gameData.Distance > gameData.ForceCatchDistance)
                {
                    if (ExtRandom<int>.Chance(250, 1000))
                    {
                        if (FishSelect())
                        {
                            StateManager.Instance().ChangeState(eState.state_Battle);
                            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                            
                            gameData.BiteDistance = gameData.Distance;
                        }
                    }
                }
                else if (gameData.Distance <= gameData.ForceCatchDistance)
                {
                    if (FishSelect())
                    {
                        StateManager.Instance().ChangeState(eState.state_Battle);
                        SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                        
                        gameData.BiteDistance = gameData.Distance;
                    }
                }
            }
        }
        else
        {
            // 낚시줄이 버려졌을시에는 fishselect 를 체크하지 않는다
            if (gameData.Distance > 20.0f)
            {
                // On a still reel beyond 20, five frames are skipped, and the sixth rolls
                // Chance(2, 1000) and resets the count. The skipped frames return before the
                // readouts below are updated.
                if (checkFrame < 5)
                {
                    checkFrame++;
                    return;
                }
                else
                {
                    checkFrame = 0;
                    if (ExtRandom<int>.Chance(2, 1000))
                    {
                        if (FishSelect())
                        {
                            StateManager.Instance().ChangeState(eState.state_Battle);
                            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.Bite, false);
                            
                            gameData.BiteDistance = gameData.Distance;
                        }
                    }
                }
            }
        }
        
        // Frames that returned early above skip these readout and lure updates.
        RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);
        
        RF2UI_Control.instance().SetLineFeetMeter((int)GameData.Instance().Distance);

        LureManager.Instance().lureCon.SetLurePosition(0, 0f);
    }
    
    public override void End(eState nextState)
    {
        // Returning to idle restores the lure object and line point. Entering battle vibrates only
        // when the vibration setting is 1.
        if (nextState == eState.state_Idle)
        {
            LureManager.Instance().EnableObject();
            FishLineManager.Instance().ResetLinePoint();
        }
        
        if (nextState == eState.state_Battle)
        {
            if(SettingData.Instance().vibration == 1)
            {
                Handheld.Vibrate();
            }
        }

		BattleUI.Instance().ShowCastPanel(false);
        ParticleManager.Instance().basic.DestroyParticle();

        // Zeroing the baseline is harmless, because Start re-reads the reel angle next time.
        prevRollCnt = 0.0f;
    }
    
    /// <summary>
    /// Returns true when something was chosen and loaded into GameData. It returns false if the
    /// rank list is empty or the lookup throws, and Update then stays in this state.
    /// </summary>
    bool FishSelect()
    {
        LureData lureData   = Player.Instance().GetEquippedLureData();
        MapSetting mapSetting = MapManager.Instance().mapSetting;
        GameData gameData = GameData.Instance();

		FishData fishData = null;
        // A rival battle always gives the fish ID from rival_Manager and skips every roll.
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
        {
            int		fishCode = RF2UI_Control.instance().rival_Manager.GetRivalBattleFishID();

			fishData = GlobalData.Instance().GetFishDataOriginal( fishCode );
			
			gameData.SetFishData(fishData);

            FishManager.Instance().StartPos = LureManager.Instance().transform.position;
            FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
            
            return true;
        }
        
        // The tutorial loads fish 56 but overwrites its stats with fish 0's stats scaled by 0.3
        // and sets level 3.
        if (HelpMgr.Instance().CheckPlayingTalk((int)HelpId.help_4))
        {
            FishData cinematicFish = GlobalData.Instance().GetFishDataFromID(0);
			fishData = GlobalData.Instance().GetFishDataOriginal( 56 );
			
			gameData.SetFishData(fishData);
            
            gameData.fishData.str = (float)cinematicFish.str * 0.3f;
            gameData.fishData.ccStr = (float)cinematicFish.ccStr * 0.3f;
            gameData.fishData.hp = (float)cinematicFish.hp * 0.3f;
            gameData.fishData.recover = (float)cinematicFish.recover * 0.3f;
            gameData.fishData.speed = (float)cinematicFish.speed * 0.3f;
            gameData.fishData.guard = (float)cinematicFish.guard * 0.3f;
            gameData.fishData.level = 3;
            
            FishManager.Instance().StartPos = LureManager.Instance().transform.position;
            FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
            return true;
        }
        
        int ratioValue = (int)WellRandom.Well512.Next(0, 100);
        int type = 0;
        int expMin = 0;

        // In mapMode 1, the 51st consecutive roll is forced to 9. A successful named fish in case
        // 2 also resets the counter.
        if(gameData.mapMode == 1)
        {
            gameData.CheckRareFishCount++;
            if(gameData.CheckRareFishCount > 50)
            {
                ratioValue = 9;//SellSell등급으로 강제
                gameData.CheckRareFishCount = 0;
            }
        }

        // The bands are 0–4 for a catch item (type 0), 5 for a boss (type 1), and 6 up to
        // iCheckPorb-1 for a named fish (type 2); the rest use the lure table. For example, with
        // GetRareRatio() = 4, iCheckPorb is 10 and a forced 9 becomes type 2, while with 0 it
        // reaches the table.
        int iCheckPorb = 6+Player.Instance().GetRareRatio();
		if (ratioValue < 5)
        {
            type = 0;
        }
        else if (ratioValue < 6)
        {
            type = 1;
        }
        else if (ratioValue < iCheckPorb)
        {
            type = 2;
        }
        else
        {
            // Scanning down from 9 leaves type at the smallest i whose threshold exceeds
            // ratioValue. For example, thresholds 40, 70, 100 at 3, 4, 5 and ratioValue 55 give
            // type 4.
            for (int i = 9; i >= 0; i--)
            {

                if (ratioValue < lureData.targetPercentNew[i])
                {
                    type = i;
                }
            }
			// Tiers below 3 are reserved for the special types, so a table result under 3, or no
			// match, becomes tier 3.
			if(type<3)
			{
				type = 3;
			}
        }
        
        switch (type)
        {
						case 0://강치
                ItemSelect();
                break;
            
            case 1://보스 어종
                bool isSuccess = false;
                // A boss is only tried when tier 8's threshold is below 100. The tier passed is
                // the count of thresholds under 100, minus 3.
                if (lureData.targetPercentNew[8] < 100)
                {
                    int tempValue = 0;
                    for (int i = 0; i < lureData.targetPercentNew.Length; i++)
                    {
                        if (lureData.targetPercentNew[i] < 100)
                        {
                            tempValue++;
                        }
                    }
                    tempValue = tempValue - 3;

                    ArrayList normalList = mapSetting.GetBossFishList(tempValue, gameData.mapIndex,gameData.mapMode);
                    if (normalList.Count > 0)
                    {
                        isSuccess = true;
                        int[] dataList = new int[normalList.Count];
                        normalList.CopyTo(dataList);
                        
                        if (dataList == null)
                        {
                            Debug.LogError("DataList is NULL");
                            return false;
                        }
                        
                        int index = ExtRandom<int>.Choice(dataList);
                        
						fishData = GlobalData.Instance().GetFishDataOriginal( index );
						gameData.SetFishData(fishData);
                        
                        FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                        FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
                    }
                }
                
                // Without a boss, this falls back to the first tier whose threshold is 100. Its
                // rank becomes expMin for the normal list below.
                if (isSuccess == false)
                {
                    for (int i = 0; i < 10; ++i)
                    {
                        if (lureData.targetPercentNew[i] == 100)
                        {
                            type = i;
                            break;
                        }
                    }
                    expMin = type - 3;
                }
                break;
            
            case 2://신조어
                bool isSuccess2 = false;
                // A named fish needs mapMode 1 and a tier-5 threshold below 100. Otherwise it
                // falls back the same way as the boss case.
                if (gameData.mapMode == 1 && lureData.targetPercentNew[5] < 100)
                {
                    int tempValue = 0;
                    for (int i = 0; i < lureData.targetPercentNew.Length; i++)
                    {
                        if (lureData.targetPercentNew[i] < 100)
                        {
                            tempValue++;
                        }
                    }
                    tempValue = tempValue - 3;
                    ArrayList normalList = mapSetting.GetNamedFishListGlu(tempValue, gameData.mapIndex);
                    if (normalList.Count > 0)
                    {
                        isSuccess2 = true;
                        int[] dataList = new int[normalList.Count];
                        normalList.CopyTo(dataList);
                        
                        if (dataList == null)
                        {
                            Debug.LogError("DataList is NULL");
                            return false;
                        }
                        
                        int index = ExtRandom<int>.Choice(dataList);
                        
						fishData = GlobalData.Instance().GetFishDataOriginal( index );
						gameData.SetFishData(fishData);
                        FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                        FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
                        gameData.CheckRareFishCount = 0;
                    }
                }
                
                if (isSuccess2 == false)
                {
                    for (int i = 0; i < 10; ++i)
                    {
                        if (lureData.targetPercentNew[i] == 100)
                        {
                            type = i;
                            break;
                        }
                    }
                    expMin = type - 3;
                }
                break;
            
            case 3:
                expMin = type - 3;
                break;
            case 4:
                expMin = type - 3;
                break;
            case 5:
                expMin = type - 3;
                break;
            case 6:
                expMin = type - 3;
                break;
            case 7:
                expMin = type - 3;
                break;
            case 8:
                expMin = type - 3;
                break;
            case 9:
                expMin = type - 3;
                break;
        }
        
        // Types still under 3 were already resolved above, either as a catch item or a boss or
        // named fish, so no rank list is used.
        if (type < 3)
        {
            return true;
        }
        
        try
        {
            // expMin is the tier minus 3, so tier 3 asks for rank 0. Both a null list and an empty
            // list return false.
            ArrayList normalList = mapSetting.GetFishListwithRankGlu(expMin, gameData.mapIndex, gameData.mapMode);
            if (normalList != null && normalList.Count > 0)
            {
                int[] dataList = new int[normalList.Count];
                normalList.CopyTo(dataList);
                
                int iFishCode = 0;
				// GuildTournementMgr
				if(RF2UI_Control.instance().m_bIsTournament)
				{
					// 길드각축전 대상 어종이라면 15% 확률로 테라.
					bool findTournementFish = false;
                    // In a tournament, a 15% roll picks the tournament fish, but only if it is in
                    // this map's list.
                    if (WellRandom.Well512.Next(0, 100) < 15)
					{
						// 어종 ID 로 비교.
						for(int i=0; i<dataList.Length; ++i)
						{
							if(dataList[i] == RF2UI_Control.instance().CurrentTournament.tFIsh)
							{
								iFishCode = RF2UI_Control.instance().CurrentTournament.tFIsh;
								findTournementFish = true;
								break;
							}
						}
					}

					// 각축전 대상어종 못찾으면 원래 로직대로
					if(findTournementFish == false)
					{
						// For main quest type 4, a 20% roll picks the quest's target fish when it
						// is in the list. Otherwise, or on a miss, the fish is chosen at random
						// from the list.
						if (RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestType() == 4)
						{
							int targetFish = RF2UI_Control.instance().rankQuest_Mamanger.GetTargetBigFish(GlobalData.Instance().GetMapID
								(RF2UI_Control.instance().selectMapControl.MapIndex, RF2UI_Control.instance().selectMapControl.CURR_MODE));

							// 20% 확률로 targetFish 선택
							int index = (int)WellRandom.Well512.Next(0, 100);
							int pro = 20;
							if (targetFish >= 0 && index < pro)
							{
								bool res = false;
								for (int i = 0; i < dataList.Length; ++i)
								{
									if (dataList[i] == targetFish)
									{
										res = true;
										break;
									}
								}
								if (res)
									iFishCode = targetFish;
								else
									iFishCode = ExtRandom<int>.Choice(dataList);
							}
							else // targetFish가 아니라면
							{
								iFishCode = ExtRandom<int>.Choice(dataList);
							}
						}
						else // 일반퀘스트
						{
							iFishCode = ExtRandom<int>.Choice(dataList);
						}
					}
				}
				else
				{
					// The non-tournament path repeats the same quest-target logic without the
					// tournament roll.
					if (RF2UI_Control.instance().rankQuest_Mamanger.GetCurrentMainQuestType() == 4)
					{
						int targetFish = RF2UI_Control.instance().rankQuest_Mamanger.GetTargetBigFish(GlobalData.Instance().GetMapID
							(RF2UI_Control.instance().selectMapControl.MapIndex, RF2UI_Control.instance().selectMapControl.CURR_MODE));

						// 20% 확률로 targetFish 선택
						int index = (int)WellRandom.Well512.Next(0, 100);
						int pro = 20;
						if (targetFish >= 0 && index < pro)
						{
							bool res = false;
							for (int i = 0; i < dataList.Length; ++i)
							{
								if (dataList[i] == targetFish)
								{
									res = true;
									break;
								}
							}
							if (res)
								iFishCode = targetFish;
							else
								iFishCode = ExtRandom<int>.Choice(dataList);
						}
						else // targetFish가 아니라면
						{
							iFishCode = ExtRandom<int>.Choice(dataList);
						}
					}
					else // 일반퀘스트
					{
						iFishCode = ExtRandom<int>.Choice(dataList);
					}
				}
                
				fishData = GlobalData.Instance().GetFishDataOriginal( iFishCode );
				// expMin is passed along with the fish, unlike the special cases above, which set
				// the fish data alone.
				gameData.SetFishData(fishData, expMin);
                
                FishManager.Instance().StartPos = LureManager.Instance().transform.position;
                FishManager.Instance().SelectFish(gameData.fishData, LureManager.Instance().transform);
                return true;
            }
        }
        catch
        {
            // Any exception in the rank lookup or selection is treated as no bite.
            Debug.Log("Not FIsh!!!");
            return false;
        }
        return false;
    }
    
    /// <summary>
    /// Builds a catch item instead of a fish. The item kind is drawn from the fixed itemList table,
    /// while str and hp come from the item data indexed by the current mapIndex, and the level is
    /// forced to 0.
    /// </summary>
    void ItemSelect()
    {
        GameData gameData   = GameData.Instance();
        GlobalData globalData = GlobalData.Instance();
        int select = 0;
        
        int[] itemList = new int[]
        {
            2, 
            0, 
            2, 
            1, 
            2, 
            2, 
            0, 
            2, 
            2, 
            1, 
            0, 
            2, 
            0, 
            1, 
            0, 
            2, 
            1, 
            2, 
            0, 
            1, 
            2, 
            0, 
            0, 
            2, 
            0, 
            1, 
            0, 
            0, 
            2, 
            2, 
            1, 
            0, 
            1, 
            1, 
            0, 
            2, 
            1, 
            1, 
            0, 
            2, 
            2, 
            0, 
            0, 
            0, 
            0, 
            0, 
            2, 
            0, 
            2, 
            0, 
            0, 
            1, 
            0, 
            1, 
            0, 
            2, 
            2, 
            1, 
            0, 
            2, 
            1
        };

        select = ExtRandom<int>.Choice(itemList);
        FishData itemData = globalData.GetCatchItemFromIndex(select);
        // select is reused here: the item kind was already fetched, so it now holds the map index
        // for the stat lookup.
        select = gameData.mapIndex;
        RawFishData data = globalData.GetCatchItemDataFromIndex(select);
        itemData.level = 0;
        itemData.str = data.str;
        itemData.hp = data.hp;
        gameData.SetFishData(itemData);
        FishManager.Instance().StartPos = LureManager.Instance().transform.position;
        FishManager.Instance().SelectItem(itemData, LureManager.Instance().transform);
    }
}
