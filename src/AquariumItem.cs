/*
 * Drives one aquarium slot's view, which shows one of three root objects: unopened with an opening
 * price, empty, or holding a growing fish. SetItemInfo binds an AquaSlotData, loads the fish model
 * and calls SetTimer. SetTimer picks the bonus-gift stage from the current UTC milliseconds, fills
 * the growth gauge, and keeps Update polling until the slot's end time passes. Clicks are routed
 * by button name to AquariumUI, and the public Set methods update the bound data and refresh the
 * view. The serializable classes at the end hold the slot data and the request and result bodies
 * tied to the slot.
 */
using UnityEngine;
using System.Collections;

public class AquariumItem : MonoBehaviour {
	public GameObject goFront;
	public GameObject goEmpty;
	public GameObject goNotOpen;
	public GameObject FishPoint;

	
	/// <summary>
	/// When true, Update calls SetTimer every frame. SetTimer keeps it true only while end_time is
	/// still ahead, and SetItemNoOpen and SetItemEmpty clear it.
	/// </summary>
	bool m_bCheckTime;
	/// <summary>
	/// Gift stage last drawn by SetGiftBtn, from 0 to 4; -1 forces the next SetTimer call to redraw
	/// the gift buttons.
	/// </summary>
	int m_iGiftPeriod;

	
	int m_iPosition;
	int m_iFishID;
	int m_iGrow_type;
	AquaSlotData mAquaSlotData;

	public GameObject infish_QuickDoneBtn;
	public GameObject infish_DoneBtn;
	public GameObject infish_DetailBtn;
	public GameObject infish_EnergyIcon;
	public UISprite infish_Gauge;
	public GameObject[] infish_GiftBox;
	public UILabel infish_labTimer;
	public UISprite infish_FishGrade;
	public UILabel infish_labFishName;
	public GameObject infish_GiftCoin;
	public GameObject infish_GiftBucks;
	public GameObject inFish_GiftDeActive;

	public UILabel infish_labDone;
	public UILabel infish_labQuickDoneTxt;
	public UILabel infish_labQuickDoneVaule;

	public UILabel infish_labPrice;

	public GameObject inFish_goGauge;
	public GameObject infish_goComplete;

	public GameObject infish_priceCoinIcon;


	/// <summary>
	/// Index 0 is shown when f_lock is 0 and index 1 when f_lock is 1.
	/// </summary>
	public GameObject[] inFish_LockBtn;
	
	/* 빈 슬롯 13 */
	public UILabel empty_labEmpty;
	/* 미오픈 슬롯 14 */
	public UILabel noopen_labAdd;

	public UILabel noopne_labPrice;
	
	/// <summary>
	/// Never reset once set, so SetItemNoOpen and SetItemEmpty start the layer change at most once.
	/// SetItemInfo starts it on every call made while the object is active.
	/// </summary>
	bool bIsChangeLayer = false;
	
	
	/// <summary>
	/// Done button last clicked, kept so SetDoneFail can turn its collider back on.
	/// </summary>
	GameObject sellBtn;

	/// <summary>
	/// Fills the fixed captions once from the localized text tables.
	/// </summary>
	void Awake () {
		infish_labDone.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(33);		
		empty_labEmpty.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(2);
		noopen_labAdd.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(4);
		infish_labQuickDoneTxt.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(3);

	}
	void Update(){
		if(m_bCheckTime)
			SetTimer();



	}

	
	/// <summary>
	/// Shows the unopened view, with the price AquariumUI reports for opening this position.
	/// </summary>
	public void SetItemNoOpen(int position){
		m_bCheckTime = false;
		GotchaResultUI.ClearChild(FishPoint.transform);

		m_iPosition = position;
		goFront.SetActive(false);
		goEmpty.SetActive(false);
		goNotOpen.SetActive(true);

		noopne_labPrice.text = AquariumUI.Instance.GetOpenPrice(m_iPosition)+"";
		
		if(gameObject.activeSelf && !bIsChangeLayer)
		{
			bIsChangeLayer = true;
			
			StartCoroutine(ChangeLayer());
		}
		
	}
	
