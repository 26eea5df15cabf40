/*
 * Same purchase snapshot as the 8004 request but without the signature, copied from
 * RechargePurchase once at construction, so the pending purchase must be set first.
 */
using CodeStage.AntiCheat.ObscuredTypes;

	public class Json_8005 : UnityJsonDataHeader
	{
	public int   pIndex;
	public int   charge;
	public string chargeCode;
	public string chargeStr;
	public string receiptdata;

	public Json_8005()
	{
		pIndex = RechargePurchase.Instance.miBuyProductID;
		charge = RechargePurchase.Instance.miBuyPrice;
		chargeCode = RechargePurchase.Instance.msBuyChargeCode;
		chargeStr = RechargePurchase.Instance.msBuyName;
		receiptdata = RechargePurchase.Instance.msBuyReceiptdata;
	}
}
