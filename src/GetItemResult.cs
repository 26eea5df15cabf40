/*
 * Shows the result panel for one gained rod, line or lure. OpenResult stores the ID, index and
 * count, then picks a setup by ID range; that setup adds the item to the inventory, spawns its
 * model under a spot transform and fills in name, grade, stars and count. Rods and lines also
 * prepare a fill-bar animation that OnFinishOpen plays, revealing the button when it ends. The
 * stored ID later drives SetUpgradePopup and OnYes, and CloseResult destroys the spawned models.
 */
using UnityEngine;
using LitJson;

public class GetItemResult : MonoBehaviour 
{
	public Transform rodSpot;
	public Transform lineSpot;
	public Transform lureSpot;

	public UILabel itemCountLabel;
	public UILabel equipName;
	public UISprite equipGrade;
	
	public GameObject starSpot;
	public UISprite[] starSprites;
	public GameObject rodUpgradeFX;
	public GameObject lineUpgradeFX;

	VFX_LureParticle lureEffect;
	
	private int m_iGetID;
	private int m_iGetCount;
	private long m_lGetIndex;
	private bool bEquip;
	
	public GameObject goButton;
	
	enum GET_TYPE
	{
		NONE,
		ROD,
		LINE,
		LURE,
	}

	GET_TYPE currentGetType = GET_TYPE.NONE;
	public GameObject goNewCong;

	//bar value ani
	public UIProgressBar itemCountProgressBar;
	public UILabel labCount;

	bool m_bIsNew = false;

	float bar_value_from = 0f;
	float bar_value_to = 0f;
	bool bar_ani_on = false;
	
	/// <summary>
	/// Turns counts into fractions of nextCount, capped at 1, and snaps the bar to the start value;
	/// the parameters are float, so int counts divide without truncation. Example: 1, 2, 3 gives
	/// 0.33 to 0.67.
	/// </summary>
	void BarAniOn(float beforeCount, float afterCount, float nextCount)
	{
		bar_value_from = beforeCount / nextCount;
		bar_value_to = afterCount / nextCount;

		if(bar_value_from >= 1f)
			bar_value_from = 1f;

		if(bar_value_to >= 1f)
			bar_value_to = 1f;


		bar_ani_on = true;
		itemCountProgressBar.value = bar_value_from;
	}

	/// <summary>
	/// iTween onupdate target: only y carries the bar value, while x stays 0 in both endpoints.
	/// </summary>
	void ChangeBarValue(Vector2 barValue)
	{
		itemCountProgressBar.value = barValue.y;
	}

	void OnEndChangeBarValue()
	{
		goButton.SetActive(true);
	}
	
	/// <summary>
	/// Existence and the old count are read before AddRodByID so the bar can run from the pre-add
	/// count to the post-add one; reading them after the add would start the bar at the new value.
	/// </summary>
	public void SetGetRod()
	{
		Inventory equipInfo = Player.Instance().Inventory;
		m_bIsNew = !equipInfo.IsExistRod(m_iGetID);

		int preCurCount = equipInfo.GetRodCurCountByID(m_iGetID);
		int curCount = 0;
		
		equipInfo.AddRodByID(m_iGetID, m_lGetIndex, m_iGetCount);
		
		RodData m_pCurrentRodData = Player.Instance().Inventory.GetRodDataFromID(m_iGetID);

		curCount = m_pCurrentRodData.CurCount;

		// Loads the rod prefab from its asset bundle path, parents it under rodSpot and gives it
		// and all its children the spot's layer.
		GameObject rodObject = NGUITools.AddChild(rodSpot.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Rod_prefab/", m_pCurrentRodData.abPrefabPath));
		rodObject.name = m_pCurrentRodData.abPrefabPath;
		rodObject.AddComponent<TempAniFramePause>();
		rodObject.layer = rodSpot.gameObject.layer;
		NGUITools.SetChildLayer(rodObject.transform, rodSpot.gameObject.layer);
		equipName.text = m_pCurrentRodData.RodName_lang;
		equipGrade.spriteName = GlobalData.Instance().getGradeIconName(m_pCurrentRodData.RodGrade);
		SetStars(m_pCurrentRodData.RodGradeStar);

		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);

		itemCountProgressBar.gameObject.SetActive (true);
		// Example: UpgradeLevel 2 with CurCount 1 shows "1 / 3"; UpgradeLevel 0 with CurCount 1
		// bumps both values to show "2 / 2", while the bar start still uses the unbumped
		// preCurCount.
		int nextCount = m_pCurrentRodData.UpgradeLevel + 1;

		if(m_pCurrentRodData.UpgradeLevel == 0)
		{
			curCount += 1;
			nextCount += 1;
		}
		
		labCount.text = curCount.ToString() + " / " + nextCount;
		BarAniOn(preCurCount, curCount, nextCount);
	}