	public void SetItemEmpty(int position){
		m_bCheckTime = false;
		GotchaResultUI.ClearChild(FishPoint.transform);
		mAquaSlotData = null;
		m_iPosition = position;
		goFront.SetActive(false);
		goEmpty.SetActive(true);
		goNotOpen.SetActive(false);
		
		
		if(gameObject.activeSelf && !bIsChangeLayer)
		{
			bIsChangeLayer = true;
			
			StartCoroutine(ChangeLayer());
		}
	}
	
	/// <summary>
	/// Set from SetItemInfo; when true, the timer, lock and gift code hides every action button.
	/// </summary>
	bool m_bIsOtherAqua = false;
	/// <summary>
	/// FishPoint's original local position and scale are captured on the first SetItemInfo call and
	/// restored on later calls.
	/// </summary>
	bool m_bFishPointSaved = false;
	Vector3 m_vFishPointPos;
	Vector3 m_vFishPointScale;

	public void SetItemInfo(AquaSlotData aquaData,bool bIsOtherUser){
		GotchaResultUI.ClearChild(FishPoint.transform);
		
		m_bIsOtherAqua = bIsOtherUser;
		mAquaSlotData = aquaData;

		infish_labQuickDoneVaule.text = AquariumUI.Instance.GetQuickDonePrice(mAquaSlotData.f_grade)+"";

		m_iPosition = mAquaSlotData.position;
		goFront.SetActive(true);
		goEmpty.SetActive(false);
		goNotOpen.SetActive(false);
		m_iFishID = mAquaSlotData.f_id;
		
		// A non-negative TempAquaFish replaces the model's fish ID, while the name label below
		// still uses f_id.
		if(GlobalData.Instance().TempAquaFish>=0)
		{
			m_iFishID = GlobalData.Instance().TempAquaFish;
		}
		
		m_iGrow_type = mAquaSlotData.f_grow_type;
		
		// Grow type 0 hides the energy icon and uses the "b" gauge sprite; any other value shows
		// the icon and the "y" sprite.
		if(m_iGrow_type ==0)
		{
			infish_EnergyIcon.SetActive(false);
			infish_Gauge.spriteName = "gageD_bar_b";
		}
		else
		{
			infish_EnergyIcon.SetActive(true);
			infish_Gauge.spriteName = "gageD_bar_y";
		}
		
		//UI제어
		m_iGiftPeriod = -1;
		// m_iGiftPeriod was reset to -1 just above, so this call always reaches SetGiftBtn.
		// SetLockBtn runs afterwards because it reads the stage that SetTimer just stored.
		SetTimer();
		SetLockBtn();
		
		infish_FishGrade.spriteName = GlobalData.Instance().getGradeSmallIconName(mAquaSlotData.f_grade);
		infish_labFishName.text = RF2UI_Control.instance().m_UI_SystemFont.getFishName(mAquaSlotData.f_id);
		
		infish_labPrice.text = mAquaSlotData.f_grow_price+"";
		
		// Restoring the saved transform first keeps the fish-39 override below from carrying over
		// to the next fish shown in this slot.
		if(!m_bFishPointSaved)
		{
			m_vFishPointPos = FishPoint.transform.localPosition;
			m_vFishPointScale = FishPoint.transform.localScale;
			m_bFishPointSaved = true;
		}
		else
		{
			FishPoint.transform.localPosition = m_vFishPointPos;
			FishPoint.transform.localScale = m_vFishPointScale;
		}
		
		//클리오네 위치 조정
		if(m_iFishID==39)
		{
			// Fish ID 39 gets a fixed local position and a scale of 160.
			Vector3 temp = FishPoint.transform.localPosition;
			temp.x = -82.0f;
			temp.y = 55.0f;
			
			FishPoint.transform.localPosition = temp;
			
			FishPoint.transform.localScale = new Vector3(160.0f, 160.0f,160.0f);
		}
		
		RawFishData fishData = null;
		fishData = GlobalData.Instance().GetFishLoadPathFromID(m_iFishID);
		loadFish(fishData);
		
		
		// The layer change comes after loadFish, so the new fish model is moved to the MapFish
		// layer too.
		if(gameObject.activeSelf)
		{
			bIsChangeLayer = true;
			
			StartCoroutine(ChangeLayer());
		}
	}

