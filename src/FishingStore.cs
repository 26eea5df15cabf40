using UnityEngine;

/// <summary>
/// Holder for the goods on sale, kept in salesGoods. The item ID ranges are 100 to RodEnd for rods,
/// 200 to LineEnd for lines, and 300 to LureEnd for lures.
/// </summary>
public class FishingStore : MonoBehaviour
{
	private const int RodEnd = 125;
	private const int LineEnd = 223;
	private const int LureEnd = 348;

	private Equipment salesGoods;
	
	private bool bNewItem;
	
	private bool bInitData;

	private bool bLoad = true;

	////////////////////////
	static FishingStore inst = null;
	public static FishingStore Instance()
	{
		// Uses Unity's object bool test, so a destroyed instance is looked up again. A live
		// instance is not.
		if( !inst )
		{
			inst = FindObjectOfType(typeof(FishingStore)) as FishingStore;
		}
		return inst;
	}

	public Equipment SalesGoods
	{
		get { return salesGoods; }
	}
	
	public bool Load
	{
		set { bLoad = value; }
	}

	public bool IsNewItem
	{
		get { return bNewItem; }
		set { bNewItem = value; }
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void SetFirstGoodsData()
	{
	}

	// Add Rod Sales goods
	private void AddRodSalesGoods(int rodID)
	{
	
	}

	public void SortRodGoods()
	{
		salesGoods.SortBySalesRod();
	}



	// Add Line Sales goods
	private void AddLineSalesGoods(int lineID)
	{
	}


	// Add Lure Sales goods
	private void AddLureSalesGoods(int lureID)
	{
	}

	public void SortLineGoods()
	{
		salesGoods.SortBySalesLine();
	}


	public void AddRod(int rodID)
	{
	}

	public void AddLine(int lineID)
	{
	}
	
	public void AddLure(int lureID)
	{
	}

	public void SortLureGoods()
	{
		salesGoods.SortSalesLure();
	}

	public void SortLureGoods(bool isSales)
	{
		if (isSales)
		{
			salesGoods.SortBySalesLure();
		}
		else
		{
			salesGoods.LureListClear();

			// Rebuilds the lure goods from every ID in 300..LureEnd, inclusive.
			for (int i = 300; i <= LureEnd; i++)
			{
				AddLureSalesGoods(i);
			}
		}
	}

	public RodData GetRodData(int index)
	{
		// Only the upper bound is checked, so a negative index reaches salesGoods unchecked.
		if(index >= salesGoods.GetRodCount()) return null;
		return salesGoods.GetRodDataFromIndex(index);
	}
	
	public LineData GetLineData(int index)
	{
		if(index >= salesGoods.GetLineCount()) return null;
		return salesGoods.GetLineDataFromIndex(index);
	}
	
	public LureData GetLureData(int index)
	{
		if(index >= salesGoods.GetLureCount()) return null;
		return salesGoods.GetLureDataFromIndex(index);
	}

	public ItemData GetItemData(int index)
	{
		if(index >= salesGoods.GetItemCount()) return null;
		return salesGoods.GetItemDataFromIndex(index);
	}

	public int GetRodCount()
	{
		return salesGoods.GetRodCount();
	}
	
	public int GetLineCount()
	{
		return salesGoods.GetLineCount();
	}
	
	public int GetLureCount()
	{
		return salesGoods.GetLureCount();
	}



	/// <summary>
	/// Check the fishingShop new goods.
	/// </summary>
	/// <value><c>true</c> if this instance check new item; otherwise, <c>false</c>.</value>
	public bool CheckNewItem()
	{
		for (int i =0; i < salesGoods.GetRodCount(); i++)
		{
			RodData data = (RodData)salesGoods.GetRodDataFromIndex(i);
			if (data.IsNewItem)
			{
				return true;
			}
		}
		
		for (int i =0; i < salesGoods.GetLineCount(); i++)
		{
			LineData data = (LineData)salesGoods.GetLineDataFromIndex(i);
			if (data.IsNewItem)
			{
				return true;
			}
		}
		
		for (int i =0; i < salesGoods.GetLureCount(); i++)
		{
			LureData data = (LureData)salesGoods.GetLureDataFromIndex(i);
			if (data.IsNewItem)
			{
				return true;
			}
		}
		
		return false;
	}

	public void Reset()
	{
		salesGoods.Reset();
		bNewItem = false;
		bLoad = true;
		
		//rod sales goods목록 다시 초기화
		for (int i = 100; i <= RodEnd; i++)
		{
			AddRodSalesGoods(i);
		}
		
		//line sales goods목록 다시 초기화
		for (int i = 200; i <= LineEnd; i++)
		{
			AddLineSalesGoods(i);
		}
		
		//lure sales goods목록 다시 초기화
		for (int i = 300; i <= LureEnd; i++)
		{
			AddLureSalesGoods(i);
		}
		
	}




}