	public void SetGetLine()
	{
		Inventory equipInfo = Player.Instance().Inventory;
		
		m_bIsNew = !equipInfo.IsExistLine(m_iGetID);

		int preCurCount = equipInfo.GetLineCurCountByID(m_iGetID);
		int curCount = 0;
		
		equipInfo.AddLineByID(m_iGetID, m_lGetIndex, m_iGetCount);
		
		LineData m_pCurrentLineData = Player.Instance ().Inventory.GetLineDataFromID(m_iGetID);
		
		curCount = m_pCurrentLineData.CurCount;
		
		GameObject lineObject = NGUITools.AddChild(lineSpot.gameObject, AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Fishline_prefab/", m_pCurrentLineData.abPrefabPath));
		lineObject.name = m_pCurrentLineData.abPrefabPath;
		lineObject.transform.parent = lineSpot;
		lineObject.layer = lineSpot.gameObject.layer;
		NGUITools.SetChildLayer(lineObject.transform, lineSpot.gameObject.layer);
		equipName.text = m_pCurrentLineData.LineName_lang;
		equipGrade.spriteName = GlobalData.Instance().getGradeIconName(m_pCurrentLineData.LineGrade);
		SetStars(m_pCurrentLineData.LineGradeStar);
		

		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);
		
		itemCountProgressBar.gameObject.SetActive (true);
		int nextCount = m_pCurrentLineData.UpgradeLevel + 1;

		
		if(m_pCurrentLineData.UpgradeLevel == 0)
		{
			curCount += 1;
			nextCount += 1;
		}

		labCount.text = curCount.ToString() + " / " + nextCount;
		BarAniOn(preCurCount, curCount, nextCount);
	}

