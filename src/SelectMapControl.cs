/*
 * Plays the select-map music, starts the map-selection UI and, each frame, walks a chain of
 * startup checks: open popups, notices, special packages, the base tutorial, a block flag, the
 * special daily popup and the daily bonus. Any check that is not yet passed returns early, so
 * later steps wait until earlier ones finish. StartUI links the SelectMapUI on uiObject back to
 * this control before starting it.
 */
using UnityEngine;

public class SelectMapControl : UIControl
{
    public enum eModeName
    {
        eMode_Normal = 0,
        eMode_EX = 1,
    }

    private SelectMapUI selectMapUI;
    private int currMode;
    private int currStage = -1;
    private bool bFishTank = false;
    private bool getGift_Item = false;
    public bool checkDailyBonus = false;
    public bool checkNotice = false;


    #region get,set
    public bool GetGift_Item
    {
        get
        {
            return getGift_Item;
        }
        set
        {
            getGift_Item = value;
        }
    }

    public int CURR_MODE
    {
        get
        {
            return currMode;
        }
    }

    public int MapIndex
    {
        get
        {
            return currStage;
        }
    }
    #endregion


    public AudioSource m_audio;

    void Awake()
    {
        m_audio = this.GetComponent<AudioSource>();
        m_audio.volume = SettingData.Instance().musicVolume;
    }

    // Use this for initialization
    void Start()
    {
        // Music volume is applied again before Play; the message and album-quest checks run once
        // here, album quests only after the base tutorial.
        m_audio.volume = SettingData.Instance().musicVolume;
        m_audio.Play();
        
        StartUI();
        

        getGift_Item = false;
        
        SpecialPackageMgr.Instance().InitCheck();
        RF2UI_Control.instance().facebook_json.CheckMessageCount();
        if (HelpMgr.Instance().IsEndBaseTutorial())
        {
            RF2UI_Control.instance().facebook_json.CheckAlbumQuest();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 팝업이 떠 있으면 모든 동작을 하지 않음
        if (RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf)
            return;
        if (RF2UI_Control.instance().popup_control.Popup_SellFish_Panel != null
            && RF2UI_Control.instance().popup_control.Popup_SellFish_Panel.Root != null
            && RF2UI_Control.instance().popup_control.Popup_SellFish_Panel.Root.activeSelf)
            return;

        // 물고기 판매 처리
        if (bFishTank)
            bFishTank = false;

        // checkNotice makes nextNotice run at most once per instance; from then on Update waits
        // below until the notice manager reports bEndNotice.
        if (!checkNotice)
        {
            checkNotice = true;
            if (!NoticeMgr.Instance().bEndNotice )
            {
                NoticeMgr.Instance().nextNotice();
            }
        }

        if (!NoticeMgr.Instance().bEndNotice)
            return;

        // The package list check is started while bIsCheck is false, and the frame ends until
        // IsEndCheck reports completion.
        if (!SpecialPackageMgr.Instance().bIsCheck)
            SpecialPackageMgr.Instance().CheckSpecialPackageList();

        if (!SpecialPackageMgr.Instance().IsEndCheck())
            return;

        if (!HelpMgr.Instance().IsEndBaseTutorial())
            return;

        if (RF2UI_Control.instance().m_bBlockCheck)
            return;

        if (RF2UI_Control.instance().bShowSpecialDailyPopup)
        {
            // The flag is cleared before the popup is added so it is spawned once; the return
            // skips the remaining steps this frame.
            RF2UI_Control.instance().bShowSpecialDailyPopup = false;
            NGUITools.AddChild(RF2UI_Control.instance().popup_control.PopupPoint.transform.parent.gameObject,
                AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "SpecialDailyPopup"));
            return;
        }

        // While a SpecialDaily instance exists nothing below runs.
        if (SpecialDaily.Instance != null)
            return;

        if (RF2UI_Control.instance().getShowDaily() && GameMain.Instance().LoadingEnd)
        {
            RF2UI_Control.instance().setShowDaily(false);
            RF2UI_Control.instance().ShowDailyBonus();
        }

        // DailyConnectCheck is requested once and the frame ends; rival results are only looked at
        // on later frames.
        if (!checkDailyBonus)
        {
            checkDailyBonus = true;
            RF2UI_Control.instance().facebook_json.DailyConnectCheck();
            return;
        }

        if (RF2UI_Control.instance().getIsPossShowRivalResult())
        {
            RF2UI_Control.instance().rival_Manager.ShowResult();
        }
    }

    /// <summary>
    /// selectMapControl is set before SelectMapUI.StartUI, since SelectMapUI.Update reads this
    /// control's AudioSource.
    /// </summary>
    public override void StartUI()
    {
        selectMapUI = uiObject.GetComponent<SelectMapUI>();
        selectMapUI.selectMapControl = this;
        selectMapUI.StartUI();

        HelpMgr.Instance().CheckSelectMapHelp();
    }

    public override void EndUI()
    {
        selectMapUI.EndUI();
    }

    /// <summary>
    /// Returns false when the tank is empty; otherwise shows general popup 48 with an OK button and
    /// returns true.
    /// </summary>
    public bool CheckFishTank()
    {
        Player player = Player.Instance();
        if (player.FishTanks.GetFishCount() == 0)
            return false;

        RF2UI_Control.instance().popup_control.ShowGeneralPopup(48, RF2UI_Popup_Control.PopupType.PB_OK);

        return true;
    }
}
