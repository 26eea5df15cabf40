using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;
using Analytics;
using CodeStage.AntiCheat.ObscuredTypes; 

public class RechargePurchase : MonoBehaviour {
	public UILabel[] labLoacalize;
	public GameObject Recharge_Panel;
	
	public GameObject Tab_Bucks;
	public GameObject Tab_Coins;
	public GameObject Tab_Energy;
	
	public GameObject deactive_Bucks;
	public GameObject deactive_Coins;
	public GameObject deactive_energy;
	
	public GameObject Grp_Bucks;
	public GameObject Grp_Coins;
	public GameObject Grp_Energy;
	
	public Transform transformBucks;
	public Transform transformCoin;
	public Transform transformEnergy;
	
	public GameObject goBlock; 
	public const int INAPP_PURCHASE_COUNT          	= 8;
	public enum RECHARGE_ID { RECHARGE_ID_MEMBERSHIP_30 = 6, RECHARGE_ID_MEMBERSHIP_07 = 7 }
	
	[HideInInspector]
	public int storeVer;
	[HideInInspector]
	public int eventFlag;
	[HideInInspector]
	public int energyBuyCount;
	[HideInInspector]
	public int energyMaxBuyCount;
	
	int currentTab;
	int m_iOpenTabID;
	
	public bool bEndGetList;
	bool bPopup;
	
	public int Purchase_productID;
	public int Purchase_tapID;
	
	static RechargePurchase instance;
	public static RechargePurchase Instance {
		get { return instance; }
	}

