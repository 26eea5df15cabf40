/*
 * Holds one shop item's ids, texts, coin and buck prices, quantity and prefab location, keeping
 * most numbers as ObscuredInt values.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemData
{
	public ObscuredInt id;
	public ObscuredInt index;
	public string itemname;
	public string itemInfo;
	public string itemInfoK;
	public ObscuredInt coins;
	public ObscuredInt bucks;
	public ObscuredInt quantity = 1;
	public string prefabName;
	public string prefabPath;
	private int sales;

	public int Sales
	{
		get
		{
			return sales;
		}
		
		set
		{
			sales = value;
		}
	}

	public int Quantity
	{
		// ObscuredInt converts implicitly to and from int, so Quantity reads and writes the
		// obscured field.
		get { return quantity; }
		set { quantity = value; }
	}
}
