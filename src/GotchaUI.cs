/*
 * Runs the gacha shop window. Awake registers the singleton, hides the result panel and sends
 * request 5016, whose callback OnGotchaSync fills prices, grade ranges and panel order before
 * showing the window. OnGotcha turns the clicked button's name into currentGotchaType, checks the
 * player's balance for that type, sets waitPacket and sends a draw request; free draws may show an
 * ad first. GotchaResult and BonusGotchaResult apply the returned balances and timers and pass the
 * items to GotchaResultUI, while mail rewards enter through GotchaByMail and OpenResultByMail.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;
using System;
using Analytics;

public class GotchaUI : MonoBehaviour {
	/// <summary>
	/// Points per bonus draw: SetFreeBtn divides GaPoint by it, and OnGotcha requires at least this
	/// much for BONUS.
	/// </summary>
	[HideInInspector]
	public const int		GotchaGaPoint = 100;

	public GameObject window;
	public GameObject specialGotchaBtn;
	public GameObject specialGotchaFreeBtn;
	public GameObject normalGotchaBtn;
	public GameObject normalGotchaFreeBtn;
	public GameObject specialTimerRoot;
	public GameObject normalTimerRoot;
	public UILabel specialTimer;
	public UILabel normalTimer;
	public UILabel presentPointLabel;
	public UILabel gotchaPointLabel;
	public GotchaResultUI result;
	public UILabel normalPriceLabel;
	public UILabel normal10PriceLabel;
	public UILabel specialPriceLabel;
	public UILabel special5PriceLabel;
	public UILabel presentPointPriceLabel;
	public UILabel gotchaPointPriceLabel;
	public UILabel randomBoxPriceLabel;
	public UILabel gotchaTitle;
	public UILabel special5Title;
	public UILabel specialTitle;
	public UILabel normal10Title;
	public UILabel normalTitle;
	public UILabel presentPointTitle;
	public UILabel gotchaPointTitle;
	public UILabel randomBoxTitle;
	public UILabel[] gradeLabels;
	public UILabel[] rodLureLineLabels;
	public UILabel[] boostLabels;
	public UILabel[] freeLabels;

	public UISlider			BonusGauge;
	public UILabel			labBonusCount;
	public UILabel			labBonusTxt;
	public UILabel			labBonusPercent;
	public GameObject		btnBonus;
	public UILabel			labBonusRodLineTxt;
	public UISprite			sprBonusRodLineGrade;
	public GameObject		BonusInfoPanel;
	public UILabel			labBonusInfoTitle;
	public UILabel			labBonusInfoTxt;
	public UILabel			labSpecialBonus;
	public UIPanel 			Panel_Scroll_View;
	public GameObject		HelpGrp;
	public GameObject		normalGotchaHelpBtn;

	public UISprite[]	sprMinGrade;
	public UISprite[]	sprMaxGrade;
	public UISprite		sprMinGradeBonus;
	public UISprite		sprMaxGraddBonus;
	public UISprite[]		SprGotchaGrade;
	
	GameObject			ClickedGo;
	/// <summary>
	/// Static so the static entry points can set it before the window loads; OnGotchaSync reads it
	/// to decide whether to show the special pack.
	/// </summary>
	static bool			m_bIsShowSpecialPack = false;
	/// <summary>
	/// Indexed by screenList entries minus one; entries not listed are destroyed in OnGotchaSync.
	/// </summary>
	public Transform[] trGotchaPanel;

	[HideInInspector]
	public GOTCHA_TYPE		currentGotchaType;
	[HideInInspector]
	public int		m_bIsFree;

	/// <summary>
	/// Format templates loaded by SetLocalStrings and used by SetNormalTimer and SetSpecialTimer.
	/// </summary>
	string			dayHourMin;
	string			hourMin;
	string			min;
	string			sec;
	/// <summary>
	/// Set when a yes/no popup is shown; Update polls its answer, and CheckBackKey ignores the back
	/// key while it is set.
	/// </summary>
	bool			bPopup;
	bool			isMail;
	[HideInInspector]
	public bool		waitPacket;
	int				m_iNormalPrice;
	int				m_iSpecialPrice;
	int				m_iSpecial5Price;
	int				m_iPresentPointPrice;
	int				m_iGotchaPointPrice;
	int				m_iRandomBoxPrice;
	/// <summary>
	/// Set when OnGotchaSync closes the friend panel, so OnDestroy can reopen it.
	/// </summary>
	bool			fromFriendWindow;

	/// <summary>
	/// The CloseResult call runs with no results, so it only hides the result panel; the window
	/// stays hidden until OnGotchaSync answers request 5016.
	/// </summary>
	void Awake()
	{
		Instance = this;
		currentGotchaType = GOTCHA_TYPE.NONE;
		specialGotchaFreeBtn.SetActive(false);
		bPopup = false;
		window.SetActive(false);
		BonusInfoPanel.SetActive(false);

		result.CloseResult();
		isMail = false;

		SetLocalStrings();

		result.rodUpgradeFX.transform.parent.gameObject.SetActive(true);
		RF2UI_Control.instance().facebook_json.SetJsonData(5016, true, OnGotchaSync);
	}

	static public GotchaUI	Instance
	{
		get;
		private set;
	}

	/// <summary>
	/// Milliseconds since the Unix epoch in UTC, the same scale as the free-draw times compared
	/// against it.
	/// </summary>
	public static long 	UtcNowMilliseconds
	{
		get {
			var utcNow = DateTime.UtcNow;
			var epoch      = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return (long)(utcNow - epoch).TotalMilliseconds;
		}
	}

	public void SetLocalStrings()
	{
		dayHourMin	= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Dhm");
		hourMin		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Hm");
		min			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("M");
		sec			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("S");

		gotchaTitle.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GotchaTitle");
		special5Title.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Special5Title");
		specialTitle.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("SpecialTitle");
		normal10Title.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Normal10Title");
		normalTitle.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("NormalTitle");
		presentPointTitle.text		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("PresentPointTitle");
		gotchaPointTitle.text		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("RainbowTitle");
		randomBoxTitle.text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Magic Box");

		for (int i = 0; i < gradeLabels.Length; i++)
		{
			gradeLabels[i].text		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("Grade");
		}

		// Entries 0, 1, 4 and 5 get the rod-and-line text; every other entry gets the rod, lure
		// and line text.
		for (int i = 0; i < rodLureLineLabels.Length; i++)
		{
			if (i < 2 || i == 4 || i == 5) {
				rodLureLineLabels[i].text	= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("RodLine");
			} else {
				rodLureLineLabels[i].text	= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("RodLureLine");
			}
		}

		for (int i = 0; i < boostLabels.Length; i++)
		{
			boostLabels[i].text			= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("BoostItems");
		}

		for (int i = 0; i < freeLabels.Length; i++)
		{
			freeLabels[i].text			= RF2UI_Control.instance().m_UI_SystemFont.GetMembership(12);
		}

		string[] szGrade = new string[]{
			"pico_bronze1",
			"pico_bronze2",
			"pico_silver1",
			"pico_silver2",
			"pico_goldrank1",
			"pico_goldrank2",
			"pico_bossFisher",
			"pico_crazyman",
		};

		// Ranks fall into bands of five: ranks 0–4 give index 0, rank 12 gives 2, and ranks 35–38
		// give 7. Rank 39 and above is also fixed at 7.
		int nRank = Player.Instance().Rank;
		int nGradeIndex=0;

		if (nRank < 39) {
			nGradeIndex = nRank/5;
		} else {
			nGradeIndex = 7;
		}

		for (int i = 0; i < SprGotchaGrade.Length; i++) {
			SprGotchaGrade[i].spriteName = szGrade[nGradeIndex];
			SprGotchaGrade[i].MakePixelPerfect();
		}

		labBonusTxt.text		= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GetSet");
		labBonusRodLineTxt.text	= RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(0) + " + " + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(1) + " + " + RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(2);
		labBonusInfoTitle.text = string.Empty;
		labBonusInfoTxt.text = string.Empty;
		labSpecialBonus.text	= RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("RodLine");
	}

	/// <summary>
	/// Fills prices from the response: the five-pack costs five times the single special price, and
	/// the gotcha-point price equals the special bucks price. The present-point price comes from
	/// the store table instead.
	/// </summary>
	void OnGotchaSync(string wwwdata) {
		var objResult = JsonFx.Json.JsonReader.Deserialize<Result_5016>(wwwdata);
		var storeInfo = RF2UI_Control.instance().facebook_json.result_Json_4008;
		
		Player.Instance().GotchaPoint = objResult.data.token;

		m_iNormalPrice = objResult.data.eCoin;
		m_iSpecialPrice = objResult.data.eBucks;
		m_iSpecial5Price = m_iSpecialPrice * 5;
		m_iRandomBoxPrice = objResult.data.newEBucks;

		int nA_type1 = objResult.data.a_type1;
		int nA_type2 = objResult.data.a_type2;
		int nN_type1 = objResult.data.n_type1;
		int nN_type2 = objResult.data.n_type2;
		int nNA_type1 = objResult.data.na_type1;
		int nNA_type2 = objResult.data.na_type2;

		normalPriceLabel.text	= m_iNormalPrice.ToString();
		specialPriceLabel.text	= m_iSpecialPrice.ToString();
		special5PriceLabel.text	= m_iSpecial5Price.ToString();

		// Takes element 1 of the sales price array for store entry 1004004, the same number as
		// GOTCHA_TYPE.PRESENTPOINT.
		m_iPresentPointPrice	= storeInfo.GetStoreInfo_Sales_Price(1004004)[1];
		presentPointPriceLabel.text	= m_iPresentPointPrice.ToString();

		m_iGotchaPointPrice		= objResult.data.eBucks;
		gotchaPointPriceLabel.text	= m_iGotchaPointPrice.ToString();

		m_iRandomBoxPrice		= objResult.data.newEBucks;
		randomBoxPriceLabel.text	= m_iRandomBoxPrice.ToString();

		// Slot 4 uses the na range, slots 0, 1 and 3 use the a range, and every other slot uses
		// the n range; the max-grade loop below follows the same mapping.
		for (int i = 0; i < sprMinGrade.Length; i++)
		{
			if (i == 4) {
				sprMinGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nNA_type1);
			} else if (i < 2 || i == 3) {
				sprMinGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nA_type1);
			} else {
				sprMinGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nN_type1);
			}
			
		}

		for (int i = 0; i < sprMaxGrade.Length; i++)
		{
			if (i == 4) {
				sprMaxGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nNA_type2);
			} else if (i < 2 || i == 3) {
				sprMaxGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nA_type2);
			} else {
				sprMaxGrade[i].spriteName = GlobalData.Instance().getGradeSmallIconName(nN_type2);
			}
		}

		// 보상
		sprMinGradeBonus.spriteName = GlobalData.Instance().getGradeSmallIconName(nA_type1);
		sprMaxGraddBonus.spriteName = GlobalData.Instance().getGradeSmallIconName(nA_type2);

		// 스페셜 럭키낚시대
		sprBonusRodLineGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(6);

		// screenList holds 1-based panel numbers in display order, and each one is placed 330
		// units below the previous. Example: [3, 1] puts panel 3 at y 0 and panel 1 at y -330,
		// then destroys every other panel. An entry outside the array's range throws.
		bool[] bCheckUnlock = new bool[trGotchaPanel.Length];
		for (int i = 0; i < bCheckUnlock.Length; i++) bCheckUnlock[i] = false;

		int Length = objResult.data.screenList.Count;

		int nInx_Idx = 0;
		for (int i = 0;i < Length;i++) {
			nInx_Idx = objResult.data.screenList[i] - 1;	// start 1
			trGotchaPanel[nInx_Idx].localPosition = new Vector3(0.0f,-330 * i,0.0f);
			bCheckUnlock[nInx_Idx] = true;
		}

		for (int i = 0; i < bCheckUnlock.Length; i++) {
			if(!bCheckUnlock[i])
				NGUITools.DestroyImmediate(trGotchaPanel[i].gameObject);
		}

		// The friend panel is closed and remembered so OnDestroy can reopen it.
		if (NGUITools.GetActive(Friend_Panel.Instance.mainWindow))
		{
			fromFriendWindow = true;
			Friend_Panel.Instance.CloseFriendPanel();
		}

		RF2UI_Control.instance().SetOffBackground();

		// In the battle scene, the first root group is activated and the battle UI is told the
		// gotcha window is open.
		if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
		{
			RF2UI_Control.instance().Root_grp[0].SetActive(true);
			BattleUI.Instance().OpenGotcha();
		}

		SetFreeBtn();
		window.SetActive(true);

		SetPresentPoint();
		SetGotchaPoint();

		if (m_bIsShowSpecialPack)
		{
			RF2UI_Control.instance().ShowSpecialPack(false);
		}
	}

	/// <summary>
	/// Runs after CloseGotchaUI destroys the object: it clears the singleton, stamps the red-dot
	/// time, returns the main UI and reopens the friend panel if needed.
	/// </summary>
	void OnDestroy()
	{
		Instance = null;
		if (ReddotManager.Instance != null)
			ReddotManager.Instance.SetRedDot(UtcNowMilliseconds);
		if (GameMain.Instance() != null && RF2UI_Control.instance() != null)
			RF2UI_Control.instance().BackFromGotchaAqua ();

		if (fromFriendWindow)
		{
			fromFriendWindow = false;
			Friend_Panel.Instance.OpenFriendPanel();
		}
	}

	/// <summary>
	/// Places the help button exactly over the free normal-draw button.
	/// </summary>
	public void OpenHelpGrp()
	{
		HelpGrp.SetActive(true);
		normalGotchaHelpBtn.transform.position	= normalGotchaFreeBtn.transform.position;
	}

	/// <summary>
	/// Stores the flag before loading, so OnGotchaSync on the new instance can read it.
	/// </summary>
	public static void OpenGotchaUI(bool bShowSpecialPack)
	{
		m_bIsShowSpecialPack = bShowSpecialPack;
		RF2UI_Control.instance().LoadGotcha();
	}

	/// <summary>
	/// Destroys the whole window; the rest of the cleanup happens in OnDestroy.
	/// </summary>
	public void CloseGotchaUI()
	{
		NGUITools.Destroy(gameObject);

		// 공지사항 팝업
		if (!NoticeMgr.Instance().bEndNotice) {
			NoticeMgr.Instance().nextNotice();
		}
	}

	public void SetPresentPoint()
	{
		presentPointLabel.text = Player.Instance().FriendPoint.ToString();
	}

	public void SetGotchaPoint()
	{
		gotchaPointLabel.text = Player.Instance().GotchaPoint.ToString();
	}

	/// <summary>
	/// Only "10_Info_btn" shows a popup; the other names are accepted and ignored.
	/// </summary>
	public void OnClickInfo(GameObject go) {
		switch(go.name) {
			case "10_Info_btn":	{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(10123, RF2UI_Popup_Control.PopupType.PB_OK);
				break;
			}

			case "CloseInfoBtn":
			case "0_BackgroundWindow":
				break;

			default: {
				break;
			}

		}
	}

	/// <summary>
	/// Sends the draw request for a free draw and logs a retention event for SPECIAL or NORMAL,
	/// then re-enables the clicked button.
	/// </summary>
	void FreeGotcha()
	{
		waitPacket = true;

		if (currentGotchaType == GOTCHA_TYPE.SPECIAL) {
			Adbrix.Instance.AdbrixRetention("Gotcha", "SPECIAL_FREE");
		} else if (currentGotchaType == GOTCHA_TYPE.NORMAL) {
			Adbrix.Instance.AdbrixRetention("Gotcha", "NORMAL_FREE");
		}

		RF2UI_Control.instance().facebook_json.SetJsonData(5022, true, null);

		ClickedGo.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// The button stays disabled while the ad path runs; FreeGotcha is called here only when no ad
	/// is ready.
	/// </summary>
	public void ClickFreeCotcha()
	{
		ClickedGo.GetComponent<Collider>().enabled = false;

		if (AdManager.Instance.GetIsReady(true)) {
			AdManager.Instance.ShowAd(AdType.VUNGLE);
		}
		else {
			FreeGotcha();
		}
	}

	/// <summary>
	/// A completed ad continues the free draw. Otherwise the button is re-enabled and the type is
	/// reset to NONE.
	/// </summary>
	public void AfterShowAd(bool bComplete) {
		if (bComplete) {
			FreeGotcha();
		} else {
			ClickedGo.GetComponent<Collider>().enabled = true;
			currentGotchaType = GOTCHA_TYPE.NONE;
		}
	}

	/// <summary>
	/// Free-draw buttons set ClickedGo and return into the ad flow, and navigation buttons return
	/// at once. Draw buttons fall through to the balance checks and the request. An unknown name
	/// keeps the previous currentGotchaType and still continues.
	/// </summary>
	public void OnGotcha(GameObject go)
	{
		string name = go.name;
		switch (name)
		{
		case "SpecialGotchaBtn":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.SPECIAL;
			break;
		case "SpecialGotchaBtn_Free":
			ClickedGo = go;
			m_bIsFree		= 1;
			currentGotchaType = GOTCHA_TYPE.SPECIAL;
			ClickFreeCotcha();
			return;
		case "NormalGotchaBtn_Free":
			ClickedGo = go;
			m_bIsFree		= 1;
			currentGotchaType = GOTCHA_TYPE.NORMAL;
			ClickFreeCotcha();
			return;
		case "SpecialGotchaBtn5":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.SPECIAL5;
			break;
		case "NormalGotchaBtn":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.NORMAL;
			break;
		case "NormalGotchaBtn10":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.NORMAL10;
			break;
		case "PPGotchaBtn":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.PRESENTPOINT;
			break;
		case "GotchaBackBtn":
			CloseGotchaUI();
			return;
		case "OpenPPPopupBtn":
			RF2UI_Control.instance().ShowFriendPointPopup();
			return;
		case "BonusGotchaBtn":
			m_bIsFree		= 0;
			currentGotchaType = GOTCHA_TYPE.BONUS;
			break;
		// The help button sets NORMAL without touching m_bIsFree, so the previous value is kept.
		case "NormalGotchaHelpBtn":
			HelpMgr.Instance().ClickGotcha();
			HelpGrp.SetActive(false);
			currentGotchaType = GOTCHA_TYPE.NORMAL;
			break;
		case "GotchaPointGotchaBtn":
			m_bIsFree = 0;
			currentGotchaType = GOTCHA_TYPE.GOTCHAPOINT;
			break;
		case "RandomBoxGotchaBtn":
			m_bIsFree = 0;
			currentGotchaType = GOTCHA_TYPE.RANDOMBOX;
			break;
		case "OpenGPPopupBtn":
			RF2UI_Control.instance().popup_control.ShowGotchaPointPopup();
			return;
		default:
			break;
		}

		// The client-side balance checks only run for some types. NORMAL and SPECIAL check coins
		// or bucks only while their free time is still in the future; NORMAL10 has no client check
		// here.
		if (currentGotchaType == GOTCHA_TYPE.GOTCHAPOINT)
		{
			if ((int)Player.Instance().GotchaPoint < m_iGotchaPointPrice)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(10133, RF2UI_Popup_Control.PopupType.PB_OK);
				return;
			}
		}
		if (currentGotchaType == GOTCHA_TYPE.PRESENTPOINT)
		{
			if ((int)Player.Instance().FriendPoint < m_iPresentPointPrice)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(61, RF2UI_Popup_Control.PopupType.PB_OK);
				return;
			}
		}
		else if (currentGotchaType == GOTCHA_TYPE.NORMAL)
		{
			if (ReddotManager.Instance.normalGotchaTime > UtcNowMilliseconds)
			{
				if ((int)Player.Instance().Coins < m_iNormalPrice)
				{
					PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_LONG, PopupWindowUI.ButtonType.PB_YESNO, 27);
					bPopup = true;
					return;
				}
			}
		}
		else if (currentGotchaType == GOTCHA_TYPE.SPECIAL)
		{
			if (ReddotManager.Instance.specialGotchaTime > UtcNowMilliseconds)
			{
				if ((int)Player.Instance().Bucks < m_iSpecialPrice)
				{
					PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
					bPopup = true;
					return;
				}
			}
		}
		else if (currentGotchaType == GOTCHA_TYPE.RANDOMBOX)
		{
			if ((int)Player.Instance().Bucks < m_iRandomBoxPrice)
			{
				PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
				bPopup = true;
				return;
			}
		}
		else if (currentGotchaType == GOTCHA_TYPE.SPECIAL5)
		{
			if ((int)Player.Instance().Bucks < m_iSpecial5Price)
			{
				PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 4);
				bPopup = true;
				return;
			}
		}
		else if (currentGotchaType == GOTCHA_TYPE.BONUS)
		{
			if ((int)Player.Instance().GaPoint < GotchaGaPoint)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(10123, RF2UI_Popup_Control.PopupType.PB_OK);
				return;
			}
		}
		
		// BONUS draws use request 5019, and every other type uses 5022; waitPacket stays set until
		// a result handler or the result panel clears it.
		waitPacket = true;
		if (currentGotchaType == GOTCHA_TYPE.BONUS)
		{
			RF2UI_Control.instance().facebook_json.SetJsonData(5019, true, null);
			Adbrix.Instance.AdbrixRetention("Gotcha", "BONUS");
		}
		else
		{
			if (currentGotchaType == GOTCHA_TYPE.SPECIAL) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "SPECIAL");
			} else if (currentGotchaType == GOTCHA_TYPE.SPECIAL5) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "SPECIAL5");
			} else if (currentGotchaType == GOTCHA_TYPE.NORMAL) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "NORMAL");
			} else if (currentGotchaType == GOTCHA_TYPE.PRESENTPOINT) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "PRESENTPOINT");
			} else if (currentGotchaType == GOTCHA_TYPE.GOTCHAPOINT) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "GOTCHAPOINT");
			} else if (currentGotchaType == GOTCHA_TYPE.RANDOMBOX) {
				Adbrix.Instance.AdbrixRetention("Gotcha", "MagicBox");
			}
			RF2UI_Control.instance().facebook_json.SetJsonData(5022, true, null);
		}
	}

	/// <summary>
	/// Clears the special-pack flag so the window opened for mail skips that popup.
	/// </summary>
	public static void GotchaByMail(int gotchaNumber, GotchaResultInner pack)
	{
		m_bIsShowSpecialPack = false;
		RF2UI_Control.instance().LoadGotchaByMail(gotchaNumber, pack);
	}

	/// <summary>
	/// Number 1000 marks a free NORMAL draw and 1001 a free SPECIAL draw; any other number leaves
	/// the type unchanged. The main window is hidden so only the result panel shows.
	/// </summary>
	public void OpenResultByMail(int gotchaNumber, GotchaResultInner pack)
	{
		isMail = true;
		window.SetActive(false);
		if (gotchaNumber == 1000)
		{
			m_bIsFree = 1;
			currentGotchaType = GOTCHA_TYPE.NORMAL;
		}
		else if (gotchaNumber == 1001)
		{
			m_bIsFree = 1;
			currentGotchaType = GOTCHA_TYPE.SPECIAL;
		}

		RF2UI_Control.instance().firend_Manager.CheckBackKeyInBox();
		OpenResult(pack);
	}

	/// <summary>
	/// Passes isMail to the result panel and then resets it, so later draws in the window are not
	/// treated as mail.
	/// </summary>
	public void OpenResult(GotchaResultInner pack)
	{
		result.OpenResult(pack, isMail);
		isMail = false;
	}

	/// <summary>
	/// ret 0 only clears waitPacket. ret 2 clears it and shows a popup for the type; the yes/no
	/// popups set bPopup so Update can route to recharge. ret 1 applies balances and free-draw
	/// times, refreshes the buttons and opens the result; waitPacket then stays set until
	/// EnableCollider.
	/// </summary>
	public void GotchaResult(string wwwdata) {

		var objResult = JsonFx.Json.JsonReader.Deserialize<Result_5015>(wwwdata);
		if (objResult.ret == 0) {				
			waitPacket = false;
		} else if (objResult.ret == 2) {
			waitPacket = false;
			if (currentGotchaType == GOTCHA_TYPE.NORMAL || currentGotchaType == GOTCHA_TYPE.NORMAL10)
			{
				PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_LONG, PopupWindowUI.ButtonType.PB_YESNO, 27);
				bPopup = true;
			}
			else if (currentGotchaType == GOTCHA_TYPE.SPECIAL || currentGotchaType == GOTCHA_TYPE.SPECIAL5)
			{
				PopupManager.Instance().ShowPopup(PopupWindowUI.WindowType.PW_SHORT, PopupWindowUI.ButtonType.PB_YESNO, 5);
				bPopup = true;
			}
			else if (currentGotchaType == GOTCHA_TYPE.PRESENTPOINT)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(61, RF2UI_Popup_Control.PopupType.PB_OK);
			}
			else if (currentGotchaType == GOTCHA_TYPE.GOTCHAPOINT)
			{
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(10133, RF2UI_Popup_Control.PopupType.PB_OK);
			}
		} else if (objResult.ret == 1) {
			Player player				= Player.Instance();
			player.Bucks				= objResult.data.bucks;
			player.Coins				= objResult.data.SC;

			player.GaPoint			= objResult.data.gaPoint;
			player.GotchaPoint		= objResult.data.token;


			RF2UI_Control.instance().firend_Manager.SetFriendship_Point(objResult.data.pPoint);

			SetPresentPoint();
			SetGotchaPoint();

			ReddotManager.Instance.normalGotchaTime		= objResult.data.t1000_time;
			ReddotManager.Instance.specialGotchaTime	= objResult.data.t1001_time;
			SetFreeBtn();
			RF2UI_Control.instance().SetGotchaAlram();

			OpenResult(objResult.data);
		}
	}

	/// <summary>
	/// Only GaPoint and the red-dot time are updated from a bonus draw before the result opens; ret
	/// 0 changes nothing.
	/// </summary>
	public void BonusGotchaResult(string wwwdata) {

		var objResult = JsonFx.Json.JsonReader.Deserialize<Result_5019>(wwwdata);
		if (objResult.ret == 0) {				
		} else if (objResult.ret == 1) {
			Player player				= Player.Instance();
			player.GaPoint				= objResult.data.gaPoint;

			if (ReddotManager.Instance != null)
				ReddotManager.Instance.SetRedDot(UtcNowMilliseconds);

			SetPresentPoint();
			SetGotchaPoint();
			SetFreeBtn();

			OpenResult(objResult.data);
		}
	}

	/// <summary>
	/// Uses the coarsest nonzero unit. Example: 1 day 2 h 5 min gives dayHourMin with 1, 2, 5, and
	/// 45 s gives the sec template with 45. A time already past gives negative parts and falls
	/// through to seconds.
	/// </summary>
	public void SetNormalTimer(long now)
	{
		TimeSpan time = TimeSpan.FromMilliseconds(ReddotManager.Instance.normalGotchaTime - now);
		if (time.Days > 0)
		{
			normalTimer.text = string.Format(dayHourMin, time.Days, time.Hours, time.Minutes);
		}
		else if (time.Hours > 0)
		{
			normalTimer.text = string.Format(hourMin, time.Hours, time.Minutes);
		}
		else if (time.Minutes > 0)
		{
			normalTimer.text = string.Format(min, time.Minutes);
		}
		else
		{
			normalTimer.text = string.Format(sec, time.Seconds);
		}
	}

	public void SetSpecialTimer(long now)
	{
		TimeSpan time = TimeSpan.FromMilliseconds(ReddotManager.Instance.specialGotchaTime - now);
		if (time.Days > 0)
		{
			specialTimer.text = string.Format(dayHourMin, time.Days, time.Hours, time.Minutes);
		}
		else if (time.Hours > 0)
		{
			specialTimer.text = string.Format(hourMin, time.Hours, time.Minutes);
		}
		else if (time.Minutes > 0)
		{
			specialTimer.text = string.Format(min, time.Minutes);
		}
		else
		{
			specialTimer.text = string.Format(sec, time.Seconds);
		}
	}

	/// <summary>
	/// A free button shows once its time is at or before now. The bonus gauge splits GaPoint into
	/// whole boxes and a remainder. Example: 250 gives 2 boxes, label "250%" and a full gauge; 40
	/// gives 0 boxes, label "40%" and a gauge of 0.4.
	/// </summary>
	public void SetFreeBtn()
	{
		long now = UtcNowMilliseconds;

		if (ReddotManager.Instance.normalGotchaTime <= now)
		{
			normalGotchaBtn.SetActive(true);
			normalGotchaFreeBtn.SetActive(true);
			normalTimerRoot.SetActive(false);
		}
		else
		{
			SetNormalTimer(now);
			normalGotchaFreeBtn.SetActive(false);
			normalGotchaBtn.SetActive(true);
			normalTimerRoot.SetActive(true);
		}


		int		m_iCurStep = (int)Player.Instance().GaPoint;
		int		m_iOpenBox = m_iCurStep / GotchaGaPoint;
		m_iCurStep			%= GotchaGaPoint;
		float	fPercent	= m_iCurStep / 100.0f;

		labBonusCount.text		= m_iOpenBox.ToString();
		labBonusPercent.text	= ( GotchaGaPoint * m_iOpenBox + Mathf.RoundToInt( fPercent * 100 ) ).ToString() + "%";
		if (m_iOpenBox < 1)
			BonusGauge.value	= fPercent;
		else
			BonusGauge.value	= 1.0f;


		if (ReddotManager.Instance.specialGotchaTime <= now)
		{
			specialGotchaBtn.SetActive(true);
			specialGotchaFreeBtn.SetActive(true);
			specialTimerRoot.SetActive(false);
		}
		else
		{
			SetSpecialTimer(now);
			specialGotchaBtn.SetActive(true);
			specialTimerRoot.SetActive(true);
			specialGotchaFreeBtn.SetActive(false);
		}

		
	}

	/// <summary>
	/// A popup result of 1 opens coin or bucks recharge depending on the type, and 2 just clears
	/// the flag; any other value keeps polling next frame. For RANDOMBOX, answer 1 only clears the
	/// flag.
	/// </summary>
	void Update()
	{
		if (bPopup)
		{
			int popupResult					= PopupManager.Instance().CheckResult();
			if (popupResult == 1)
			{
				if (currentGotchaType == GOTCHA_TYPE.NORMAL || currentGotchaType == GOTCHA_TYPE.NORMAL10)
				{
					RF2UI_Control.instance().ShowRechargeCoin();
				}
				else if (currentGotchaType == GOTCHA_TYPE.SPECIAL || currentGotchaType == GOTCHA_TYPE.SPECIAL5)
				{
					RF2UI_Control.instance().ShowRechargeBucks();
				}
				bPopup = false;
			}
			else if (popupResult == 2)
			{
				bPopup = false;
			}
		}
	
	}

	

	/// <summary>
	/// Returns true when the back key was handled here. The checks run in order: an open popup
	/// blocks it, the result panel swallows it, and a pending request blocks it. An open window
	/// closes the info panel first, then the whole UI.
	/// </summary>
	public bool CheckBackKey()
	{
		if (bPopup)
		{
			return false;
		}
		else if (NGUITools.GetActive(result.gameObject))
		{
			return true;
		}
		else if (waitPacket)
		{
			return false;
		}
		else if (NGUITools.GetActive(window))
		{
			if( BonusInfoPanel.activeSelf ) {
				BonusInfoPanel.SetActive(false);
				return true;
			}

			CloseGotchaUI();
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool IsActive()
	{
		return NGUITools.GetActive(result.gameObject) || NGUITools.GetActive(window);
	}

	/// <summary>
	/// The numeric values are sent as shopindex by Json_5015, and NONE (0) marks no draw selected.
	/// </summary>
	public enum GOTCHA_TYPE
	{
		NONE = 0,
		NORMAL = 1004100,
		NORMAL10 = 1004001,
		SPECIAL = 1004102,
		SPECIAL5 = 1004103,
		PRESENTPOINT = 1004004,
		BONUS = 1004005,
		GOTCHAPOINT = 1004104,
		RANDOMBOX = 1004105,
	};
}