	public void SetTimer(){
		
		
		// Slot times are compared in UTC milliseconds.
		long END_TIME = GotchaUI.UtcNowMilliseconds;
		
		
		int gift_period = 0;
		// Thresholds are tested from latest to earliest, so the stage is the highest one already
		// passed. For example, a time between b2_time and b3_time gives stage 2.
		if(END_TIME >= mAquaSlotData.end_time){
			gift_period = 4;//완료
		}else if(END_TIME >= mAquaSlotData.b3_time){
			gift_period = 3;//B3
		}else if(END_TIME >= mAquaSlotData.b2_time){
			gift_period = 2;//B2
		}else if(END_TIME >= mAquaSlotData.b1_time){
			gift_period = 1;//B1
		}else{
			gift_period = 0;//기본
		}
		
		// Gift buttons are redrawn only when the stage changes, not on every frame.
		if(m_iGiftPeriod != gift_period){
			SetGiftBtn(gift_period);
		}
		
		
		long timerTime = mAquaSlotData.end_time - END_TIME;
		
		
		if(timerTime>0)
		{
			inFish_goGauge.SetActive (true);
			infish_goComplete.SetActive(false);
			
			// Elapsed fraction of the grow time. For example, with start 0, end 100000 and now
			// 25000, timerTime is 75000, so startVaule is 0.75 and the fill is 0.25.
			float startVaule = (float)timerTime/ ((float)(mAquaSlotData.end_time - mAquaSlotData.start_time));
			infish_Gauge.fillAmount  = 1f - startVaule;
			// Passes end_time plus one minute (60000 ms) to the remaining-time formatter.
			infish_labTimer.text = GlobalData.Instance().getReminTimeHHMM(mAquaSlotData.end_time + 60000L) ;
			
			
			
			infish_QuickDoneBtn.SetActive(true);
			infish_DoneBtn.SetActive(false);
			
			
			m_bCheckTime = true;
		}
		else
		{
			
			inFish_goGauge.SetActive (false);
			infish_goComplete.SetActive(true);
			
			
			infish_Gauge.fillAmount = 1f;
			infish_labTimer.text = "00:00";
			
			
			infish_QuickDoneBtn.SetActive(false);
			// Once growth is finished, a locked fish (f_lock not 0) gets no Done button.
			infish_DoneBtn.SetActive(mAquaSlotData.f_lock == 0);
			
			
			m_bCheckTime = false;
		}
		
		
		// Applied last, so it overrides the button states set above when viewing another user's
		// aquarium.
		if(m_bIsOtherAqua)
		{
			infish_QuickDoneBtn.SetActive(false);
			infish_DoneBtn.SetActive(false);
		}
		
		
		
	}
	
	/// <summary>
	/// Lock buttons for other users' aquariums are hidden. An f_lock value other than 0 or 1 leaves
	/// both buttons as they were. At stage 4, Done is shown again only when the fish is unlocked.
	/// </summary>
	public void SetLockBtn(){
		
		
		
		int fLock = mAquaSlotData.f_lock;
		
		
		if(m_bIsOtherAqua)
		{
			inFish_LockBtn[0].SetActive(false);
			inFish_LockBtn[1].SetActive(false);
			
			infish_DoneBtn.SetActive(false);
			return;
		}
		
		
		if(fLock == 0)
		{
			
			inFish_LockBtn[0].SetActive(true);
			inFish_LockBtn[1].SetActive(false);
			
		}
		else if(fLock == 1)
		{
			
			inFish_LockBtn[0].SetActive(false);
			inFish_LockBtn[1].SetActive(true);
			
			
		}
		
		
		if(m_iGiftPeriod == 4)//완료
		{
			
			infish_DoneBtn.SetActive(mAquaSlotData.f_lock == 0);
			
			
		}
		
		
		
	}
	
