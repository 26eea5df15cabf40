/*
 * Shows a gacha draw's results one item at a time. OpenResult stores the result pack and calls
 * SetResult. SetResult reads the current item, adds equipment to the inventory and routes by id
 * range to a per-kind setup. That setup fills labels, spawns a preview model and picks the box
 * texture and animation through SetGotchaBox. EnableCollider finishes the reveal by lighting the
 * back glow, tweening the count bar and allowing taps. A tap then either skips the running box
 * animation or credits consumables and currency, and CloseResult removes the previews and moves to
 * the next item or ends the sequence.
 */
using UnityEngine;

public class GotchaResultUI : MonoBehaviour {

	public GameObject specialResult;
	
	public GameObject normalResult;
	
	public Animation boxAnimation;
	
	public SkinnedMeshRenderer boxBottomRenderer;
	
	public SkinnedMeshRenderer boxTopRenderer;
	
	public UILabel itemName;
	
	public UILabel itemCountLabel;

	public UISprite itemIcon;
	
	public Transform rodSpot;

	public Transform lineSpot;
	
	public Transform lureSpot;

	public UILabel equipName;
	
	public UISprite equipGrade;

	public UILabel getLabel;

	public TweenAlpha fxAlphaTween;
	
	public TweenScale fxScaleTween;

	public GameObject starSpot;

	public UISprite[] starSprites;
	
	public GameObject rodUpgradeFX;
	
	public GameObject lineUpgradeFX;

	public ParticleSystem[] particles;

	public UILabel celebLabel;

	public UILabel touchLabel;

	public EffectPlayer starEffect;

	public EffectPlayer resultEffect;

	public GameObject goNewCong;

	public UIProgressBar	itemCountProgressBar;

	public UILabel			labCount;

	public GameObject		goLucky;

	public GameObject[]	backLight;
	/// <summary>
	/// Index into backLight chosen by SetBoxAnimation: 0 for Light and Heavy, 1 for Heavy_S;
	/// EnableCollider activates that entry and CloseResult hides entries 0 and 1.
	/// </summary>
	private int m_iBackLightIndex;

	// gacha result display delay value by result animation
	[HideInInspector] public float lightFXDelay = 3f;
	
	/// <summary>
	/// SetBoxAnimation copies the chosen delay into both FX tweens and into resultEffect; Skip
	/// later forces all three to zero.
	/// </summary>
	[HideInInspector] public float heavyFXDelay = 2.8f;
	
	[HideInInspector] public float heavySFXDelay = 4.3f;

	/// <summary>
	/// Indexed by the grade text parsed as an int, so grade 0 shows the first icon; a grade outside
	/// 0..6 throws IndexOutOfRangeException.
	/// </summary>
	readonly string[] gradeIcon = {"grade_e", "grade_d", "grade_c", "grade_b", "grade_a", "grade_s", "grade_ss"};
	
	/// <summary>
	/// Indexed through SetBoxTexture by SetGotchaBox, from 0 for present-point draws up to 4 for
	/// the random box.
	/// </summary>
	readonly string[] boxTexture = {"GatchaBox_0", "GatchaBox_1", "GatchaBox_2", "GatchaBox_3", "GatchaBox_4"};
	
	/// <summary>
	/// GetItemIcon picks entries by position, so reordering this array changes which icon each id
	/// shows.
	/// </summary>
	readonly string[] itemSprite = {"ico_big_bucks", "ico_big_coin", "ico_big_energy", "ico_big_giftpoint","ico_big_item0", "ico_big_item1", "ico_big_item2", "ico_big_member", "ico_big_xp", "ico_pow", "ico_sethook"};
	
	/// <summary>
	/// Entry 0 is used for whole stars and entry 1 for the trailing half star.
	/// </summary>
	readonly string[] starSprite = {"shop_star_full", "shop_star_half"};

	private bool m_bIsNew;
	private bool m_bIsLucky;

	/// <summary>
	/// The enum names double as clip names, because SetBoxAnimation and Skip look up the clip by
	/// the value's ToString().
	/// </summary>
	enum BOX_ANIMATION { Light, Heavy, Heavy_S };
	/// <summary>
	/// Set by each SetResultBy method; NONE covers consumables and currency, which OnClick credits
	/// on tap instead of at setup.
	/// </summary>
	enum EQUIP_TYPE { NONE, ROD, LINE, LURE };

