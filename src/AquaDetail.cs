/*
 * Drives the detail panel for one aquarium slot. SetDetail fills labels from an AquaSlotData,
 * places a fish model under FishPoint and calls SetTimer. Update then re-runs SetTimer each frame
 * while m_bCheckTime is set, which advances the growth gauge and, when the gift period changes,
 * rebuilds the gift icons through SetGiftBtn. Click handlers forward the slot position to
 * AquariumUI, whose replies come back through SetReward, SetLock and SetQuickDone. ClosePanel
 * clears the slot data and hides the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class AquaDetail : MonoBehaviour {
	private Transform trf_Fish;

	public GameObject FishPoint;
	public UILabel labWeightTxt;
	public UILabel labGrowType;
	public UILabel labQuickDoneTxt;
	public UILabel labDone;
	public UILabel labPriceTxt;

	public GameObject QuickDoneBtn;
	public GameObject DoneBtn;
	public GameObject EnergyIcon;
	public UISprite Gauge;
	public GameObject[] GiftBox; //0:18h, 1:36h, 2:54h
	public UILabel labTimer;
	public UISprite FishGrade;
	public UILabel labFishName;
	public GameObject GiftCoin;
	public GameObject GiftBucks;
	public GameObject GiftDeActive;
	public UILabel labWeightBaseValue;
	public UILabel labWeightMaxValue;
	public UILabel labPrice;
	public UILabel labQuickDonePrice;

	public UILabel labWeightTxt_complete;
	public UILabel labWeightValue_complete;

	public GameObject goNotComplete;
	public GameObject goComplete;
	public GameObject[] LockBtn; //0:Lock, 1:UnLock

	public UILabel labGiftTimer;
 
	/// <summary>
	/// Holds the current gift period from 0 to 4. It is set to -1 to force the next SetTimer call
	/// to rebuild the gift icons, since a computed period is never -1.
	/// </summary>
	private int m_iGiftPeriod;
	/// <summary>
	/// True only while the fish is still growing, so Update stops refreshing once growth ends or
	/// the panel closes.
	/// </summary>
	private bool m_bCheckTime = false;

	AquaSlotData mAquaData;
	/// <summary>
	/// When true, SetTimer, SetLockBtn and SetGiftBtn hide the action, lock and gift controls,
	/// leaving a view-only panel.
	/// </summary>
	bool m_bIsOtherAqua = false;

	void Start(){}

	//Timer Update
	void Update () {
		if( m_bCheckTime )
		{
			SetTimer();
		}
	}

	public void SetLocalize(){
		labWeightTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetFishTank (6);
		labWeightTxt_complete.text = RF2UI_Control.instance ().m_UI_SystemFont.GetFishTank (6);
		labDone.text = RF2UI_Control.instance ().m_UI_SystemFont.GetStore_Equip (33);
		labPriceTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(8);
		labQuickDoneTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(3);
	}

	public void DestroyFish(){
		if (trf_Fish != null) {
			try{Destroy (trf_Fish.gameObject); trf_Fish = null;}catch{}
		}
	}

	public void SetDetail(AquaSlotData aquaData, bool isOtherAqua)
	{
		if (mAquaData != null){
			mAquaData = null;
		}

		m_bIsOtherAqua = isOtherAqua;
		mAquaData = aquaData;
		labQuickDonePrice.text = AquariumUI.Instance.GetQuickDonePrice(mAquaData.f_grade).ToString();

		int _FishID = aquaData.f_id;
		if(GlobalData.Instance().TempAquaFish >= 0){//스킨 변경에 의한 강제 꾸미기 정보 변경
			_FishID = GlobalData.Instance().TempAquaFish;
		}

		// The growth type picks a weight multiplier for the maximum weight: 1.5 for type 0 and 2
		// for any other value.
		int grow_type = mAquaData.f_grow_type; //0:Slow, 1:Fast
		float grade = 0;
		if (grow_type == 0) {
			EnergyIcon.SetActive(false);
			Gauge.spriteName = "gageD_bar_b";
			grade = 1.5f;
			labGrowType.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(5);
		} else {
			EnergyIcon.SetActive(true);
			Gauge.spriteName = "gageD_bar_y";
			grade = 2f;
			labGrowType.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(6);
		}

		//Gift Timer Display
		m_iGiftPeriod = -1;
		// With the period at -1, this SetTimer call always runs SetGiftBtn. It must come before
		// SetLockBtn, which reads m_iGiftPeriod == 4 to decide whether DoneBtn is shown.
		SetTimer();

		//LockBtn Display
		SetLockBtn();

		//Text Part
		FishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName( mAquaData.f_grade );
		labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName( mAquaData.f_id );
		labWeightBaseValue.text = mAquaData.f_base_we + " " + RF2UI_Control.instance ().m_SourceTextData.GetLbs ();
		// f_base_we is a string with a dot as the decimal point, so it is parsed with the
		// invariant culture.
		float calcWeight = float.Parse(mAquaData.f_base_we, CultureInfo.InvariantCulture) * grade;
		// With a base weight of "3.20" and growth type 0, the result is 3.20 * 1.5 = 4.8, which is
		// shown as "4.80" followed by the unit text.
		labWeightMaxValue.text = string.Format("{0:f2} " + RF2UI_Control.instance ().m_SourceTextData.GetLbs (), calcWeight);

		labWeightValue_complete.text = labWeightMaxValue.text;

		labPrice.text = mAquaData.f_grow_price.ToString();

		this.gameObject.SetActive(true);
		// Removes any model left from a previous slot before a new one is loaded into FishPoint.
		DestroyFish();

		RawFishData _data = GlobalData.Instance ().GetFishLoadPathFromID (_FishID);
		trf_Fish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", _data.prefabPath).transform;

		// Gravity is turned off on the first child's Rigidbody so the model keeps the album
		// position set below.
		trf_Fish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;
		trf_Fish.parent = FishPoint.transform;
		trf_Fish.localPosition = _data.fishAlbumPosition;
		trf_Fish.localEulerAngles = _data.fishAlbumRotation;
		trf_Fish.localScale = _data.fishAlbumScale;
		
		trf_Fish.gameObject.SetActive(true);

		// The coroutine waits until the end of the frame, then sets FishPoint's grandparent and
		// its children, including the new fish, to the MapFish layer.
		StartCoroutine(ChangeLayer());
	}

	IEnumerator ChangeLayer(){
		yield return new WaitForEndOfFrame();
		NGUITools.SetLayer(FishPoint.transform.parent.parent.gameObject, LayerMask.NameToLayer("MapFish"));
	}

	public void SetTimer(){
		long nowTime = GotchaUI.UtcNowMilliseconds;
		int period = 0; //0:before 18h, 1:after 18h, 2:after 36h, 3:after 54h
		// The checks run from the latest threshold down, so the first time reached wins. Period 4
		// means growth is finished.
		if (nowTime >= mAquaData.end_time) {
			period = 4;
		}
		else if (nowTime >= mAquaData.b3_time) {
			period = 3;
		}
		else if (nowTime >= mAquaData.b2_time) {
			period = 2;
		}
		else if (nowTime >= mAquaData.b1_time) {
			period = 1;
		}
		else{
			period = 0;
		}
		// Only a change of period rebuilds the gift icons, so the per-frame calls leave them
		// untouched.
		if (m_iGiftPeriod != period) {
			SetGiftBtn(period);
		}
		
		//Grow Timer Check
		long timer = mAquaData.end_time - nowTime;
		if (timer > 0) {
			// The gauge fills with the elapsed fraction. With start 0, end 10h and now 4h, timer
			// is 6h, currGauge is 0.6 and fillAmount is 0.4.
			float currGauge = (float)timer / (float)(mAquaData.end_time - mAquaData.start_time);
			Gauge.fillAmount = 1 - currGauge;
			labTimer.text = GlobalData.Instance ().getReminTimeHHMM(mAquaData.end_time + 60000); //60000ms(1분)
			// The gift timer label is visible only after the current period's reward is claimed,
			// so it counts down to the next gift threshold.
			if(labGiftTimer.gameObject.activeSelf) {
				if (m_iGiftPeriod == 0)
				{
					labGiftTimer.text = GlobalData.Instance ().getReminTimeHHMM(mAquaData.b1_time + 60000);
				}
				else if (m_iGiftPeriod == 1)
				{
					labGiftTimer.text = GlobalData.Instance ().getReminTimeHHMM(mAquaData.b2_time + 60000);
				}
				else if (m_iGiftPeriod == 2)
				{
					labGiftTimer.text = GlobalData.Instance ().getReminTimeHHMM(mAquaData.b3_time + 60000);
				}
			}

			QuickDoneBtn.SetActive(true);
			DoneBtn.SetActive(false);

			m_bCheckTime = true;
			goComplete.SetActive(false);
			goNotComplete.SetActive(true);
		}
		else {
			Gauge.fillAmount = 1;
			labTimer.text = "00:00";
			QuickDoneBtn.SetActive(false);
			// The Done button appears only for an unlocked slot (f_lock 0).
			DoneBtn.SetActive(mAquaData.f_lock == 0);
			m_bCheckTime = false;
			goComplete.SetActive(true);
			goNotComplete.SetActive(false);
		}

		// Runs after both branches so a view-only panel never shows action buttons.
		if (m_bIsOtherAqua == true) {
			QuickDoneBtn.SetActive(false);
			DoneBtn.SetActive(false);
		}
	}

	public void SetLockBtn(){
		if (m_bIsOtherAqua == true) {
			LockBtn[0].SetActive(false);
			LockBtn[1].SetActive(false);
		}
		else {
			// Values other than 0 or 1 leave both lock buttons in their current state.
			int _lockState = mAquaData.f_lock;
			if(_lockState == 0){
				LockBtn[0].SetActive(true);
				LockBtn[1].SetActive(false);
			}else if (_lockState == 1){
				LockBtn[0].SetActive(false);
				LockBtn[1].SetActive(true);
			}
			// Re-evaluates DoneBtn after a lock change once growth has finished, because locking
			// hides Done.
			if (m_iGiftPeriod == 4) {
				DoneBtn.SetActive(mAquaData.f_lock == 0);
			}
		}

	}

	//파라메터 값에 의해 Gift 상자 세팅
	//Param - 0:Before 18h, 1:Before 36h, 2:Before 54h, 3:After 54h, 4:OverTime.
	public void SetGiftBtn(int period) {
	
		m_iGiftPeriod = period;


		if (m_bIsOtherAqua == true) {
			GiftCoin.SetActive(false);
			GiftBucks.SetActive(false);
			GiftDeActive.SetActive(false);
			labGiftTimer.gameObject.SetActive(false);

			for (int i = 0; i < GiftBox.Length; i++) { 
				GiftBox[i].SetActive(false);
			}
			return;
		}

		int visible_box = 0; //0:disable 1:b1, 2:b2, 3:b3
		if (m_iGiftPeriod == 4) {
			//Over Time! Active false;
			GiftCoin.SetActive(false);
			GiftBucks.SetActive(false);
			GiftDeActive.SetActive(true);
		}
		else if (m_iGiftPeriod == 3) {
			// b_reward counts the gifts already claimed, so the gift for period p is still open
			// only while b_reward < p. Type 900 shows the coin icon and 901 the bucks icon. Any
			// other type leaves the icons as they were, but the box is still shown.
			if (mAquaData.b_reward < 3) {
				//b3 reward
				if(mAquaData.b3_type == 900){
					GiftCoin.SetActive(true);
					GiftBucks.SetActive(false);
					GiftDeActive.SetActive(false);
				}
				else if (mAquaData.b3_type == 901){
					GiftCoin.SetActive(false);
					GiftBucks.SetActive(true);
					GiftDeActive.SetActive(false);
				}
				visible_box = 3;
			}
			else {
				GiftCoin.SetActive(false);
				GiftBucks.SetActive(false);
				GiftDeActive.SetActive(true);
			}
		}
		else if (m_iGiftPeriod == 2) {
			if (mAquaData.b_reward < 2) {
				//b2 reward
				if(mAquaData.b2_type == 900){
					GiftCoin.SetActive(true);
					GiftBucks.SetActive(false);
					GiftDeActive.SetActive(false);
				}
				else if (mAquaData.b2_type == 901){
					GiftCoin.SetActive(false);
					GiftBucks.SetActive(true);
					GiftDeActive.SetActive(false);
				}
				visible_box = 2;
			}
			else {
				GiftCoin.SetActive(false);
				GiftBucks.SetActive(false);
				GiftDeActive.SetActive(true);
			}
		}
		else if (m_iGiftPeriod == 1) {
			if (mAquaData.b_reward < 1) {
				//b1 reward
				if(mAquaData.b1_type == 900){
					GiftCoin.SetActive(true);
					GiftBucks.SetActive(false);
					GiftDeActive.SetActive(false);
				}
				else if (mAquaData.b1_type == 901){
					GiftCoin.SetActive(false);
					GiftBucks.SetActive(true);
					GiftDeActive.SetActive(false);
				}
				visible_box = 1;
			}
			else {
				GiftCoin.SetActive(false);
				GiftBucks.SetActive(false);
				GiftDeActive.SetActive(true);
			}
		}
		else {
			GiftCoin.SetActive(false);
			GiftBucks.SetActive(false);
			GiftDeActive.SetActive(true);
		}
		
		//1Period = 1reward
		if (m_iGiftPeriod < 3 && visible_box == 0) {
			labGiftTimer.gameObject.SetActive(true);
		}
		else {
			labGiftTimer.gameObject.SetActive(false);
		}
		for (int i = 0; i < GiftBox.Length; i++) { 
			// visible_box 0 gives index -1, which matches no box, so every box is hidden.
			if (i == visible_box-1) {
				GiftBox[i].SetActive(true);
			}
			else {
				GiftBox[i].SetActive(false);
			}
		}
	}

	//Done Click
	public void SetDone(){
		// The activeSelf guards on these callbacks skip work while the panel is hidden, when
		// mAquaData has been cleared by ClosePanel.
		if (this.gameObject.activeSelf) {
			ClosePanel ();
		}
	}

	//QuickDone Click
	public void SetQuickDone(){
		if (this.gameObject.activeSelf) {
			// Moves end_time back to start_time, so the next SetTimer call from Update finds the
			// fish complete.
			mAquaData.end_time = mAquaData.start_time;
		}
	}

	public void SetReward( int rCount ) {
		if (this.gameObject.activeSelf) {
			mAquaData.b_reward = rCount;
			// Resets the period so SetTimer rebuilds the gift icons with the new claim count.
			m_iGiftPeriod = -1;
			SetTimer();
		}
	}

	public void SetLock( int fLock ) {
		if (this.gameObject.activeSelf) {
			mAquaData.f_lock = fLock;
			SetLockBtn();
		}
	}

	public void ClosePanel(){
		// The timer is stopped before mAquaData is cleared so Update no longer calls SetTimer on
		// null data.
		m_bCheckTime = false;
		if (mAquaData != null) {
			mAquaData = null;
		}

		DestroyFish();
		this.gameObject.SetActive(false);
		AquariumUI.Instance.BackFromDetail();
	}

	public void OnClickDetail (GameObject go)
	{
		// Handlers are chosen by the clicked object's name. Both gift buttons send the same reward
		// request.
		switch ( go.name )
		{
		case "3_DetailBackBtn": 
			ClosePanel();
			break;
		
		case "11_SellBtn":
			AquariumUI.Instance.ClickDone(mAquaData.position);
			break;

		case "11_QuickBtn":
			AquariumUI.Instance.ClickQuickDone(mAquaData.position, mAquaData.f_grade);
			break;

		case "13_Gift_Bucks_btn":
			AquariumUI.Instance.ClickReward(mAquaData.position);
			break;

		case "13_Gift_Coin_btn":
			AquariumUI.Instance.ClickReward(mAquaData.position);
			break;

		case "11_UnLockBtn":
			AquariumUI.Instance.ClickLockSlot(mAquaData.position, 1);
			break;

		case "11_LockBtn":
			AquariumUI.Instance.ClickLockSlot(mAquaData.position, 0);
			break;
		}
	}
}