	/// <summary>
	/// For stages 1 to 3, the coin or bucks button follows that stage's type (900 coin, 901 bucks)
	/// while b_reward is below the stage number; otherwise the inactive gift object is shown. Stage
	/// 4, stage 0 and other users' views show no gift.
	/// </summary>
	public void SetGiftBtn(int period){
		m_iGiftPeriod = period;
		
		if(m_bIsOtherAqua)
		{
			
			infish_GiftCoin.SetActive(false);
			infish_GiftBucks.SetActive(false);
			inFish_GiftDeActive.SetActive(false);
			
			
			for (int i = 0; i < infish_GiftBox.Length; i++) {
				infish_GiftBox[i].SetActive(false);
			} 
			return;
		}
		
		int id = 0;
		if(m_iGiftPeriod == 4)
			{
			
			infish_GiftCoin.SetActive(false);
			infish_GiftBucks.SetActive(false);
			
			inFish_GiftDeActive.SetActive(true);
			
		}
		else if(m_iGiftPeriod == 3)
		{
			// b_reward counts the gifts already claimed. For example, with b_reward 2 at stage 3,
			// gift 3 is still open; with b_reward 3 it is not.
			if(mAquaSlotData.b_reward<3)
			{
				if(mAquaSlotData.b3_type == 900)
				{
					
					infish_GiftCoin.SetActive(true);
					infish_GiftBucks.SetActive(false);
					
					inFish_GiftDeActive.SetActive(false);
				}
				else if(mAquaSlotData.b3_type == 901)
				{
					
					infish_GiftCoin.SetActive(false);
					infish_GiftBucks.SetActive(true);
					
					inFish_GiftDeActive.SetActive(false);
				}
				
				id = 3;
			}
			else
			{
				
				infish_GiftCoin.SetActive(false);
				infish_GiftBucks.SetActive(false);
				
				inFish_GiftDeActive.SetActive(true);
			}
			
		}
		else if(m_iGiftPeriod == 2)
		{
			if(mAquaSlotData.b_reward<2)
			{
				if(mAquaSlotData.b2_type == 900)
				{
					
					infish_GiftCoin.SetActive(true);
					infish_GiftBucks.SetActive(false);
					
					inFish_GiftDeActive.SetActive(false);
				}
				else if(mAquaSlotData.b2_type == 901)
				{
					
					infish_GiftCoin.SetActive(false);
					infish_GiftBucks.SetActive(true);
					
					inFish_GiftDeActive.SetActive(false);
				}
				
				id = 2;
			}
			else
			{
				
				infish_GiftCoin.SetActive(false);
				infish_GiftBucks.SetActive(false);
				
				inFish_GiftDeActive.SetActive(true);
			}
		}
		else if(m_iGiftPeriod == 1)
		{
			if(mAquaSlotData.b_reward<1)
			{
				if(mAquaSlotData.b1_type == 900)
				{
					
					infish_GiftCoin.SetActive(true);
					infish_GiftBucks.SetActive(false);
					
					inFish_GiftDeActive.SetActive(false);
				}
				else if(mAquaSlotData.b1_type == 901)
				{
					
					infish_GiftCoin.SetActive(false);
					infish_GiftBucks.SetActive(true);
					
					inFish_GiftDeActive.SetActive(false);
				}
				
				id = 1;
			}
			else
			{
				
				infish_GiftCoin.SetActive(false);
				infish_GiftBucks.SetActive(false);
				
				inFish_GiftDeActive.SetActive(true);
			}
		}
		else
		{
			
			infish_GiftCoin.SetActive(false);
			infish_GiftBucks.SetActive(false);
			
			inFish_GiftDeActive.SetActive(true);
		}
		
		// Only GiftBox[id-1] is activated. When id stays 0, no index matches, so every box is
		// hidden.
		for (int i = 0; i < infish_GiftBox.Length; i++) {
			if(i == id-1){
				infish_GiftBox[i].SetActive(true);
			} else {
				infish_GiftBox[i].SetActive(false);
			}
		} 
	}
	/// <summary>
	/// The prefab's first child must have a Rigidbody and the root must have a FishMaterial. The
	/// fish is placed using the album position, rotation and scale data.
	/// </summary>
	public void loadFish(RawFishData fishData)
	{
		
		Transform fish = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/Fish_prefab/", fishData.prefabPath).transform;
		fish.GetChild(0).gameObject.GetComponent<Rigidbody>().useGravity = false;		// 물고기는 설정상 중력이 false이어야 한다
		fish.parent = FishPoint.transform;
		fish.localPosition = fishData.fishAlbumPosition;
		fish.localEulerAngles = fishData.fishAlbumRotation;
		Vector3 scale = fishData.fishAlbumScale;
		// The album scale is shrunk to 60% to fit the slot. For example, a scale of (10,10,10)
		// becomes (6,6,6).
		scale = scale * 0.6f;
		fish.localScale = scale;
		fish.gameObject.GetComponent<FishMaterial>().SetMatrialType(FishMaterial.FISH_COLOR_TYPE.DEFAULT);
		fish.gameObject.SetActive(true);
		
	}
	