	/// <summary>
	/// Bar fractions in 0..1 computed by BarAniOn; bar_ani_on tells EnableCollider whether to tween
	/// the bar or just enable the collider.
	/// </summary>
	float	bar_value_from;
	float	bar_value_to;
	bool	bar_ani_on;

	EQUIP_TYPE currentGetEquip;

	BOX_ANIMATION currentBoxAnimation;

	/// <summary>
	/// Copied from results.items[currentResultIndex] by SetResult; getName and getCount can be
	/// rewritten afterwards by the per-kind setup methods.
	/// </summary>
	int		getID;
	int		getCount;
	string	getName;
	long	getrIndex;
	
	/// <summary>
	/// Disabled in SetResultByLure and re-enabled only in EnableCollider, so lure particles stay
	/// off until the reveal.
	/// </summary>
	VFX_LureParticle lureEffect;
	
	/// <summary>
	/// OnYes acts only when both bPopup and bEquip are true; SetUpgradePopup sets bPopup and
	/// CloseResult clears both.
	/// </summary>
	bool bEquip;
	bool bPopup;
	
	/// <summary>
	/// Position in results.items; OpenResult resets it to 0 and CloseResult advances it.
	/// </summary>
	int currentResultIndex;
	GotchaResultInner results;

	/// <summary>
	/// Every UITweener under this object, inactive ones included, gathered once so Skip can push
	/// them all to their end state.
	/// </summary>
	private Component[]	tweeners;

	/// <summary>
	/// When true, finishing the last item reopens the inbox panel and closes the whole gotcha UI
	/// instead of advancing the help dialog.
	/// </summary>
	bool isMail;

	/// <summary>
	/// A tap skips only while this is true and the box animation is playing; OpenResult and
	/// SetBoxAnimation set it, EnableCollider clears it.
	/// </summary>
	bool enableSkip;

	/// <summary>
	/// Caches the tweeners and fills the two fixed labels from the localized text table once.
	/// </summary>
	void Awake() {
		tweeners = gameObject.GetComponentsInChildren(typeof(UITweener), true);
		celebLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(9);
		touchLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(10);
	}

