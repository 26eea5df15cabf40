/*
 * Loads the localized UI text for the current language from JSON resources through FileIO and
 * serves it to the rest of the UI by section and numeric key. ChangeLangeUIFontText is the entry
 * point: it reloads the root text, caches one dictionary per section, tells the dependent panels
 * to relabel themselves, and then reloads item names, tips and quest descriptions. The getters
 * index those cached dictionaries directly, so they fail if called before the first language load,
 * and a missing key throws. Numeric kinds become string keys, so GetQuest(3) reads key "3" of the
 * Quest section.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_SystemFont : MonoBehaviour
{
	/// <summary>
	/// Exclusive upper bound of the tip indices that GetNormalTip draws for higher-rank players;
	/// strNormalTip must hold at least this many entries.
	/// </summary>
	public static int MAX_NORMALTIP_INDEX = 64;

	/// <summary>
	/// Panel that ChangeLangeUIFontText relabels after the sections are cached; this field and the
	/// other panel references below must be set, or that call fails on the null one.
	/// </summary>
	public ResultFPandPT mResultFPandPT;

	public Friend_Panel mFriend_Panel;

	public Popup_Message mPopup_Message;

	public Ready_Prepare mReayd_Prepare;

	public RechargePurchase mRechargePurchase;

	public Popup_Message mPopup_Exit;

    public TournamentMgr mTournamentMgr;

	/// <summary>
	/// False while ChangeItemName reloads item names and tips, and true once it has finished.
	/// </summary>
	public bool bLoadEnd;

	/// <summary>
	/// Root of the UI_SystemFont JSON; getJsonObject takes each section dictionary below out of it.
	/// </summary>
	private Dictionary<string, object> txtSystemFontRoot;

	private Dictionary<string, object> dicPopupMsg;

    private Dictionary<string, object> dicPopupSetting;

    private Dictionary<string, object> dicSellFish;

    private Dictionary<string, object> dicSelectMap;

    private Dictionary<string, object> dicBattle;

    private Dictionary<string, object> dicResult;

    private Dictionary<string, object> dicQuest;

    private Dictionary<string, object> dicPlayerInfo;

    private Dictionary<string, object> dicPrepare;

    private Dictionary<string, object> dicStore;

    private Dictionary<string, object> dicFishTank;

    private Dictionary<string, object> dicDaily;

    private Dictionary<string, object> dicMembership;

    private Dictionary<string, object> dicFriendInvite;

    private Dictionary<string, object> dicFriendFacebook;

    private Dictionary<string, object> dicFriendFishing;

    private Dictionary<string, object> dicFriendAdd;

    private Dictionary<string, object> dicFriendFriendshipPoint;

    private Dictionary<string, object> dicTournament;

    private Dictionary<string, object> dicSpotAlbumQuest;

    private Dictionary<string, object> dicInbox;

    private Dictionary<string, object> dicTxtFish;

    private Dictionary<string, object> dicTxtReel;

    private Dictionary<string, object> dicTxtLine;

    private Dictionary<string, object> dicTxtLure;

    private Dictionary<string, object> dicTxtRod;

    private Dictionary<string, object> dicTxtTackle;

    private Dictionary<string, object> dicTxtConsume;

    private Dictionary<string, object> dicTxtConsumeName;

    /// <summary>
    /// These lists come from the Tip file and are indexed by position rather than by string key.
    /// </summary>
    private List<object> strNormalTip;

    private List<object> strItemTipName;

    private List<object> strItemTipText;

    private List<object> strQuestTip;

	private Dictionary<string, object> dicRankQuestDesc;

	private Dictionary<string, object> dicDailyQuestDesc;

	private Dictionary<string, object> dicNormalQuestDesc;

	private Dictionary<string, object> dicExQuestDesc;

    private Dictionary<string, object> dicPopupSpecialDaily;

    private Dictionary<string, object> dicPopupLogin;

    private Dictionary<string, object> dicChampionShip;

    private Dictionary<string, object> dicDailyAlbum;

    private Dictionary<string, object> dicAqua;

    private Dictionary<string, object> dicRival;

    private Dictionary<string, object> dicRainvowPoint;

	/// <summary>
	/// Subset of normal tip indices that GetNormalTip offers to players below the rank threshold.
	/// </summary>
	private int[] under6NormalTipIndex = new int[]
	{
		0,
		1,
		2,
		3,
		4,
		7,
		21,
		22,
		24,
		29,
		32,
		34
	};

	/// <summary>
	/// Item tip indices that GetItemTipRand offers to beginners.
	/// </summary>
	private int[] under6ItemTipIndex = new int[]
	{
		3,
		4,
		10,
		11
	};

	/// <summary>
	/// Set after the first load, so SetLangTxt reads Data/Lang at most once.
	/// </summary>
	private bool m_bIsLoadLangTxt;

    private List<object> listLanguageTxt;

    private List<object> listLanguageName;

	/// <summary>
	/// Map from 3-letter to 2-letter country codes, loaded the first time a language change runs
	/// and kept afterwards.
	/// </summary>
	private Dictionary<string, object> dicISO3ToISO2;

	/// <summary>
	/// Returns null if the section exists but is not a JSON object. It throws KeyNotFoundException
	/// if the section is absent, or NullReferenceException if the root has not been loaded.
	/// </summary>
	public Dictionary<string, object> getJsonObject(string name)
	{
		Dictionary<string, object> result = this.txtSystemFontRoot[name] as Dictionary<string, object>;
		return result;
	}

	/// <summary>
	/// Rods, lines and lures are stored as lists of name, grade and star, which their getters read
	/// at positions 0, 1 and 2; fish, reel and tackle entries are plain strings. The single Tip
	/// file supplies all four tip lists.
	/// </summary>
	private void ChangeItemName()
	{
		this.bLoadEnd = false;
		this.dicTxtFish = FileIO.Instance().loadJsonData("Data/FishName/");
		this.dicTxtReel = FileIO.Instance().loadJsonData("Data/ReelName/");
		this.dicTxtLine = FileIO.Instance().loadJsonData("Data/LineName/");
		this.dicTxtLure = FileIO.Instance().loadJsonData("Data/LureName/");
		this.dicTxtRod = FileIO.Instance().loadJsonData("Data/RodName/");
		this.dicTxtTackle = FileIO.Instance().loadJsonData("Data/ItemBoxName/");
		this.dicTxtConsume = FileIO.Instance().loadJsonData("Data/ConsumableInfo/");
		this.dicTxtConsumeName = FileIO.Instance().loadJsonData("Data/ConsumableName/");
		Dictionary<string, object> dictionary = FileIO.Instance().loadJsonData("Data/Tip/");
		this.strNormalTip = (dictionary["Normal"] as List<object>);
		this.strItemTipName = (dictionary["Name"] as List<object>);
		this.strItemTipText = (dictionary["Text"] as List<object>);
		this.strQuestTip = (dictionary["QuestTip"] as List<object>);
		this.dicRankQuestDesc = FileIO.Instance().loadJsonData("Data/RankQuest/Desc/");
		this.dicDailyQuestDesc = FileIO.Instance().loadJsonData("Data/DailyQuest/Desc/");
		this.dicNormalQuestDesc = FileIO.Instance().loadJsonData("Data/MapQuest_N/Desc/");
		this.dicExQuestDesc = FileIO.Instance().loadJsonData("Data/MapQuest_E/Desc/");
		this.bLoadEnd = true;
	}

    /// <summary>
    /// The root text must load first, because each ChangeLang_ step below reads a section out of
    /// it, and the panels notified afterwards read through those getters. Moving a panel call above
    /// the section caching would hand it a stale or null dictionary. The optional singletons are
    /// relabelled only when they exist.
    /// </summary>
    public void ChangeLangeUIFontText()
    {
        this.txtSystemFontRoot = FileIO.Instance().loadJsonData("Data/UI_SystemFont/");

		RF2UI_Control.instance().m_SourceTextData.changeSourceTextData();

        this.ChangeLang_Message();
        this.ChangeLang_Store_Equip();
        this.ChangeLang_Membership();
        this.ChangeLang_Setting();
        this.ChangeLang_SellFish();
        this.ChangeLang_SelectMap();
        this.ChangeLang_Pause();
        this.ChangeLang_Result();
        this.ChangeLang_Quest();
        this.ChangeLang_PlayerInfo();
        this.ChangeLang_Prepare();
        this.ChangeLang_FishTank();
        this.ChangeLang_InBox();
        this.ChangeLang_Invite();
        this.ChangeLang_FacebookFriends();
        this.ChangeLang_FishingFriends();
        this.ChangeLang_AddFriends();
        this.ChangeLang_FriendshipPoint();
        this.ChangeLang_Tournament();
        this.ChangeLang_SpotAlbumQuest();

        this.ChangeLang_SpecialDaily();
        this.ChangeLang_Login();
        this.ChangeLang_Championship();
        this.ChangeLang_DailyAlbum();
        this.ChangeLang_Aquarium();
        this.ChangeLang_Rival();
        this.ChangeLang_RainbowPoint();

		this.mResultFPandPT.ChangeLangeResultFPandPT();
		this.mFriend_Panel.ChangeLange_Friend_Panel();
		this.mPopup_Message.ChangeLang_PopupMessage();
		this.mPopup_Exit.ChangeLang_PopupMessage();
		this.mReayd_Prepare.ChangeLang_Ready_Prepare();
		this.mRechargePurchase.ChangeLang_RechargePurchase();
        this.mTournamentMgr.ChangeLang_Tournament();
        if( DailyAlbum.Instance != null )
        {
            DailyAlbum.Instance.ChangeLang();
        }
        
        if( AquariumUI.Instance != null )
        {
            AquariumUI.Instance.ChangeLang();
        }
        if( ShopInven.Instance != null )
        {
            ShopInven.Instance.ChangeLang_Inven();
        }

		this.ChangeItemName();

        RF2UI_Control.instance().mDailyMissionEvent.ChangeLangDailyMission();

		this.SetLangTxt();
        // Loaded only once; later language changes reuse the same map.
        if (this.dicISO3ToISO2 == null)
        {
			this.dicISO3ToISO2 = FileIO.Instance().loadJsonDataTxt("Data/CountryCodeA3ToA2");
		}
		this.GetAlpha2Code(GlobalData.AppContryCode);
        RF2UI_Control.instance().rival_Manager.SetRivalGrp();
		RF2UI_Control.instance().SetCommnuityBtn(true);
    }

	/// <summary>
	/// Returns "NONE" when the key is absent or when the lookup throws, for example before the map
	/// is loaded or for a null key.
	/// </summary>
	public string GetAlpha2Code(string key)
	{
		string result = "NONE";
		try
		{
			if (this.dicISO3ToISO2.ContainsKey(key))
			{
				result = this.dicISO3ToISO2[key].ToString();
			}
		}
		catch
		{
			result = "NONE";
		}
		return result;
	}

	/// <summary>
	/// Later calls skip the file read because m_bIsLoadLangTxt stays true.
	/// </summary>
	private void SetLangTxt()
	{
		if (!this.m_bIsLoadLangTxt)
		{
			this.m_bIsLoadLangTxt = true;
			Dictionary<string, object> dictionary = FileIO.Instance().loadJsonDataTxt("Data/Lang");
			this.listLanguageTxt = (dictionary["LanguageTxt"] as List<object>);
			this.listLanguageName = (dictionary["LanguageName"] as List<object>);
		}
	}

	/// <summary>
	/// id indexes the LanguageTxt list directly; an id out of range throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public string GetLangTxt(int id)
	{
		return this.listLanguageTxt[id].ToString();
	}

	public string GetLangName(int id)
	{
		return this.listLanguageName[id].ToString();
	}

    /// <summary>
    /// Fish, reel and tackle box names are plain strings keyed by the item id as a decimal string.
    /// </summary>
    public string getFishName(int fishNum)
    {
        return this.dicTxtFish[fishNum.ToString()].ToString();
    }

    public string getReelName(int reelNum)
    {
        return this.dicTxtReel[reelNum.ToString()].ToString();
    }

    /// <summary>
    /// A rod entry is a list whose index 0 is the name, 1 the grade and 2 the star value; line and
    /// lure entries use the same layout.
    /// </summary>
    public string GetRodName(int rodNum)
    {
        List<object> list = this.dicTxtRod[rodNum.ToString()] as List<object>;
        return list[0].ToString();
    }

    public string GetRodGrade(int rodNum)
    {
        List<object> list = this.dicTxtRod[rodNum.ToString()] as List<object>;
        return list[1].ToString();
    }

    public string GetRodGradeStar(int rodNum)
    {
        List<object> list = this.dicTxtRod[rodNum.ToString()] as List<object>;
        return list[2].ToString();
    }

    public string GetLineName(int lineNum)
    {
        List<object> list = this.dicTxtLine[lineNum.ToString()] as List<object>;
        return list[0].ToString();
    }

    public string GetLineGrade(int lineNum)
    {
        List<object> list = this.dicTxtLine[lineNum.ToString()] as List<object>;
        return list[1].ToString();
    }

    public string GetLineGradeStar(int lineNum)
    {
        List<object> list = this.dicTxtLine[lineNum.ToString()] as List<object>;
        return list[2].ToString();
    }

    public string GetLureName(int lureeNum)
    {
        List<object> list = this.dicTxtLure[lureeNum.ToString()] as List<object>;
        return list[0].ToString();
    }

    public string GetLureGrade(int lureeNum)
    {
        List<object> list = this.dicTxtLure[lureeNum.ToString()] as List<object>;
        return list[1].ToString();
    }

    public string GetLureGradeStar(int lureeNum)
    {
        List<object> list = this.dicTxtLure[lureeNum.ToString()] as List<object>;
        return list[2].ToString();
    }

    public string getTackleBoxName(int boxNum)
    {
        return this.dicTxtTackle[boxNum.ToString()].ToString();
    }

    private void ChangeLang_Message()
    {
        this.dicPopupMsg = this.getJsonObject("Message");
    }

    /// <summary>
    /// Section getters follow this pattern: GetPopup_Message(7) reads key "7" of the Message
    /// section cached by ChangeLang_Message.
    /// </summary>
    public string GetPopup_Message(int kind)
    {
        return this.dicPopupMsg[kind.ToString()].ToString();
    }

    private void ChangeLang_Setting()
    {
        this.dicPopupSetting = this.getJsonObject("Setting");
    }

    public string GetPopup_Setting(int kind)
    {
        return this.dicPopupSetting[kind.ToString()].ToString();
    }

    /// <summary>
    /// Setting_Lang and Tip are top-level keys of the root text, not entries inside a section.
    /// </summary>
    public string GetPopup_Setting_Language()
    {
        return this.txtSystemFontRoot["Setting_Lang"].ToString();
    }

    public string GetPopup_Tip()
    {
        return this.txtSystemFontRoot["Tip"].ToString();
    }

    private void ChangeLang_SpecialDaily()
    {
        this.dicPopupSpecialDaily = this.getJsonObject("SpecialDaily7");
    }

    public string GetSpecialDaily(int kind)
    {
        return this.dicPopupSpecialDaily[kind.ToString()].ToString();
    }

    private void ChangeLang_Login()
    {
        this.dicPopupLogin = this.getJsonObject("Login");
    }

    public string GetLogin(int kind)
    {
        return this.dicPopupLogin[kind.ToString()].ToString();
    }

    private void ChangeLang_Championship()
    {
        this.dicChampionShip = this.getJsonObject("Champ");
    }

    public string GetChamp(int kind)
    {
        return this.dicChampionShip[kind.ToString()].ToString();
    }

    private void ChangeLang_DailyAlbum()
    {
        this.dicDailyAlbum = this.getJsonObject("DailyAlbum");
    }

    public string GetDailyAlbum( int kind)
    {
        return this.dicDailyAlbum[kind.ToString()].ToString();
    }

    private void ChangeLang_Aquarium()
    {
        this.dicAqua = this.getJsonObject("Aquarium");
    }

    public string GetAqua(int kind)
    {
        return this.dicAqua[kind.ToString()].ToString();
    }

    private void ChangeLang_Rival()
    {
        this.dicRival = this.getJsonObject("RivalLeague");
    }

    public string GetRival(int kind)
    {
        return this.dicRival[kind.ToString()].ToString();
    }

    private void ChangeLang_RainbowPoint()
    {
        this.dicRainvowPoint = this.getJsonObject("RainbowPoint");
    }

    public string GetRainbowPoint(int kind)
    {
        return this.dicRainvowPoint[kind.ToString()].ToString();
    }

    private void ChangeLang_SellFish()
    {
        this.dicSellFish = this.getJsonObject("SellFish");
    }

    public string GetPopup_SellFish(int kind)
    {
        return this.dicSellFish[kind.ToString()].ToString();
    }

    /// <summary>
    /// The Reward and RankUp sections are looked up in the root on every call instead of being
    /// cached.
    /// </summary>
    public string GetPopup_Reward(int kind)
    {
        Dictionary<string, object> dictionary = this.getJsonObject("Reward");
        return dictionary[kind.ToString()].ToString();
    }

    public string GetPopup_RankUp(int kind)
    {
        Dictionary<string, object> dictionary = this.getJsonObject("RankUp");
        return dictionary[kind.ToString()].ToString();
    }

    private void ChangeLang_SelectMap()
    {
        this.dicSelectMap = this.getJsonObject("SelectMap");
    }

    public string GetSelectMap(int kind)
    {
        return this.dicSelectMap[kind.ToString()].ToString();
    }

    private void ChangeLang_Pause()
    {
        this.dicBattle = this.getJsonObject("Battle");
    }

    public string GetBattle_Pause(int kind)
    {
        return this.dicBattle[kind.ToString()].ToString();
    }

    private void ChangeLang_Result()
    {
        this.dicResult = this.getJsonObject("Result");
    }

    public string GetResult(int kind)
    {
        return this.dicResult[kind.ToString()].ToString();
    }

    private void ChangeLang_Quest()
    {
        this.dicQuest = this.getJsonObject("Quest");
    }

    public string GetQuest(int kind)
    {
        return this.dicQuest[kind.ToString()].ToString();
    }

    private void ChangeLang_PlayerInfo()
    {
        this.dicPlayerInfo = this.getJsonObject("PlayerInfo");
    }

    public string GetPlayerInfo(int kind)
    {
        return this.dicPlayerInfo[kind.ToString()].ToString();
    }

    private void ChangeLang_Prepare()
    {
        this.dicPrepare = this.getJsonObject("Prepare");
    }

    public string GetReady_Prepare(int kind)
    {
        return this.dicPrepare[kind.ToString()].ToString();
    }

    private void ChangeLang_Store_Equip()
    {
        this.dicStore = this.getJsonObject("Store");
    }

    public string GetStore_Equip(int kind)
    {
        return this.dicStore[kind.ToString()].ToString();
    }

    private void ChangeLang_Membership()
    {
        this.dicMembership = this.getJsonObject("Membership");
    }

    public string GetMembership(int kind)
    {
        return this.dicMembership[kind.ToString()].ToString();
    }

    private void ChangeLang_FishTank()
    {
        this.dicFishTank = this.getJsonObject("FishTank");
    }

    public string GetFishTank(int kind)
    {
        return this.dicFishTank[kind.ToString()].ToString();
    }

    private void ChangeLang_InBox()
    {
        this.dicInbox = this.getJsonObject("Inbox");
    }

    /// <summary>
    /// For kind 2 a fixed phrase that ends in the '#' placeholder is removed before the text is
    /// returned; other kinds come back as stored.
    /// </summary>
    public string GetInBox(int kind)
    {
        string result = this.dicInbox[kind.ToString()].ToString();
        if (kind == 2)
        {
            string text = result;
            text = text.Replace(" Отправитель: #", string.Empty);
            return text;
        }
        return result;
    }

    public string GetInBox_Gift()
    {
        return this.txtSystemFontRoot["Inbox_Gift"].ToString();
    }

    public string GetInBox_Mail()
    {
        return this.txtSystemFontRoot["Inbox_Mail"].ToString();
    }

    public string GetInBox_Mailwillbe()
    {
        return this.txtSystemFontRoot["Inbox_Mailwillbe"].ToString();
    }

    public string GetInBox_Youcurrently()
    {
        return this.txtSystemFontRoot["Inbox_MailYoucurrently"].ToString();
    }

    private void ChangeLang_Invite()
    {
        this.dicFriendInvite = this.getJsonObject("invite");
    }

    public string GetFriend_Invite(int kind)
    {
        return this.dicFriendInvite[kind.ToString()].ToString();
    }

    private void ChangeLang_FacebookFriends()
    {
        this.dicFriendFacebook = this.getJsonObject("FacebookFriends");
    }

    public string GetFriend_FacebookFriends(int kind)
    {
        return this.dicFriendFacebook[kind.ToString()].ToString();
    }

    private void ChangeLang_FishingFriends()
    {
        this.dicFriendFishing = this.getJsonObject("FishingFriends");
    }

    /// <summary>
    /// For kind 0 each ';' becomes a line break, so "a;b" turns into two lines.
    /// </summary>
    public string GetFriend_FishingFriends(int kind)
    {
        string result = this.dicFriendFishing[kind.ToString()].ToString();
        if (kind == 0)
        {
            result = result.Replace(';', '\n');
        }
        return result;
    }

    private void ChangeLang_AddFriends()
    {
        this.dicFriendAdd = this.getJsonObject("AddFriends");
    }

    public string GetFriend_AddFriends(int kind)
    {
        return this.dicFriendAdd[kind.ToString()].ToString();
    }

    private void ChangeLang_FriendshipPoint()
    {
        this.dicFriendFriendshipPoint = this.getJsonObject("FriendshipPoint");
    }

    private void ChangeLang_Tournament()
    {
        this.dicTournament = this.getJsonObject("Tournament");
    }

    private void ChangeLang_SpotAlbumQuest()
    {
        this.dicSpotAlbumQuest = this.getJsonObject("SpotAlbumQuest");
    }

    public string GetFriend_FriendshipPoint(int kind)
    {
        return this.dicFriendFriendshipPoint[kind.ToString()].ToString();
    }

    public string GetLang_Tournament(int kind)
    {
        return this.dicTournament[kind.ToString()].ToString();
    }

    public string GetLang_SpotAlbumQuest(int kind)
    {
        return this.dicSpotAlbumQuest[kind.ToString()].ToString();
    }

    /// <summary>
    /// kind is zero-based while the keys start at 1, so kind 0 reads "Facebook_1" (and "Twitter_1"
    /// below).
    /// </summary>
    public string GetFaceBook_Text(int kind)
    {
        return this.txtSystemFontRoot["Facebook_" + (kind + 1)].ToString();
    }

    public string GetTwitter_Text(int kind)
    {
        return this.txtSystemFontRoot["Twitter_" + (kind + 1)].ToString();
    }

    public string GetRepair()
    {
        return this.txtSystemFontRoot["Repair"].ToString();
    }

    /// <summary>
    /// Reads keys "0" to Count-1 of the Daily section, so the keys must run contiguously from 0 or
    /// a lookup throws.
    /// </summary>
    public string[] GetDailyText()
    {
        Dictionary<string, object> jsonObject = this.getJsonObject("Daily");
        string[] array = new string[jsonObject.Count];
        for (int i = 0; i < jsonObject.Count; i++)
        {
            array[i] = jsonObject[i.ToString()].ToString();
        }
        return array;
    }

    /// <summary>
    /// In the PlayerInfo 11 template, "^n" marks a line break and '#' marks the value slot, so
    /// sales 30 puts "30" in place of '#'.
    /// </summary>
    public string GetOFF(int sales)
    {
        string text = this.GetPlayerInfo(11).Replace("^n", "\n");
        return text.Replace("#", sales.ToString());
    }

    public string GetBonus(int bonusNum)
    {
        string text = this.GetPlayerInfo(12).Replace("^n", "\n");
        return text.Replace("#", bonusNum.ToString());
    }

    /// <summary>
    /// Reuses the bonus template but removes the " #%" slot, leaving text with no number in it.
    /// </summary>
    public string GetStoreReelBunus()
    {
        string text = this.GetPlayerInfo(12).Replace("^n", "\n");
        return text.Replace(" #%", string.Empty);
    }

    /// <summary>
    /// This getter and the ones below read PlayerInfo keys 13 to 17 and only turn "^n" into
    /// newlines.
    /// </summary>
    public string GetBucks()
    {
        return this.GetPlayerInfo(13).Replace("^n", "\n");
    }

    public string GetCoins()
    {
        return this.GetPlayerInfo(14).Replace("^n", "\n");
    }

    public string GetEnergy()
    {
        return this.GetPlayerInfo(15).Replace("^n", "\n");
    }

    public string GetItem()
    {
        return this.GetPlayerInfo(16).Replace("^n", "\n");
    }

    public string GetFreeBucks()
    {
        return this.GetPlayerInfo(17).Replace("^n", "\n");
    }

    public string GetDailyMissionTitle()
    {
        return this.txtSystemFontRoot["DailyMissionTitle"].ToString();
    }

    public string GetDailyMissionText()
    {
        return this.txtSystemFontRoot["DailyMissionText"].ToString();
    }

    /// <summary>
    /// Players whose Rank + 1 is below 6, that is Rank 0 to 4, get a tip from under6NormalTipIndex;
    /// everyone else gets one of the first MAX_NORMALTIP_INDEX tips. The int overload of
    /// Random.Range excludes its maximum, so tipIndex falls in 0 to 63.
    /// </summary>
    public string GetNormalTip()
    {
        if (Player.Instance() != null && Player.Instance().Rank + 1 < 6)
        {
            int pick = UnityEngine.Random.Range(0, this.under6NormalTipIndex.Length);
            return this.strNormalTip[this.under6NormalTipIndex[pick]].ToString();
        }
        int tipIndex = UnityEngine.Random.Range(0, UI_SystemFont.MAX_NORMALTIP_INDEX);
        if (tipIndex >= UI_SystemFont.MAX_NORMALTIP_INDEX)
        {
            tipIndex = UI_SystemFont.MAX_NORMALTIP_INDEX - 1;
        }
        return this.strNormalTip[tipIndex].ToString();
    }

    /// <summary>
    /// number is a position in the Name list from the Tip file; GetItemTipRand returns indices
    /// suitable for it.
    /// </summary>
    public string GetItemTipName(int number)
    {
        return this.strItemTipName[number].ToString();
    }

    public string GetItemTipText(int number)
    {
        return this.strItemTipText[number].ToString();
    }

    public string GetQuestTip(int number)
    {
        return this.strQuestTip[number].ToString();
    }

    /// <summary>
    /// Beginners get one of the indices in under6ItemTipIndex; others get any index in
    /// strItemTipName.
    /// </summary>
    public int GetItemTipRand()
    {
        if (Player.Instance() != null && Player.Instance().IsBeginner)
        {
            int pick = UnityEngine.Random.Range(0, this.under6ItemTipIndex.Length);
            return this.under6ItemTipIndex[pick];
        }
        return UnityEngine.Random.Range(0, this.strItemTipName.Count);
    }

    /// <summary>
    /// Rank quest descriptions are keyed by the quest number as a decimal string.
    /// </summary>
    public string GetRankQuestDesc(int questNum)
    {
		return dicRankQuestDesc[questNum.ToString()].ToString();
    }

    public string GetConsumInfo(int index)
	{
		return dicTxtConsume[index.ToString()].ToString();
	}
    /// <summary>
    /// Ids below 100 are shifted by 408 before the lookup, so id 5 reads key "413"; ids of 100 or
    /// more are used unchanged.
    /// </summary>
    public string GetConsumName( int comsumeItemID )
    {
        if ( comsumeItemID < 100 )
            comsumeItemID += 408;
        return dicTxtConsumeName[comsumeItemID.ToString()].ToString();
    }
    public string GetDailyQuestDesc(int questNum)
    {
		return dicDailyQuestDesc[questNum.ToString()].ToString();
    }

    /// <summary>
    /// Normal quest descriptions are nested, keyed first by map number and then by the quest
    /// string.
    /// </summary>
    public string GetNormalQuestDesc(int mapNum, string questStr) {
		Dictionary<string, object> dictionary = dicNormalQuestDesc[mapNum.ToString()] as Dictionary<string, object>;
		return dictionary[questStr].ToString();
    }

	/// <summary>
	/// Ex quests are keyed by map number plus 100, so map 3 reads the "103" entry before questStr
	/// is looked up.
	/// </summary>
	public string GetExQuestDesc(int mapNum, string questStr)
	{
		Dictionary<string, object> dictionary = this.dicExQuestDesc[(mapNum + 100).ToString()] as Dictionary<string, object>;
		return dictionary[questStr].ToString();
	}

	/// <summary>
	/// General lookup in the root text for keys that have no dedicated getter; an absent key
	/// throws.
	/// </summary>
	public string GetStringByKey(string key)
	{
		return this.txtSystemFontRoot[key].ToString();
	}
}
