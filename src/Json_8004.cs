/*
 * Purchase request body that copies the pending in-app purchase, including its signature, from the
 * RechargePurchase singleton when it is constructed.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class Json_8004 : UnityJsonDataHeader
{
	public int   pIndex;
	public int   charge;
	public string chargeCode;
	public string chargeStr;
	public string receiptdata;
	// inapp 구매시 받는 signature de 코드
	public string signdata;

	/// <summary>
	/// Fields are read only once here, so the purchase must be recorded on RechargePurchase before
	/// this object is built.
	/// </summary>
	public Json_8004()
	{
		pIndex = RechargePurchase.Instance.miBuyProductID;
		charge = RechargePurchase.Instance.miBuyPrice;
		chargeCode = RechargePurchase.Instance.msBuyChargeCode;
		chargeStr = RechargePurchase.Instance.msBuyName;
		receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
		signdata = RechargePurchase.Instance.Signdata;
	}
}