	/// <summary>
	/// Lures show no progress bar. The lure is added, lureSpot gets a fixed base position, a
	/// rotation whose z comes from the lure data and a scale of 1100, and the model sits at the
	/// spot's origin.
	/// </summary>
	public void SetGetLure()
	{
		Inventory equipInfo = Player.Instance().Inventory;

		m_bIsNew = !equipInfo.IsExistLure(m_iGetID);

		equipInfo.AddLureByID(m_iGetID, m_lGetIndex, m_iGetCount);
		
		LureData m_pCurrentLureData = Player.Instance ().Inventory.GetLureDataFromID(m_iGetID);

		Vector3 lure_position = new Vector3 (-150f, 170f, -100f);

		lureSpot.localRotation = Quaternion.Euler (16f, 237f, m_pCurrentLureData.lRotation);
		lureSpot.localScale = new Vector3 (1100f, 1100f, 1100f);

		// Only the listed IDs move lureSpot; any other ID leaves its previous localPosition in
		// place. Example: ID 335 gives (0, 270, -100).
		if( (m_iGetID == 301) || 
			(m_iGetID == 307) || 
			(m_iGetID == 312) || 
			(m_iGetID == 320) || 
			(m_iGetID == 326) )
		{
			lure_position.x += 60f;
			lureSpot.localPosition = lure_position;
		}
		else if( (m_iGetID == 347) ||
			(m_iGetID == 348) ||
			(m_iGetID == 333) ||
			(m_iGetID == 336) )
		{
			lure_position.x += 40f;
			lureSpot.localPosition = lure_position;
		}
		else if(m_iGetID == 335)
		{
			lure_position.x += 150f;
			lure_position.y += 100f;
			lureSpot.localPosition = lure_position;
		}
		

		GameObject lureObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Lure_prefab/", m_pCurrentLureData.abPrefabPath);
		lureObject.name = m_pCurrentLureData.abPrefabPath;
		lureObject.transform.parent = lureSpot;
		lureObject.transform.localPosition = Vector3.zero;
		lureObject.transform.localScale = Vector3.one;
		lureObject.transform.localRotation = Quaternion.identity;
		NGUITools.SetLayer(lureObject, lureSpot.gameObject.layer);
		Rigidbody r = lureObject.GetComponent<Rigidbody>();
		r.useGravity = false;
		// Physics components are removed so the model does not move physically in the panel;
		// Destroy takes effect at the end of the frame.
		GameObject.Destroy(lureObject.GetComponent<Rigidbody>());
		GameObject.Destroy(lureObject.GetComponent<CapsuleCollider>());
		
		// Assumes prefabs for IDs above 336 carry a VFX_LureParticle; if one is missing, this line
		// throws.
		if (m_iGetID > 336)
			lureObject.GetComponent<VFX_LureParticle>()._isBattle = false;

		equipName.text = m_pCurrentLureData.LureName_lang;
		equipGrade.spriteName = GlobalData.Instance().getGradeIconName(m_pCurrentLureData.LureGrade);

		
		int starCount = m_pCurrentLureData.LureGradeStar;
		int fullStar = starCount / 10;
		int halfStar = fullStar + (starCount - 10 * fullStar) / 5;
		for (int i = 0; i < 5; i++)
		{
			starSprites[i].gameObject.SetActive(false);
			if (i < fullStar)
			{
				starSprites[i].spriteName = "shop_star_full";
				starSprites[i].gameObject.SetActive(true);
			}
			else if (i < halfStar)
			{
				starSprites[i].spriteName = "shop_star_half";
				starSprites[i].gameObject.SetActive(true);
			}
		}
		
		SetStars(m_pCurrentLureData.LureGradeStar);
		itemCountLabel.gameObject.SetActive (true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), m_iGetCount);
		
