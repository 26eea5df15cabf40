/*
 * Defines the request and response shapes for the bucks shop exchanges with the server. Each
 * request constructor copies its fields from RechargePurchase.Instance at the moment it is built,
 * so the store version, event flag and chosen product must already be set there. Json_6015 asks
 * for the shop list, and Result_6015 returns it. Json_6017 reports a purchase paid in bucks, and
 * Result_6017 returns the new balances. Json_8001 and Json_8002 carry cash purchase and receipt
 * details, and Json_8001 also sends signdata.
 */
using System.Collections.Generic;

//bucks 상점 리스트를 받아온다
public class Json_6015 : UnityJsonDataHeader{
	public int storeVer;
	public int eventFlag;
	public Json_6015(){
		
		// storeVer is reset to 0 on a language change and replaced by the server's value after
		// each list reply.
		this.storeVer = RechargePurchase.Instance.storeVer;
		this.eventFlag = RechargePurchase.Instance.eventFlag;
	}
}

//구매 완료 유무를 서버에 보낸다.
public class Json_6017 : UnityJsonDataHeader{
	public int storeVer;
	public int eventFlag;
	public int productID;
	public int tabID;
	
	public Json_6017(){
		this.storeVer = RechargePurchase.Instance.storeVer;
		this.eventFlag = RechargePurchase.Instance.eventFlag;
		// Both values come from PurchaseItemByBucks, which records them before the confirmation
		// popup opens.
		this.productID = RechargePurchase.Instance.Purchase_productID;
		this.tabID = RechargePurchase.Instance.Purchase_tapID;
	}
}

public class Json_8001 : UnityJsonDataHeader{
	public int storeVer;
	public int eventFlag;
	
	public int productID;
	public int tabID;

	public int charge;
	public string chargeCode;
	public string chargeStr;
	public string receiptdata;	
	public string signdata;
	public int today;
	
	public Json_8001(){
		this.storeVer = RechargePurchase.Instance.storeVer;
		this.eventFlag = RechargePurchase.Instance.eventFlag;
		
		this.productID = RechargePurchase.Instance.miBuyProductID;
		this.tabID = RechargePurchase.Instance.miBuyTabID;
		
		this.charge = RechargePurchase.Instance.miBuyPrice;
		this.chargeCode = RechargePurchase.Instance.msBuyChargeCode;
		this.chargeStr = RechargePurchase.Instance.msBuyName;
		this.receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
		this.signdata = RechargePurchase.Instance.Signdata;
	}
}

public class Json_8002 : UnityJsonDataHeader{
	public int storeVer;
	public int eventFlag;
	
	public int productID;
	public int tabID;
	
	public int charge;
	public string chargeCode;
	public string chargeStr;
	public string receiptdata;	
	public int today;
	
	public Json_8002(){
		this.storeVer = RechargePurchase.Instance.storeVer;
		this.eventFlag = RechargePurchase.Instance.eventFlag;
		
		this.productID = RechargePurchase.Instance.miBuyProductID;
		this.tabID = RechargePurchase.Instance.miBuyTabID;
		
		this.charge = RechargePurchase.Instance.miBuyPrice;
		this.chargeCode = RechargePurchase.Instance.msBuyChargeCode;
		this.chargeStr = RechargePurchase.Instance.msBuyName;
		this.receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
		
	}
}

/// <summary>
/// paySortID -1 marks a cash item and 1 marks a bucks item. Rows with tabID 10 and productID 6 or 7
/// are kept aside as membership data. Other rows are placed by orderNum and subFrameSize: for
/// orderNum 3 with frame size 1, posY = 210 - 288*1 = -78 and posX = -142 + 284*1 = 142.
/// </summary>
public class BucksShopData {

	public int productID;
	public int tabID;
	public string productName;
	public int orderNum;
	public int subFrameSize;
	public int iconID;
	public int paySortID;
	public int payAmount;
	public int eventPayAmount;
	public int getSortID;
	public int getAmount;
	public int bonusAmount;
	public int eventAmount;
	public int hit;
	public int bonusPercent;
	public int eventPercent;

}


public class Result_6015 : Result_JsonBase{
	public Result_6015_Inner data;

	public class Result_6015_Inner {
		/// <summary>
		/// The list is rebuilt only when ret is 1. When ret is -1, only the store counters are
		/// refreshed.
		/// </summary>
		public List<BucksShopData> bucksStoreList;
		public int storeVer;
		public int eventFlag;
		public int energyBuyCount;
		/// <summary>
		/// energyBuyCountMax minus energyBuyCount gives the remaining count shown on the energy
		/// items.
		/// </summary>
		public int energyBuyCountMax;
	}
}

public class Result_6017 : Result_JsonBase{
	public Result_6017_Inner data;
	
	public class Result_6017_Inner {
		/// <summary>
		/// This value is compared with the cached count, and the remaining labels are refreshed
		/// only when it differs.
		/// </summary>
		public int energyBuyCount;
		public int myBucks;
		public int myCoin;
		public int myEnergy;
	}
}

public class Result_8001 : Result_JsonBase{
	public Result_8001_Inner data;
	
	public class Result_8001_Inner {
		/// <summary>
		/// Product IDs below 6 assign this value to GetTempBucks, and all others assign it to
		/// Bucks.
		/// </summary>
		public int bucks;
		
		public int isMember;
		public long memberEndTime;
		public long memberFreeEndTime;
		public int remainDay;
		/// <summary>
		/// A vipMax of 7 sets VipEnergy to 50, and 30 sets it to 100.
		/// </summary>
		public int vipMax;
	}
}
