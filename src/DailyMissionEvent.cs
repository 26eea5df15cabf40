/*
 * Tracks eight daily missions, each with a current count, a maximum and a reward state, and shows
 * them through missionItem rows and a progress slider. GetMissionData reads each mission's row
 * from a JSON data file, keyed by 20000 plus its index. Counts and states come from the server in
 * SetSyncDataToServer or grow locally in SetStateChangeDailyMission. Tapping a mission sends a
 * claim request through facebook_json. SetStateChangeReceiveEnd then records the claim, shows the
 * reward and sets the last mission's count to the number of other missions claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionEvent : MonoBehaviour {

    public GameObject DailyMission_Panel;
    public UILabel Label_DailyMission;
    public UILabel Label_everyday;

    public DailyMissionItem[] missionItem;

    int m_iSelect_Btn_num = -1;

    public UISlider mSlider;

    /// <summary>
    /// Starting maximums; ShowDailyMission and SetSyncDataToServer replace them with values from
    /// the data file.
    /// </summary>
    int[] m_iMaxCount = new int[8] { 1, 3, 10, 10, 3, 3, 1, 7 };
    int[] m_iCurCount = new int[8];
    /// <summary>
    /// Holds one of the STATE_ values below for each mission.
    /// </summary>
    int[] m_iCompeteState = new int[8];

    const int STATE_NOT_COMPLETE = 0;
    const int STATE_COMPLETE = 1;
    const int STATE_RECEIVE_READY = 2;
    const int STATE_RECEIVE_END = 4;

    Dictionary<string, object> dicDailyInfo;
    bool bLoadMissionData = false;

    public int receiveQuestType;

    public bool isShow;

    void Awake()
    {
        if (!bLoadMissionData)
        {
            dicDailyInfo = FileIO.Instance().loadJsonDataTxt("Data/DailyQuest/Data");
            bLoadMissionData = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        initReward_Icon_Value();
    }

    void initReward_Icon_Value()
    {
        for (int i = 0; i < missionItem.Length; i++)
        {
            missionItem[i].SetReward(GetMissionData(i, 2), GetMissionData(i, 3));
        }
    }

    public bool CheckExistDailyMissionComplete()
    {
        bool result = false;
        for (int i = 0; i < m_iCompeteState.Length; i++)
		{
			// True when any mission has a reward to claim, whether or not the list has been shown
			// since it completed.
			if (m_iCompeteState[i] == STATE_COMPLETE || m_iCompeteState[i] == STATE_RECEIVE_READY)
			{
				result = true;
			}
		}

        return result;
    }

    public void ChangeLangDailyMission()
    {
        for (int i = 0; i < missionItem.Length; i++)
        {
            // Any kind of 9 or more returns the localized description, so the language offset only
            // needs to reach that branch.
            missionItem[i].SetMission(GetMissionData(i, 9 +GlobalData.AppLanguage));
        }
        Label_DailyMission.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyMissionTitle();
        Label_everyday.text = RF2UI_Control.instance().m_UI_SystemFont.GetDailyMissionText();
    }

    private string GetMissionData(int idx, int kind)
    {
        if (!bLoadMissionData)
        {
            dicDailyInfo = FileIO.Instance().loadJsonDataTxt("Data/DailyQuest/Data");
            bLoadMissionData = true;
        }

        // Mission index 3 maps to id 20003. Kind 0 returns that id, and kinds 1 to 8 return column
        // kind-1 of its data row: kind 5 gives column 4, the maximum count. Kind 9 or more returns
        // the localized description.
        string strId = "" + (idx + 20000);
        if (kind == 0)
        {
            return strId;
        }
        else if (kind < 9)
        {
            List<object> missionInfo = dicDailyInfo[strId] as List<object>;
            return missionInfo[kind - 1].ToString();
        }
        else
        {
            return RF2UI_Control.instance().m_UI_SystemFont.GetDailyQuestDesc(int.Parse(strId));
        }
    }

	public void ShowDailyMission(){
		m_iSelect_Btn_num = -1;
        RF2UI_Control.instance().SetOffBackground();
        DailyMission_Panel.SetActive(true);
        isShow = true;
        for (int i = 0; i < missionItem.Length; i++)
        {
            m_iMaxCount[i] = int.Parse(GetMissionData(i, 5));
            missionItem[i].SetProgress(m_iCurCount[i], m_iMaxCount[i]);
        }

        // The last mission drives the slider.
        int slIndex = missionItem.Length - 1;
        SetProgressBar(m_iCurCount[slIndex], m_iMaxCount[slIndex] );

        for (int i = 0; i < m_iCompeteState.Length; i++)
        {
            // Opening the list turns COMPLETE into RECEIVE_READY; the loop indexes missionItem by
            // state index, so there must be at least eight rows.
            if (m_iCompeteState[i] == STATE_COMPLETE)
            {
                m_iCompeteState[i] = STATE_RECEIVE_READY;
            }

            if (m_iCompeteState[i] == STATE_RECEIVE_READY)
            {
                missionItem[i].SetReceiveReady();
            }
            else if (m_iCompeteState[i] == STATE_RECEIVE_END)
            {
                missionItem[i].SetReceiveEnd();
            }
            else
            {
                missionItem[i].SetNotComplete();
            }
        }

        RF2UI_Control.instance().ShowUpUI(true);
    }

    public void SetStateChangeDailyMission(int typeKind)
    {
        // The count stops at the maximum: with a maximum of 3 and a count of 2, this call makes 3
        // and the mission becomes ready to claim. A mission already past NOT_COMPLETE keeps its
        // state.
        if (m_iCurCount[typeKind] < m_iMaxCount[typeKind])
        {
            m_iCurCount[typeKind]++;
        }

        if (m_iCurCount[typeKind] >= m_iMaxCount[typeKind] && m_iCompeteState[typeKind] == STATE_NOT_COMPLETE)
        {
            m_iCurCount[typeKind] = m_iMaxCount[typeKind];
            m_iCompeteState[typeKind] = STATE_RECEIVE_READY;
            missionItem[typeKind].SetReceiveReady();
        }

        RF2UI_Control.instance().SetMissionButton();
    }

    public void SetSyncDataToServer(int typeKind, int mCount, int mRewardState)
    {       
        // Index 0 reloads every maximum from data first, so the comparison below uses data-file
        // maximums.
        if (typeKind == 0)
        {
            for (int i = 0; i < missionItem.Length; i++)
            {
                m_iMaxCount[i] = int.Parse(GetMissionData(i, 5));
            }
        }
        m_iCurCount[typeKind] = mCount;
        // State is rebuilt from the server values: count 3 of 3 gives RECEIVE_READY, and a reward
        // state equal to STATE_COMPLETE overrides that to RECEIVE_END.
        m_iCompeteState[typeKind] = STATE_NOT_COMPLETE;
        if (m_iCurCount[typeKind] >= m_iMaxCount[typeKind] && m_iCompeteState[typeKind] == STATE_NOT_COMPLETE)
        {
            m_iCompeteState[typeKind] = STATE_RECEIVE_READY;
        }

        if (mRewardState == STATE_COMPLETE)
        {
            m_iCompeteState[typeKind] = STATE_RECEIVE_END;
        }

        RF2UI_Control.instance().SetMissionButton();
    }

    public void CheckDailyMission(int typeKind)
    {
        // No progress is reported before the base tutorial ends or once a mission has left
        // NOT_COMPLETE.
        if (!HelpMgr.Instance().IsEndBaseTutorial())
        {
            return;
        }

        if (m_iCompeteState[typeKind] != STATE_NOT_COMPLETE)
        {
            return;
        }

        int mType = (int)eDailyQuestType.NONE;
        // Difficulty carries the mission id, such as 20002 for index 2, and the type is data
        // column 3 plus 1000.
        int mDifficulty = int.Parse(GetMissionData(typeKind, 0));
        int mCount = (int)eDailyQuestCount.COUNT_ADD;
        int mValue = 0;
        int mCharacter = -1;

        mType = int.Parse(GetMissionData(typeKind, 4)) + 1000;

        RF2UI_Control.instance().facebook_json.Game_ChangeQuestInfo_Daily(mType, mDifficulty, mCount, mValue, mCharacter, typeKind);
    }

    public void SetStateChangeReceiveEnd(int typeKind)
    {
        // [ADBrix] Daily Mission Complete RUN
        Support.StopIndicator();
        // Stops the indicator that OnClickDailyMission started when it sent the claim request.
        if (typeKind == 7)
        {
            MonoSingleton<Analytics.Adbrix>.Instance.AdbrixRetention("DailyMission_Complete");
        }
        // END

        m_iCompeteState[typeKind] = STATE_RECEIVE_END;
        missionItem[typeKind].SetReceiveEnd();

        int rIdx = int.Parse(GetMissionData(typeKind, (int)eeMissionData.REWARD_KIND));
        // A reward kind of NONE is shown as DIAMOND.
        if (rIdx == (int)eRewardStage.NONE)
        {
            rIdx = (int)eRewardStage.DIAMOND;
        }
        RF2UI_Control.instance().popup_control.SetRewardPopupIcon(rIdx);
        RF2UI_Control.instance().popup_control.SetRewardPopup_Value(GetMissionData(typeKind, (int)eeMissionData.REWARD_VALUE));
        RF2UI_Control.instance().popup_control.ShowRewardPopup(true);

        int cntEndQuest = 0;
        // Only the first seven missions are counted; the last one tracks how many of them were
        // claimed, and its row and slider are updated when that number differs from its stored
        // count.
        for (int i = 0; i < m_iCompeteState.Length-1; i++)
        {
            if (m_iCompeteState[i] == (int)STATE_RECEIVE_END)
            {
                cntEndQuest++;
            }
        }
        int mType = m_iCurCount.Length - 1;
        if (cntEndQuest != m_iCurCount[mType])
        {
            missionItem[mType].SetProgress(cntEndQuest, m_iMaxCount[mType]);
            SetProgressBar(cntEndQuest, m_iMaxCount[mType]);
        }

        RF2UI_Control.instance().SetMissionButton();
    }

    public void DailyMissionGetReceive(int typeKind)
    {
        if (m_iCompeteState[typeKind] != STATE_RECEIVE_READY)
        {
            return;
        }

        int mType = (int)eDailyQuestType.NONE;
        int mDifficulty = int.Parse(GetMissionData(typeKind, 0));
        int mCount = (int)eDailyQuestCount.COUNT_ADD;
        // Same request as CheckDailyMission except mValue, sent only for a mission ready to claim.
        int mValue = (int)eDailyQuestCountValue.COUNT_VALUE;
        int mCharacter = -1;

        mType = int.Parse(GetMissionData(typeKind, 4)) + 1000;

        RF2UI_Control.instance().facebook_json.Game_ChangeQuestInfo_Daily(mType, mDifficulty, mCount, mValue, mCharacter, typeKind);
    }

    public void OnClickDailyMission(GameObject go)
    {
        int mSelectNum = -1;

        switch (go.name)
        {
            case "14_btn_complete_0":
                {
                    mSelectNum = 0;
                }
                break;
            case "14_btn_complete_1":
                {
                    mSelectNum = 1;
                }
                break;
            case "14_btn_complete_2":
                {
                    mSelectNum = 2;
                }
                break;
            case "14_btn_complete_3":
                {
                    mSelectNum = 3;
                }
                break;
            case "14_btn_complete_4":
                {
                    mSelectNum = 4;
                }
                break;
            case "14_btn_complete_5":
                {
                    mSelectNum = 5;
                }
                break;
            case "14_btn_complete_6":
                {
                    mSelectNum = 6;
                }
                break;
            case "14_btn_complete_7":
                {
                    mSelectNum = 7;
                }
                break;
        }
		// receiveQuestType is set even for an unknown name, to -1.
		receiveQuestType = mSelectNum;
        // A second tap on the same button is ignored until ShowDailyMission resets the selection.
        // The indicator starts only when the mission is ready, since otherwise
        // DailyMissionGetReceive sends nothing.
        if (mSelectNum >= 0 && mSelectNum != m_iSelect_Btn_num)
        {
            m_iSelect_Btn_num = mSelectNum;
            if (m_iCompeteState[m_iSelect_Btn_num] == STATE_RECEIVE_READY)
            {
                Support.StartIndicator();
            }
            DailyMissionGetReceive(m_iSelect_Btn_num);
        }
    }

    public void SetProgressBar(int cValue, int mValue)
    {
        // For example, 3 of 7 gives about 0.43; the division is in float, so a zero maximum gives
        // infinity or NaN instead of an exception.
        float progress = (float)cValue / mValue;
        mSlider.value = progress;
    }

};