		itemCountProgressBar.gameObject.SetActive (false);


	}

	/// <summary>
	/// starCount counts tenths of stars: each 10 is a full star, and a remainder of 5 to 9 adds one
	/// half star. Example: 35 shows three full stars and a half at index 3, while 34 shows three
	/// full stars.
	/// </summary>
	void SetStars(int starCount)
	{
		int fullStar = starCount / 10;
		int halfStar = fullStar + (starCount - 10 * fullStar) / 5;
		for (int i = 0; i < 5; i++)
		{
			starSprites[i].gameObject.SetActive(false);
			if (i < fullStar)
			{
				starSprites[i].spriteName = "shop_star_full";
				starSprites[i].gameObject.SetActive(true);
			}
			else if (i < halfStar)
			{
				starSprites[i].spriteName = "shop_star_half";
				starSprites[i].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each pass destroys the first child; the loop ends only if the destroy call detaches that
	/// child from trans at once, since childCount has to drop.
	/// </summary>
	public static void ClearChild(Transform trans)
	{
		while(trans.childCount > 0)
			NGUITools.Destroy(trans.GetChild(0).gameObject);
	}

	/// <summary>
	/// IDs below 200 are rods, 200 to 299 are lines and 300 to 399 are lures; an ID of 400 or more
	/// runs no setup but still shows the panel. Flags are reset first so state from a previous
	/// result does not carry over.
	/// </summary>
	public void OpenResult(int getID, long lIndex, int getCount)
	{
		m_iGetID = getID;
		m_iGetCount = getCount;
		m_lGetIndex = lIndex;

		m_bIsNew = false;
		bar_ani_on = false;
		goNewCong.SetActive(false);

		if(getID < 200)
		{
			currentGetType = GET_TYPE.ROD;
			SetGetRod();
		}
		else if(getID < 300)
		{
			currentGetType = GET_TYPE.LINE;
			SetGetLine();
		}
		else if(getID < 400)
		{
			currentGetType = GET_TYPE.LURE;
			SetGetLure();
		}

		if ( ShopInvenMgr.Instance.IsActive == true )
		{
			ShopInvenMgr.Instance.GoRecharge();
		}

		// The button stays hidden until OnFinishOpen runs or the bar animation ends.
		goButton.SetActive(false);

		gameObject.SetActive(true);
	}

	/// <summary>
	/// Spawned models are destroyed so the next OpenResult starts with empty spots; GetItemUI.Awake
	/// also calls this to start hidden.
	/// </summary>
	public void CloseResult()
	{
		bEquip = false;
		lureEffect = null;
		
		GetComponent<Collider>().enabled = false;
		ClearChild(lureSpot);
		ClearChild(rodSpot);
		ClearChild(lineSpot);
		
		goButton.SetActive(false);
		gameObject.SetActive(false);

		if ( ShopInvenMgr.Instance.IsActive == true )
		{
			ShopInvenMgr.Instance.BackFromRecharge();
		}

	}
	
	/// <summary>
	/// Reads the stat, calls Upgrade on the inventory data, then reads the stat again so the popup
	/// shows the before and after values; lure IDs skip straight to showing the button.
	/// </summary>
	public void SetUpgradePopup()
	{
		if (m_iGetID < 200)
		{
			RodData m_pCurrentrodData = Player.Instance().Inventory.GetRodDataFromID(m_iGetID);
			int curPower = (int)m_pCurrentrodData.power;
			m_pCurrentrodData.Upgrade();
			int nextPower = (int)m_pCurrentrodData.power;
			string msg = string.Format(PopupManager.Instance().GetPopupMessage(113), m_pCurrentrodData.RodName_lang, curPower, nextPower);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		}
		else if (m_iGetID < 300)
		{
			LineData m_pCurrentlineData = Player.Instance().Inventory.GetLineDataFromID(m_iGetID);
			float curtention = (float)m_pCurrentlineData.tension;
			m_pCurrentlineData.Upgrade();
			float nexttention = (float)m_pCurrentlineData.tension;
			string msg = string.Format(PopupManager.Instance().GetPopupMessage(115), m_pCurrentlineData.LineName_lang, curtention, nexttention);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0);
		}

		goButton.SetActive(true);

	}
	
	/// <summary>
	/// Sends slot number 0, 1 or 2 for rod, line or lure along with the item's longIndex, but only
	/// when both flags hold; the button is revealed either way.
	/// </summary>
	public void OnYes(bool bYes)
	{
		if (bEquip && bYes)
		{
			switch (currentGetType)
			{
			case GET_TYPE.ROD:
				RF2UI_Control.instance().facebook_json.Equip_change(0, Player.Instance().Inventory.GetRodDataFromID(m_iGetID).longIndex);
				break;
			case GET_TYPE.LINE:
				RF2UI_Control.instance().facebook_json.Equip_change(1, Player.Instance().Inventory.GetLineDataFromID(m_iGetID).longIndex);
				break;
			case GET_TYPE.LURE:
				RF2UI_Control.instance().facebook_json.Equip_change(2, Player.Instance().Inventory.GetLureDataFromID(m_iGetID).longIndex);
				break;
			default:
				break;
			}
			
		}
		goButton.SetActive(true);
	}

	public void OnClickOK()
	{
		GetItemUI.Instance.CloseGetItem();
	}

	/// <summary>
	/// After a 0.1 s delay the bar tweens for 0.15 s. iTween calls ChangeBarValue and
	/// OnEndChangeBarValue by name on this object, so renaming them breaks the animation. Without a
	/// bar, the button shows at once.
	/// </summary>
	public void OnFinishOpen()
	{
		if(bar_ani_on)
		{
			iTween.ValueTo(gameObject,iTween.Hash(
				"from", new Vector2(0f,bar_value_from),
				"to", new Vector2(0f,bar_value_to), 
				"time",0.15f,
				"delay",0.1f, 
				"onupdate","ChangeBarValue",
				"oncomplete", "OnEndChangeBarValue"));
		}
		else
		{
			goButton.SetActive(true);
		}

		goNewCong.SetActive(m_bIsNew);
	}
	
}