	/// <summary>
	/// Hides every star so a previous item's rating does not stay visible before the next one is
	/// drawn.
	/// </summary>
	void StarInit()
	{
		for(int i=0; i< starSprites.Length; i++)
		{
			starSprites[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Run by Invoke half a second after SetResult, so a quick tap cannot skip or close an item
	/// right after it appears.
	/// </summary>
	void SetAbleSkip()
	{
		GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Dispatches by id range: below 200 rod, 200–299 line, 300–399 lure, 400–499 consumable,
	/// 500–999 currency. An id of 1000 or more matches no branch, yet the panel is still activated.
	/// </summary>
	void SetResult() {

		m_bIsNew = false;
		m_bIsLucky = false;
		getID = results.items[currentResultIndex].gacha_get_id;
		getCount = results.items[currentResultIndex].gacha_get_value;
		// Keeps only the text before the first '(', e.g. "Name (x)" becomes "Name "; equipment
		// setups later replace it with the localized name.
		getName = results.items[currentResultIndex].gacha_get_name.Split('(')[0];
		getrIndex = results.items[currentResultIndex].gacha_get_index;
		// Taps are blocked from here until SetAbleSkip runs 0.5 s later.
		GetComponent<Collider>().enabled = false;
		Invoke ("SetAbleSkip", 0.5f);
		bar_ani_on = false;
		goNewCong.SetActive(false);
		goLucky.SetActive(false);
		
		if (getID < 200) {
			SetResultByRod();
		} else if (getID < 300) {
			SetResultByLine();
		} else if (getID < 400) {
			SetResultByLure();
		} else if (getID < 500) {			
			SetResultByItem();
		} else if (getID < 1000) {
			SetResultByCurrency();
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Converts counts to bar fractions of nextCount and caps each at 1. Example: before 1, after
	/// 2, next 3 gives from 0.333 and to 0.667. The bar is set to the start now, and EnableCollider
	/// tweens it to the end.
	/// </summary>
	void BarAniOn(float beforeCount, float afterCount, float nextCount)
	{
		bar_value_from = beforeCount / nextCount;
		bar_value_to = afterCount / nextCount;
		if(bar_value_from >= 1.0f)
			bar_value_from = 1.0f;
		if(bar_value_to >= 1.0f)
			bar_value_to = 1.0f;

		bar_ani_on = true;
		itemCountProgressBar.value = bar_value_from;
	}

	/// <summary>
	/// iTween onupdate callback; only the y component carries the bar value, and x stays 0.
	/// </summary>
	void ChangeBarValue(Vector2 barValue)
	{
		itemCountProgressBar.value = barValue.y;
	}

	/// <summary>
	/// iTween oncomplete callback, so taps are re-enabled only after the bar tween finishes.
	/// </summary>
	void OnEndChangeBarValue()
	{
		GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Records newness and the previous count before adding the rod, then builds the preview, name,
	/// grade, stars and count bar from the updated inventory data.
	/// </summary>
	void SetResultByRod() {
		currentGetEquip = EQUIP_TYPE.ROD;

		SetGotchaBox();
		Inventory inventory = Player.Instance().Inventory;
		// Checked before AddRodByID; after adding, the rod would always exist.
		m_bIsNew = !inventory.IsExistRod (getID);

		// Captured before adding so the bar can animate from the old count to the new one.
		int beforeRodCount = inventory.GetRodCurCountByID(getID);
		int Count = 0;

		inventory.AddRodByID(getID, getrIndex, getCount);

		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		RodData rod = inventory.GetRodDataFromID(getID);
		Count = rod.CurCount;

		// add rod as a child and modify for preview
		GameObject rodObject = NGUITools.AddChild(rodSpot.gameObject,  AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Rod_prefab/", rod.abPrefabPath) );
		rodObject.name = rod.abPrefabPath;
		rodObject.AddComponent<TempAniFramePause>() ;
		// The layer is set on the root and on every child so the preview renders on the same layer
		// as rodSpot.
		rodObject.layer = rodSpot.gameObject.layer;
		NGUITools.SetChildLayer(rodObject.transform, rodSpot.gameObject.layer);
		
		getName = RF2UI_Control.instance().m_UI_SystemFont.GetRodName(getID);
		equipName.text = getName;
		equipGrade.spriteName = gradeIcon[int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGrade(getID))];

		// Fills up to five stars. Each i ≤ starcount gets a full star; at the first i past it, a
		// half star appears if starcount has a nonzero tenths part, then the loop stops. Example
		// 3.5: stars 1–3 full, star 4 half, star 5 hidden. Example 3.0: three full stars.
		float starcount = float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetRodGradeStar(getID));
		StarInit();
		for(int i=1; i<6; i++ )
		{
			if(i <= starcount)
			{
				starSprites[i-1].gameObject.SetActive(true);
				starSprites[i-1].spriteName = starSprite[0];
			}
			else
			{
				if((starcount*10)%10 !=0)
				{
					starSprites[i-1].gameObject.SetActive(true);
					starSprites[i-1].spriteName = starSprite[1];
				}

				break;
			}
		}
		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetRod");

		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GaeCount"), getCount);

		// More than one copy sets the lucky badge, which EnableCollider shows.
		if(getCount > 1)	m_bIsLucky = true;

		itemCountProgressBar.gameObject.SetActive(true);
		// The target is UpgradeLevel+1, and at level 0 both count and target shift up by one.
		// Example: level 0, CurCount 1 shows "2 / 2"; level 2, CurCount 1 shows "1 / 3". At level
		// 0 with a previous count of 0, the bar goes from 0/2 to 2/2.
		int nextRodCount = rod.UpgradeLevel+1;
		if(rod.UpgradeLevel == 0) {
			Count++;
			nextRodCount++;
		}
		labCount.text = Count.ToString() + " / " + nextRodCount;

		BarAniOn(beforeRodCount, Count, nextRodCount);
	}

	/// <summary>
	/// Same flow as SetResultByRod using line data, with the same star, count and bar rules.
	/// </summary>
	void SetResultByLine() {

		currentGetEquip = EQUIP_TYPE.LINE;
		
		SetGotchaBox();
		
		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		Inventory inventory = Player.Instance().Inventory;
		m_bIsNew = !inventory.IsExistLine (getID);
		int beforeLineCount = inventory.GetLineCurCountByID(getID);
		int Count = 0;
		
		inventory.AddLineByID(getID, getrIndex, getCount);

		LineData line = inventory.GetLineDataFromID(getID);
		Count = line.CurCount;
		
		// add line as a child and modify for preview
		GameObject lineObject = (GameObject) NGUITools.AddChild(lineSpot.gameObject,  AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Fishline_prefab/", line.abPrefabPath) );
		lineObject.name = line.abPrefabPath;
		// AddChild already parents the object under lineSpot; this assignment sets the same parent
		// again.
		lineObject.transform.parent = lineSpot;
		lineObject.layer = lineSpot.gameObject.layer;
		NGUITools.SetChildLayer(lineObject.transform, lineSpot.gameObject.layer);
		
		getName = RF2UI_Control.instance().m_UI_SystemFont.GetLineName(getID);
		equipName.text = getName;
		equipGrade.spriteName = gradeIcon[int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGrade(getID))];
		
		float starcount = float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLineGradeStar(getID));
		StarInit();
		for(int i=1; i<6; i++ )
		{
			if(i <= starcount)
			{
				starSprites[i-1].gameObject.SetActive(true);
				starSprites[i-1].spriteName = starSprite[0];
			}
			else
			{
				if((starcount*10)%10 !=0)
				{
					starSprites[i-1].gameObject.SetActive(true);
					starSprites[i-1].spriteName = starSprite[1];
				}
				
				break;
			}
		}
		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetLine");

		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GaeCount"), getCount);
		if(getCount > 1)	m_bIsLucky = true;

		itemCountProgressBar.gameObject.SetActive(true);
		int nextLineCount = line.UpgradeLevel+1;
		if(line.UpgradeLevel == 0) {
			Count++;
			nextLineCount++;
		}
		labCount.text = Count.ToString() + " / " + nextLineCount;
		
		BarAniOn(beforeLineCount, Count, nextLineCount);
	}

	/// <summary>
	/// Places lureSpot from the lure's stored transform values and shows no count bar, so
	/// EnableCollider only enables the collider.
	/// </summary>
	void SetResultByLure() {

		currentGetEquip = EQUIP_TYPE.LURE;
		
		SetGotchaBox();
		
		SetEnableEquipInfo(true);
		SetEnableItemInfo(false);

		Inventory inventory = Player.Instance().Inventory;
		m_bIsNew = !inventory.IsExistLure (getID);

		inventory.AddLureByID(getID, getrIndex, getCount);

		LureData lure = inventory.GetLureDataFromID(getID);

		// Only the roll angle comes from LureData; the first two Euler angles are fixed for every
		// lure.
		lureSpot.localRotation = Quaternion.Euler(16, 237, lure.lRotation);
		lureSpot.localPosition = lure.lPosition;
		lureSpot.localScale = Vector3.one * lure.lScale;
		
		// add lure as a child and modify for preview
		GameObject lureObject = NGUITools.AddChild(lureSpot.gameObject,  AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Lure_prefab/", lure.abPrefabPath));
		lureObject.name = lure.abPrefabPath;
		lureObject.layer = lureSpot.gameObject.layer;
		NGUITools.SetChildLayer(lureObject.transform, lureSpot.gameObject.layer);

		lureEffect = lureObject.GetComponent<VFX_LureParticle>();
		// The lure's effect component and its three effect objects are switched off;
		// EnableCollider re-enables the component after the reveal.
		if(lureEffect != null) {
			lureEffect.enabled = false;
			lureEffect._isBattle = false;
			lureEffect._LureElectric_EFF.gameObject.SetActive(false);
			lureEffect._LureSmoke_EFF.gameObject.SetActive(false);
			lureEffect._LureSmokeSmall_EFF.gameObject.SetActive(false);
		}
		// Gravity off and kinematic on keep the preview at lureSpot instead of letting physics
		// move it.
		if(lureObject.GetComponent<Rigidbody>() != null) {
			lureObject.GetComponent<Rigidbody>().useGravity = false;
			lureObject.GetComponent<Rigidbody>().isKinematic = true;
		}

		getName = RF2UI_Control.instance().m_UI_SystemFont.GetLureName (getID);
		equipName.text = getName;
		equipGrade.spriteName = gradeIcon[int.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGrade (getID))];
		
		float starcount = float.Parse(RF2UI_Control.instance().m_UI_SystemFont.GetLureGradeStar(getID));
		StarInit();
		for(int i=1; i<6; i++ )
		{
			if(i <= starcount)
			{
				starSprites[i-1].gameObject.SetActive(true);
				starSprites[i-1].spriteName = starSprite[0];
			}
			else
			{
				if((starcount*10)%10 !=0)
				{
					starSprites[i-1].gameObject.SetActive(true);
					starSprites[i-1].spriteName = starSprite[1];
				}
				
				break;
			}
		}
		getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetLure");

		itemCountLabel.gameObject.SetActive(true);
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GaeCount"), getCount);

		itemCountProgressBar.gameObject.SetActive(false);
	}

	/// <summary>
	/// Maps item and currency ids to a sprite name by position in itemSprite; any other id gives an
	/// empty sprite name.
	/// </summary>
	string GetItemIcon(int iid) {
		switch(iid) {
			case 408 : return itemSprite[4]; 
			case 409 : return itemSprite[5]; 
			case 410 : return itemSprite[6]; 
			case 419 : return itemSprite[7]; //SC IC
			case 900 : return itemSprite[1]; //SC
			case 901 : return itemSprite[0]; //BC
			case 902 : return itemSprite[2]; //Stamina
			case 903 : return itemSprite[3]; //GP
			case 417 : return itemSprite[9]; //Power Pot
			case 418 : return itemSprite[10]; //Sethook
			
			default : return string.Empty;
		}
	}

	/// <summary>
	/// Display only; the consumable is credited in OnClick when the player taps.
	/// </summary>
	void SetResultByItem() {

		currentGetEquip= EQUIP_TYPE.NONE;
		
		SetGotchaBox();
		
		SetEnableEquipInfo(false);
		SetEnableItemInfo(true);

		itemCountProgressBar.gameObject.SetActive(false);
		
		itemIcon.spriteName = GetItemIcon(getID);
		itemIcon.MakePixelPerfect();

		// For 419 the localized name is a template that receives the drawn count, and the
		// displayed count becomes 1; OnClick credits nothing for this id.
		if(getID == 419) {
			getName = string.Format(RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(getID), getCount);
			getCount = 1;
		} else {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetConsumName(getID);
		}
		itemName.text = getName;
		itemCountLabel.text = string.Format(RF2UI_Control.instance().m_SourceTextData.GetGotchaTime("GaeCount"), getCount);
		
		// Ids other than those listed leave getLabel with whatever text it had before.
		switch(getID) {
			case 408 : 
			case 409 : 
			case 410 : getLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare (3); break;
			case 417 :
			case 418 :
			case 419 : getLabel.text = RF2UI_Control.instance().m_UI_SystemFont.GetReady_Prepare (4); break;
		}
	}

	/// <summary>
	/// Currency display only; OnClick adds the amount on tap. The count label shows the raw number
	/// without the count template.
	/// </summary>
	void SetResultByCurrency() {

		currentGetEquip = EQUIP_TYPE.NONE;
		
		SetGotchaBox();
		
		SetEnableEquipInfo(false);
		SetEnableItemInfo(true);

		itemCountProgressBar.gameObject.SetActive(false);

		itemIcon.spriteName = GetItemIcon(getID);
		itemIcon.MakePixelPerfect();

		// Ids in 500–899 or 904–999 match no branch, so getName keeps the server-provided text
		// from SetResult.
		if (getID == 900 ) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo (14);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetCoin");
		}
		
		else if (getID == 901 ) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo (13);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetBucks");
		}
		
		else if (getID == 902) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo (15);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetEnergy");
		}
		
		else if (getID == 903) {
			getName = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo (20);
			getLabel.text = RF2UI_Control.instance().m_SourceTextData.GetGotchaTime ("GotchaGetPP");
		}

		itemName.text = getName;
		itemCountLabel.text = "" + getCount;
	}

	/// <summary>
	/// Entry point from GotchaUI; always starts at the first item of the pack.
	/// </summary>
	public void OpenResult(GotchaResultInner results, bool isMail) {
		
		currentResultIndex = 0;

		this.results = results;
		this.isMail = isMail;
		enableSkip = true;

		SetResult();
	}

	/// <summary>
	/// Removes previews and hides every panel. If more items remain, it shows the next one and
	/// returns early, so mail and help handling runs only after the last item. GotchaUI.Awake also
	/// calls it with no results, just to start hidden.
	/// </summary>
	public void CloseResult() {
		bEquip = false;
		bPopup = false;
		
		lureEffect = null;

		// Previews are destroyed so the next item does not stack a second model on the same spot.
		ClearChild(lureSpot);
		ClearChild(rodSpot);
		ClearChild(lineSpot);

		specialResult.SetActive(false);
		normalResult.SetActive(false);
		gameObject.SetActive(false);
		backLight[0].SetActive(false);
		backLight[1].SetActive(false);

		if (results != null) {
			currentResultIndex++;

			if (results.items.Count > currentResultIndex) {
				SetResult();
				return;
			} else {
				results = null;
			}
		}

		// A mail draw returns to the inbox and closes the gotcha UI; otherwise the help dialog is
		// advanced only if its talk check passes.
		if(isMail)
		{
			isMail = false;
			RF2UI_Control.instance().firend_Manager.ShowInBox_Panel(true);
			GotchaUI.Instance.CloseGotchaUI();
		}
		else if(HelpMgr.Instance().CheckPlayingTalk(20))
		{
			HelpMgr.Instance().NextTalk();
		}
	}

	void SetEnableEquipInfo(bool value) {
		starSpot.SetActive(value);
		equipName.gameObject.SetActive(value);
		equipGrade.gameObject.SetActive(value);
	}

	void SetEnableItemInfo(bool value) {
		itemName.gameObject.SetActive(value);
		itemCountLabel.gameObject.SetActive(value);
		// The icon's parent is toggled so the icon's frame hides and shows with it.
		itemIcon.transform.parent.gameObject.SetActive(value);
	}

	/// <summary>
	/// Both box halves share one material texture loaded from the asset bundle.
	/// </summary>
	void SetBoxTexture(int index) {
		Texture2D texture = AssetBundleMgr.LoadAsset<Texture2D>("Assets/AB_Prefab/UI/", boxTexture[index]);

		boxBottomRenderer.material.mainTexture = texture;
		boxTopRenderer.material.mainTexture = texture;
	}

	/// <summary>
	/// Always removes child 0; the loop ends only because each NGUITools.Destroy call takes that
	/// child out of trans at once, which lowers childCount.
	/// </summary>
	public static void ClearChild(Transform trans) {
		while (trans.childCount > 0) {
			NGUITools.Destroy(trans.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// The FX tween delays and the active result panel depend on the animation kind; resultEffect
	/// copies the alpha tween's delay so all three start together.
	/// </summary>
	void SetBoxAnimation(BOX_ANIMATION anim) {
		currentBoxAnimation = anim;
		enableSkip = true;
		boxAnimation.Play(anim.ToString());

		switch (anim) {
			case BOX_ANIMATION.Light:
				fxAlphaTween.delay = lightFXDelay;
				fxScaleTween.delay = lightFXDelay;
				specialResult.SetActive(false);
				normalResult.SetActive(true);
				m_iBackLightIndex = 0;
				break;
			case BOX_ANIMATION.Heavy:
				fxAlphaTween.delay = heavyFXDelay;
				fxScaleTween.delay = heavyFXDelay;
				specialResult.SetActive(false);
				normalResult.SetActive(true);
				m_iBackLightIndex = 0;
				break;
			case BOX_ANIMATION.Heavy_S:
				fxAlphaTween.delay = heavySFXDelay;
				fxScaleTween.delay = heavySFXDelay;
				specialResult.SetActive(true);
				normalResult.SetActive(false);
				m_iBackLightIndex = 1;
				break;
		}
		resultEffect.delay = fxAlphaTween.delay;
	}

	/// <summary>
	/// Every draw type except PRESENTPOINT uses Heavy_S with its own box texture. A type matching
	/// no case leaves the texture, animation and delays as they were.
	/// </summary>
	void SetGotchaBox() {

		switch (GotchaUI.Instance.currentGotchaType) {
			case GotchaUI.GOTCHA_TYPE.GOTCHAPOINT:
				SetBoxTexture(3);
				SetBoxAnimation(BOX_ANIMATION.Heavy_S);
				break;
			case GotchaUI.GOTCHA_TYPE.RANDOMBOX:
				SetBoxTexture(4);
				SetBoxAnimation(BOX_ANIMATION.Heavy_S);
				break;
			case GotchaUI.GOTCHA_TYPE.SPECIAL:
			case GotchaUI.GOTCHA_TYPE.SPECIAL5:
			case GotchaUI.GOTCHA_TYPE.BONUS:
				SetBoxTexture(2);
				SetBoxAnimation(BOX_ANIMATION.Heavy_S);
				break;
			case GotchaUI.GOTCHA_TYPE.NORMAL:
			case GotchaUI.GOTCHA_TYPE.NORMAL10:
				SetBoxTexture(1);
				SetBoxAnimation(BOX_ANIMATION.Heavy_S);
				break;
			case GotchaUI.GOTCHA_TYPE.PRESENTPOINT:
				SetBoxTexture(0);
				SetBoxAnimation(BOX_ANIMATION.Light);
				break;
		}
	}

	/// <summary>
	/// Upgrades the current rod or line and shows the before and after values; rod power is cut to
	/// an int, while line tension keeps its fraction. bPopup is set for every type, even when no
	/// popup was shown.
	/// </summary>
	public void SetUpgradePopup()
	{
		switch(currentGetEquip) {
			case EQUIP_TYPE.ROD:
			{
				RodData rod = Player.Instance().Inventory.GetRodDataFromID(getID);
				int preStar = (int)rod.power;
				rod.Upgrade();
				int nextStar = (int)rod.power;
				string message = string.Format(PopupManager.Instance().GetPopupMessage(113), getName, preStar, nextStar);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, message);
				break;
			}
			case EQUIP_TYPE.LINE:
			{
				LineData line = Player.Instance().Inventory.GetLineDataFromID(getID);
				float preStar = (float)line.tension;
				line.Upgrade();
				float nextStar = (float)line.tension;
				string message = string.Format(PopupManager.Instance().GetPopupMessage(115), getName, preStar, nextStar);
				RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, message);
				break;
			}
		}
		bPopup = true;
	}

	/// <summary>
	/// Moves the clip to its last frame (normalizedTime 1, play, sample, stop) so the final pose is
	/// applied. It then stops particles and sound and pushes every tweener to its end. Finally it
	/// restarts the FX tweens with zero delay so the result effect appears at once.
	/// </summary>
	void Skip() {
		boxAnimation[currentBoxAnimation.ToString()].normalizedTime = 1.0f;
		boxAnimation.Play(currentBoxAnimation.ToString());
		boxAnimation.Sample();
		boxAnimation.Stop();
		
		for(int i = 0; i < particles.Length; i++)
		{
			particles[i].Stop();
		}

		SoundManager.Instance().StopSnd();
		starEffect.Cancel = true;

		for(int i = 0; i < tweeners.Length; i++) 
			(tweeners[i] as UITweener).tweenFactor = 1.0f;

		fxAlphaTween.delay = 0.0f;
		fxScaleTween.delay = 0.0f;
		resultEffect.delay = fxAlphaTween.delay;

		fxAlphaTween.ResetToBeginning();
		fxAlphaTween.Play();
		
		fxScaleTween.ResetToBeginning();
		fxScaleTween.Play();
		
		resultEffect.PlayNow();
	}

	/// <summary>
	/// The collider is disabled first so repeated taps cannot credit twice; only SetAbleSkip,
	/// OnEndChangeBarValue or EnableCollider turn it back on.
	/// </summary>
	void OnClick() {
		GetComponent<Collider>().enabled = false;

		if (boxAnimation.isPlaying && enableSkip) {
			Skip();
			return;
		} else {

			switch (currentGetEquip) {
				case EQUIP_TYPE.ROD:
					// no action...
					break;
				case EQUIP_TYPE.LINE:
					// no action...
					break;
				case EQUIP_TYPE.LURE:
					// no action...
					break;
				// Currency and consumables are credited on this tap, not when shown. Id 903 goes
				// through the friendship-point setter and refreshes the window's label, 419
				// credits nothing here, and other ids go to the inventory.
				case EQUIP_TYPE.NONE:
					if (getID == 900) {
						Player.Instance().Coins += getCount;
					} else if (getID == 901) {
						Player.Instance().Bucks += getCount;
					} else if (getID == 902) {
						Player.Instance().Energy += getCount;
					} else if (getID == 903) {
						int point = (int)Player.Instance().FriendPoint + getCount;
						RF2UI_Control.instance().firend_Manager.SetFriendship_Point(point);
						GotchaUI.Instance.SetPresentPoint();						
					} else if(getID == 417) {
						Player.Instance().QuickItemCount417 += getCount;
					} else if(getID == 418) {
						Player.Instance().QuickItemCount418 += getCount;
					} else if(getID == 419) {
						// no action..
					} else {
						Player.Instance().Inventory.AddItemByID(getID, getCount);
					}

					break;
			}
		}
		CloseResult ();
	}

	/// <summary>
	/// Finishes the reveal. It lights the chosen back glow and clears enableSkip so the next tap
	/// closes instead of skipping. It also clears GotchaUI.waitPacket, turns the lure effect back
	/// on and shows the new and lucky badges.
	/// </summary>
	public void EnableCollider() {
		backLight[m_iBackLightIndex].SetActive(true);
		enableSkip = false;
		GotchaUI.Instance.waitPacket = false;
		switch (currentGetEquip) {
			case EQUIP_TYPE.LURE:
					if (lureEffect != null) {
						lureEffect.enabled = true;
					}
				break;
		}
		
		if(bar_ani_on)
		{
			// Tweens the bar for 0.15 s after a 0.1 s delay; the y component carries the value,
			// and the collider comes back in OnEndChangeBarValue.
			iTween.ValueTo(this.gameObject, iTween.Hash(
				"from",		new Vector2(0f, bar_value_from),
					"to",		new Vector2(0f, bar_value_to),
					"time",		0.15f,
					"delay",	0.1f,
				"onupdate",	"ChangeBarValue",
				"oncomplete","OnEndChangeBarValue"));
		}
		else
			GetComponent<Collider>().enabled = true;

		goNewCong.SetActive(m_bIsNew);
		goLucky.SetActive(m_bIsLucky);
	}

	/// <summary>
	/// Equips only when bPopup, bEquip and bYes are all true, sending type code 0 for rod, 1 for
	/// line or 2 for lure with the item's index. CloseResult runs in every case.
	/// </summary>
	public void OnYes(bool bYes)
	{		
		if(bPopup && bEquip && bYes)
		{
			switch(currentGetEquip)
			{
				case EQUIP_TYPE.ROD:
					{
						RodData rod = Player.Instance().Inventory.GetRodDataFromID(getID);
						RF2UI_Control.instance().facebook_json.Equip_change(0, (long)rod.longIndex); 
					}
					break;
				case EQUIP_TYPE.LINE:
					{
						LineData line = Player.Instance().Inventory.GetLineDataFromID(getID);
						RF2UI_Control.instance().facebook_json.Equip_change(1, (long)line.longIndex);
					}
					break;
				case EQUIP_TYPE.LURE:
					{
						LureData lure = Player.Instance().Inventory.GetLureDataFromID(getID);
						RF2UI_Control.instance().facebook_json.Equip_change(2, lure.longIndex);
					}
					break;
			}
		}
		
		CloseResult();
	}
}