	/// <summary>
	/// A positive coin amount plays the coin effect from the price icon and clears the slot after
	/// one second. Zero or less clears it at once.
	/// </summary>
	public void SetDone(int tempCoin){
		
		if(tempCoin > 0)
		{
			GameObject temp;
			temp = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/", "VFX_GetCoinEff");
			
			// The effect is parented beside the shared reward-coin effect, so it draws in the same
			// UI space.
			temp.transform.parent = RF2UI_Control.instance().VFX_GetReward_Coin.transform.parent;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			
			temp.GetComponent<VFX_GetCoin>().ShowEffect(infish_priceCoinIcon.transform.position,tempCoin);
			StartCoroutine(WaitEmapty());
		}
		else
		{
			SetItemEmpty(m_iPosition);
		}
	}
	
	IEnumerator WaitEmapty()
	{
		yield return new WaitForSeconds(1.0f);
		
		SetItemEmpty(m_iPosition);
	}
	
	/// <summary>
	/// Moving end_time back to start_time makes the next SetTimer call, from Update while
	/// m_bCheckTime is true, see the slot as finished.
	/// </summary>
	public void SetQuickDone(){
		mAquaSlotData.end_time = mAquaSlotData.start_time;
	}
	/// <summary>
	/// Resets the stage so SetTimer redraws the gift buttons with the new claimed count.
	/// </summary>
	public void SetReward(int rCount){
		mAquaSlotData.b_reward = rCount;
		
		m_iGiftPeriod = -1;
		SetTimer();
		
	}
	
	/// <summary>
	/// Stores the new lock value and redraws the lock and Done buttons.
	/// </summary>
	public void SetLock(int fLock)
	{
		mAquaSlotData.f_lock = fLock;
		SetLockBtn();
	}
	
	public void OpenSlot(){
		SetItemEmpty(m_iPosition);
	}
	
	/// <summary>
	/// Waits until the end of the frame, then sets the MapFish layer on this object and its
	/// children.
	/// </summary>
	IEnumerator ChangeLayer()
	{
		yield return new WaitForEndOfFrame();
		
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("MapFish"));
	}
	
	/// <summary>
	/// Dispatches on the clicked object's name; names not listed here are ignored.
	/// </summary>
	public void OnClickBtn(GameObject go){
		
		
		switch (go.name) {
		case "11_AddSlotBtn":
			AquariumUI.Instance.ClickOpenSlot(m_iPosition, false);
			break;
		case "11_DetailBtn":
			AquariumUI.Instance.ClickDetail(m_iPosition);
			break;
		case "11_DoneBtn":
			sellBtn = go;
			// The Done collider stays off to block repeated clicks until SetDoneFail turns it back
			// on.
			go.GetComponent<Collider>().enabled = false;
			AquariumUI.Instance.ClickDone(m_iPosition);
			break;
		case "11_QuickBtn":
			
			AquariumUI.Instance.ClickQuickDone(m_iPosition, mAquaSlotData.f_grade);
			
			break;
		case "13_Gift_Bucks_btn":
			AquariumUI.Instance.ClickReward(m_iPosition);
			break;
		case "13_Gift_Coin_btn":
			AquariumUI.Instance.ClickReward(m_iPosition);
			break;
			
		// The unlock button sends f_lock 1 and the lock button sends 0, matching which lock button
		// SetLockBtn shows for each value.
		case "11_UnLockBtn":
			AquariumUI.Instance.ClickLockSlot(m_iPosition,1);
			break;
			
		case "11_LockBtn":
			AquariumUI.Instance.ClickLockSlot(m_iPosition,0);
			break;
			
			
		}
	}
	
	
	/// <summary>
	/// Expects a prior Done click, which is what sets sellBtn.
	/// </summary>
	public void SetDoneFail(){
		
		sellBtn.GetComponent<Collider>().enabled = true;
		
	}
}