	void Awake(){
		instance = this;
		Recharge_Panel.SetActive(false);
		
	}
	public void ChangeLang_RechargePurchase( ){
		labLoacalize[ 0 ].text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(9);
		
		labLoacalize[1].text = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
		labLoacalize[2].text= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
		
		labLoacalize[3].text= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14);
		labLoacalize[4].text= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14);
		
		labLoacalize[5].text= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15);
		labLoacalize[6].text= RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15);


		storeVer = 0;
	}

	void Start () {		
	}

	public bool IsActive {
		get { return Recharge_Panel.activeSelf; }
	}
	
	public void OpenRecharge( int openTab ){
		if( Recharge_Panel.activeSelf == false ){
			CloseRecharge();

			m_iOpenTabID = openTab;
			currentTab = -1;
			bPopup = false;
			goBlock.gameObject.SetActive( false );
			
			StartCoroutine(GetShopList());
		} else {
			ChangeTab( openTab );
		}
	}
	
	public void CloseRecharge( ){
		Recharge_Panel.SetActive(false);
		
		SetTapGrp( 10, false);
		SetTapGrp( 11, false);
		SetTapGrp( 14, false);
	}
	public void SetTapGrp(int tabID, bool bActive){
		if( tabID == 10 ){
			Grp_Bucks.SetActive(bActive);
			deactive_Bucks.SetActive(!bActive);
		} else if( tabID == 11 ){
			Grp_Coins.SetActive(bActive);
			deactive_Coins.SetActive(!bActive);
		} else if( tabID == 14 ){
			Grp_Energy.SetActive(bActive);
			deactive_energy.SetActive(!bActive);
			if( bActive == true ){
				SetRemainEnergyBuyCount();
			}
		}
	}
	
	void SetRemainEnergyBuyCount(){
		int count = transformEnergy.childCount;
		int remainCount = energyMaxBuyCount - energyBuyCount;

		for( int i = 0; i < count; i++){
			transformEnergy.GetChild(i).GetComponent<BucksShopItem>().SetTodayRemain(remainCount);
		}
	}

	
	public void ChangeTab(int tabID){
		if( tabID == 15 ){
			RF2UI_Control.instance().popup_control.OpenMembershipPopup();
		} else {
			SetTapGrp(currentTab, false);
			currentTab = tabID;
			SetTapGrp(currentTab, true);
		}
	}
	
	public void OnClickTab(GameObject go){
		switch(go.name){
	    case "185_0_Bucks_deActive": //상점 Bucks탭을 선택했다.
			ChangeTab( 10 );
	        break;
	    case "185_1_Coins_deActive": //상점 Coins탭을 선택했다.
			ChangeTab( 11 );
	        break;
	    case "185_2_Energy_deActive": //상점 Energy탭을 선택했다.
			ChangeTab( 14 );
	        break;
		}
	}
	
	[HideInInspector]
	public string msBuyName = string.Empty;
	[HideInInspector]
	public string msBuyChargeCode=string.Empty;
	[HideInInspector]
	public string msBuyReceiptdata = string.Empty;
	[HideInInspector]
	public string Signdata = string.Empty;
	
	string[] get_bucks_cost;
	
	public void GetRequestItem()
	{
		if( Application.isEditor ){
			return;
		} else {
			if( GlobalData.Instance().UserIndexID > 0 ){
				Support.UnityToXcodeUserIndex( GlobalData.Instance().UserIndexID );
			} else {
				try {
					Support.UnityToXcodeUserIndex( RF2UI_Control.instance().facebook_json.result_Json_2003.data.userIndex ); 
				} catch {
					
				}
			}
			
#if UNITY_IPHONE		
			Support.RequestItem();
			if( get_bucks_cost == null ){
				//초기화 한 번 해줘야 한다.
				get_bucks_cost = new string[INAPP_PURCHASE_COUNT];
			}
			
			string tempStr = string.Empty;
			for (int i = 0; i < get_bucks_cost.Length; i++)
			{
				tempStr = Support.GetItemCostName(i);
				if( string.IsNullOrEmpty( tempStr ) == false ){
					get_bucks_cost[i] = tempStr;				
				} 
			}
#endif
			
		}
	}

	public string GetCashPrice(int index){
		string outStr = string.Empty;
		if( Application.isEditor ){
	
			string[] get_bucks_cost = { "4.99", "9.99", "29.99"
				, "49.99", "99.99", "19.99", "4.99", "29.99" };
			outStr = "$" + get_bucks_cost[index];
		} else {
#if UNITY_IPHONE
			string tempStr = string.Empty;
			tempStr = Support.GetItemCostName(index);
			if( string.IsNullOrEmpty( tempStr ) == false ){
				get_bucks_cost[index] = tempStr;				
			} 
			outStr = get_bucks_cost[index];
#endif
		}
		return outStr;
	}
	
	public void OnYes(bool bYes){
		if( bPopup == true ){
			if( bYes == true ){
				goBlock.SetActive( true );
				
				var Sender = RF2UI_Control.instance().facebook_json;
				Sender.SetJsonData( 6017 , false, null);
				
			}
			bPopup = false;
		}
	}
	public void PurchaseItemByBucks(int productID , int tapID, int price) {
		
		if( bPopup == true ){
			return;
		}
		
		if( Player.Instance().Change_Bucks( -price ) == true ){
			Purchase_productID = productID;
			Purchase_tapID = tapID;
			
			string msg = RF2UI_Control.instance().m_SourceTextData.Get_Purchase();
		
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(
				RF2UI_Popup_Control.PopupType.PB_YESNO ,msg , 0);
		
			
			bPopup =  true;
		} else {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(
				4, RF2UI_Popup_Control.PopupType.PB_YESNO);
		}
	}

	IEnumerator GetShopList(){
		RF2UI_Control.instance().blockPanel.SetActive(true);
	
		GetRequestItem();
		
		bEndGetList = false;
		var Sender = RF2UI_Control.instance().facebook_json;
		
		while( Sender.getNetworkLocks() == true ){
			yield return null;	
		}
		Sender.SetJsonData( 6015 , false, null);
		
		
		if( m_iOpenTabID != 15 ){
			Recharge_Panel.SetActive(true);
			
			RF2UI_Control.instance().ShowSpecialPack( false );
		}
	}
	
	public static void ClearChild( Transform trans ){
		while( trans.childCount > 0 ){
			NGUITools.Destroy(trans.GetChild(0).gameObject );
		}
	}
	
	public BucksShopData membershipData_30;
	public BucksShopData membershipData_7;
	public void SetShopList( string wwwdata ){
		RF2UI_Control.instance().blockPanel.SetActive(false);
				
		Result_6015 result_Json_6015 = JsonReader.Deserialize<Result_6015>( wwwdata );
		
		if(result_Json_6015.ret == 0 ){
		} else if(result_Json_6015.ret == 1 || result_Json_6015.ret == -1){ //sucess
			
			storeVer = result_Json_6015.data.storeVer;
			eventFlag = result_Json_6015.data.eventFlag;
			energyBuyCount = result_Json_6015.data.energyBuyCount;
			energyMaxBuyCount = result_Json_6015.data.energyBuyCountMax;
			if( result_Json_6015.ret == 1 ){
				ClearChild( transformBucks );
				ClearChild( transformCoin );
				ClearChild( transformEnergy );
				
				float posX = 0, posY = 0;
				
				int maxCount = result_Json_6015.data.bucksStoreList.Count;
				int tabID;

				for( int i = 0; i < maxCount; i++ ){
					tabID = result_Json_6015.data.bucksStoreList[i].tabID;
					if( tabID == 10 ){
						if( result_Json_6015.data.bucksStoreList[i].productID == 6 ){
							membershipData_30 = result_Json_6015.data.bucksStoreList[i];
						} else if( result_Json_6015.data.bucksStoreList[i].productID == 7 ){
							membershipData_7 = result_Json_6015.data.bucksStoreList[i];
						}
					} else {
						int subFrameSize = result_Json_6015.data.bucksStoreList[i].subFrameSize;
						int orderNum = result_Json_6015.data.bucksStoreList[i].orderNum;
						if( tabID == 3 ){
							posX = 0;
							posY = 0;
							subFrameSize = 3;
						} else {
							posY = (210 - (240  + 48) * ( orderNum / 2));
							if( subFrameSize == 1 ){
								posX = ( -142 + 284 * ( orderNum % 2 ) );
							} else if( subFrameSize == 2 ){
								posX = 0;
							}
						}
						
						GameObject go = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/prefabs/ShopItem/", ("bShop_Item" + subFrameSize ));
						if(tabID == 1){
							go.transform.parent = transformBucks;
						} else if( tabID == 2){
							go.transform.parent = transformCoin;
						} else if( tabID == 3){
							go.transform.parent = transformEnergy;
						}
						go.transform.localPosition = new Vector3(posX,posY, 0);
						go.transform.localRotation = Quaternion.identity;
						go.transform.localScale = Vector3.one;
						
						go.transform.GetComponent<BucksShopItem>().SetInfo( result_Json_6015.data.bucksStoreList[i] );					}
					
				}
			}
			
			
			ChangeTab( m_iOpenTabID );
			if( m_iOpenTabID != 15 ){
				Recharge_Panel.SetActive(true);
			}
		}
	}
	
	public void PurchaseComplete( string wwwdata ){
		Result_6017 result_Json_6017 = JsonReader.Deserialize<Result_6017>( wwwdata );
		
		if(result_Json_6017.ret == 1 ){ //item 구매성공
				if( energyBuyCount != result_Json_6017.data.energyBuyCount ){
					energyBuyCount = result_Json_6017.data.energyBuyCount;
					SetRemainEnergyBuyCount();
				}
				
				if( Purchase_tapID == 2 ){
					RF2UI_Control.instance().popup_control.SetBuyGetEffectKind( (int)RF2UI_Control.BuyGetEffectKind.BGE_COIN );
					if( Purchase_productID == 8 ){
						MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Coin" , "10000" );
					} else if( Purchase_productID == 9 ){
						MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Coin" , "20000" );
					} else if( Purchase_productID == 10 ){
						MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Coin" , "50000" );
					} else if( Purchase_productID == 11 ){
						MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Coin" , "70000" );
					} else if( Purchase_productID == 12 ){
						MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Coin" , "100000" );
					} 	
				}
				
				if( Purchase_tapID == 3 ){
					RF2UI_Control.instance().popup_control.SetBuyGetEffectKind( (int)RF2UI_Control.BuyGetEffectKind.BGE_ENERGY );
					MonoSingleton<Adbrix>.Instance.AdbrixRetention("BUY_Energy" , "100000" );
				}
				
				var player = Player.Instance ();
                player.GetTempCoins = (ObscuredInt) result_Json_6017.data.myCoin;
                player.GetTempBucks = (ObscuredInt) result_Json_6017.data.myBucks;
                player.Energy = (ObscuredInt) result_Json_6017.data.myEnergy;

			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 40, RF2UI_Popup_Control.PopupType.PB_OK );

		} else if(result_Json_6017.ret == 0 ){
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
		} else if(result_Json_6017.ret == 2 ){
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
		} else if(result_Json_6017.ret == -1) {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );

			m_iOpenTabID = currentTab;
			bPopup = false;
			StartCoroutine(GetShopList());
		}
		goBlock.SetActive( false );
	}
	
	public int miBuyProductID;
	public int miBuyTabID;
	public int miBuyPrice;

	public BucksShopData GetMembershipData( int kind ){
		if( kind == 0 ){
			return membershipData_30;
		} else {
			return membershipData_7;
		}
	}
	
	public void PurchaseCashItemComplete( string wwwdata ){
		Result_8001 result_Json_8001;
		
		result_Json_8001 = JsonReader.Deserialize<Result_8001>(wwwdata);
		
		if(result_Json_8001.ret == 1 ){
			RF2UI_Control.instance().MemberShipGrp.SetVip( result_Json_8001.data.isMember == 1, result_Json_8001.data.memberEndTime, result_Json_8001.data.memberFreeEndTime );
			Player.Instance().VipRemainDays = result_Json_8001.data.remainDay;
			
			if( result_Json_8001.data.vipMax == 7 ){
				Player.Instance().VipEnergy = 50;
			} else if( result_Json_8001.data.vipMax == 30 ){
				Player.Instance().VipEnergy = 100;
			}
			
			if( miBuyProductID < 6 ){
				Player.Instance().GetTempBucks = result_Json_8001.data.bucks;
				RF2UI_Control.instance().popup_control.SetBuyGetEffectKind( (int)RF2UI_Control.BuyGetEffectKind.BGE_BUCKS);
			} else {
				Player.Instance().Bucks = result_Json_8001.data.bucks;
				RF2UI_Control.instance().popup_control.popup_Membership.ChangePopupAfterBuy();
			}

			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 40, RF2UI_Popup_Control.PopupType.PB_OK );
			MonoSingleton<Adbrix>.Instance.AdbrixPurchase(miBuyProductID);
		} else {
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
		}
	}
	
}