[System.Serializable]
public class Aqua_Slot_Price {
	
	public int position;
	public int bucks;
	
}

[System.Serializable]
public class Aqua_EnergyData
{
	public int f_grade;
	public int g1_time;
	public int g2_time;
	public int g2_energy;
	
	public int end_bucks;
	
}

/// <summary>
/// The times are UTC milliseconds, compared against GotchaUI.UtcNowMilliseconds. b_reward counts
/// the gifts already claimed, and f_lock 0 means unlocked.
/// </summary>
[System.Serializable]
public class AquaSlotData
{
	public int position;
	public int f_id;
	public int f_grade;
	public string f_base_we;
	public int f_grow_type;
	public int f_base_price;
	public int f_grow_price;
	public long start_time;
	public long end_time;
	
	public int b1_type;
	public int b1_value;
	public long b1_time;
	
	public int b2_type;
	public int b2_value;
	public long b2_time;
	
	public int b3_type;
	public int b3_value;
	public long b3_time;
	
	public int b_reward;
	
	public int f_lock;
}

[System.Serializable]
public class AquaInfoData : Result_JsonBase{
	public Result_9001_Data data;
	
	
	[System.Serializable]
	public class Result_9001_Data
	{
		public int aquaMax;
		public int aquaLimit;
		public System.Collections.Generic.List<Aqua_Slot_Price> aqua_extension_price_list;
		public System.Collections.Generic.List<Aqua_EnergyData> energy_list;
		public System.Collections.Generic.List<AquaSlotData> aqua_list;
	}
	
}


/// <summary>
/// The position comes from AquariumUI's current selection when the object is built, so the
/// selection must be set before constructing it. The same holds for the other request classes
/// below.
/// </summary>
public class Json_9003 : UnityJsonDataHeader{
	public Json_9003()
	{
		position = AquariumUI.Instance.SelectedPosition;
	}
	public int position { get; set; }
}

public class Result_9003 : Result_JsonBase{
	public Result_9003_Data data;
	
	[System.Serializable]
	public class Result_9003_Data
	{
		public int bucks;

	}
}

public class Json_9004 : UnityJsonDataHeader{
	public Json_9004()
	{
		position = AquariumUI.Instance.SelectedPosition;
	}
	public int position { get; set; }
}

public class Result_9004 : Result_JsonBase{
	public Result_9004_Data data;
	
	[System.Serializable]
	public class Result_9004_Data
	{
		public int b_reward;
		public int bucks;
		public int SC;
	}
}

public class Json_9005 : UnityJsonDataHeader{
	public Json_9005()
	{
		position = AquariumUI.Instance.SelectedPosition;
	}
	public int position { get; set; }
}

public class Result_9005 : Result_JsonBase{
	public Result_9005_Data data;
	
	[System.Serializable]
	public class Result_9005_Data
	{
		public int SC;
	}
}

public class Json_9006 : UnityJsonDataHeader{
	public Json_9006()
	{
		position = AquariumUI.Instance.SelectedPosition;
	}
	public int position { get; set; }
}

public class Result_9006 : Result_JsonBase{
	public Result_9006_Data data;
	
	[System.Serializable]
	public class Result_9006_Data
	{
		public int bucks;
	}
}

public class Json_9007 : UnityJsonDataHeader{
	public Json_9007()
	{
		position = AquariumUI.Instance.SelectedPosition;
		// SendLock is read along with the position, so both must be set before this object is
		// built.
		f_lock = AquariumUI.Instance.SendLock;
	}
	public int position { get; set; }
	public int f_lock { get; set; }
}

public class Result_9007 : Result_JsonBase{
	public Result_9007_Data data;
	
	[System.Serializable]
	public class Result_9007_Data
	{
		public int f_lock;

	}
}

public class Json_9009 : UnityJsonDataHeader{
	public Json_9009()
	{
		// Takes the nickname held by AquariumUI at construction time.
		user_nick = AquariumUI.Instance.UserAquaNickName;
	}
	
	public string user_nick { get; set; }
}
