/*
 * Holds an inventory as four lists of rods, lines, lures and items, with lookup by id or position,
 * adding, removing and sorting for each. Adding an entry whose id is already stored merges it into
 * the stored entry by adding its CurCount or Quantity. A new id is appended, and the list is
 * re-sorted with the matching Compare method. Line lookups by id first run Line_DataUpdate, which
 * makes every slot with that id hold the most upgraded entry. Index lookups by id return 0 when
 * nothing matches, which is the same value as a match in the first slot.
 */
using System.Collections.Generic;

public class Equipment
{
    private List<RodData> rodList;
    private List<LineData> lineList;
    private List<LureData> lureList;
    private List<ItemData> itemList;

    /// <summary>
    /// Fixed order used by SortBySalesLure: each code reduced modulo 300 is a position in the
    /// sorted lure list, so 337 picks entry 37. The 49 codes cover positions 0 to 48 once each.
    /// </summary>
    readonly int[] LureStoreList_org = new int[]
    {
        300, 301, 302, 337, 338,
        303, 304, 305, 306, 339, 340,
        307, 308, 309, 310, 341, 342,
        311, 312, 313, 314, 315, 343, 344,
        316, 317, 318, 319, 320, 345, 346,
        321, 322, 323, 324, 325, 326, 347, 348,
        327, 328, 329, 330, 331, 332,
        333, 334, 335, 336
    };

    /// <summary>
    /// All four lists start empty and are never null afterwards, and Reset clears them in place
    /// rather than replacing them.
    /// </summary>
    public Equipment()
    {
        rodList = new List<RodData>();
        lineList = new List<LineData>();
        lureList = new List<LureData>();
        itemList = new List<ItemData>();
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made through it skip the merge and sort rules
    /// of AddRodData.
    /// </summary>
    public List<RodData> Rods
    {
        get { return rodList; }
    }

    public List<LineData> Lines
    {
        get { return lineList; }
    }

    /// <summary>
    /// Returns the list object that is current when called; SortBySalesLure later swaps in a new
    /// list, which a reference taken from here will not see.
    /// </summary>
    public List<LureData> Lures
    {
        get { return lureList; }
    }

    /// <summary>
    /// Puts nulls first, then orders by ascending index, then by ascending PartNumber; AddRodData
    /// keeps rodList in this order. Example: index 3 part 2 sorts before index 3 part 5, and both
    /// sort after index 2.
    /// </summary>
    private static int CompareRodData(RodData x, RodData y)
    {
        if (x == null)
        {
            if (y == null) return 0;
            return -1;
        }
        if (y == null) { return 1; }

        if (x.index > y.index) { return 1; }
        if (x.index < y.index) { return -1; }
        if (x.PartNumber > y.PartNumber) { return 1; }
        if (x.PartNumber < y.PartNumber) { return -1; }

        return 0;
    }

    /// <summary>
    /// Same ordering as CompareRodData, used by AddLineData on lineList.
    /// </summary>
    private static int CompareLineData(LineData x, LineData y)
    {
        if (x == null)
        {
            if (y == null) return 0;
            return -1;
        }
        if (y == null) { return 1; }

        if (x.index > y.index) { return 1; }
        if (x.index < y.index) { return -1; }
        if (x.PartNumber > y.PartNumber) { return 1; }
        if (x.PartNumber < y.PartNumber) { return -1; }

        return 0;
    }

    /// <summary>
    /// Puts nulls first, then orders by ascending LureGrade, with index only breaking ties, so
    /// grade outranks index in lureList.
    /// </summary>
    private static int CompareLureData(LureData x, LureData y)
    {
        if (x == null)
        {
            if (y == null) return 0;
            return -1;
        }
        if (y == null) { return 1; }

        if (x.LureGrade > y.LureGrade) { return 1; }
        if (x.LureGrade < y.LureGrade) { return -1; }
        if (x.index > y.index) { return 1; }
        if (x.index < y.index) { return -1; }

        return 0;
    }

    /// <summary>
    /// Puts nulls first, then orders by ascending index only; equal indexes compare as 0, and
    /// List.Sort may leave such entries in any order.
    /// </summary>
    private static int CompareItemData(ItemData x, ItemData y)
    {
        if (x == null)
        {
            if (y == null) return 0;
            return -1;
        }
        if (y == null) { return 1; }

        if (x.index > y.index) { return 1; }
        if (x.index < y.index) { return -1; }

        return 0;
    }



    /// <summary>
    /// ロッドのインデックスを取得
    /// </summary>
    public int GetRod_inven_index(int id)
    {
        Rod_DataUpdate(id);

        // Keeps the last slot whose id matches, so with repeated ids the highest position wins;
        // with no match the result stays 0.
        int last = 0;

        for (int i = 0; i < rodList.Count; i++)
        {
            if ((int)rodList[i].id == id)
            {
                last = i;
            }
        }
        return last;
    }

    private void Rod_DataUpdate(int id)
    {
    }

    /// <summary>
    /// ロッドのデータを取得（IDで
    /// </summary>
    public RodData GetRodDataFromID(int id)
    {
        Rod_DataUpdate(id);

        // Find returns the first rod with this id, or null when there is none.
        RodData rd = rodList.Find(r => (int)r.id == id);
        if (rd == null)
        {
            return null;
        }
        return rd;
    }

    /// <summary>
    /// ロッドのデータを取得（IDで
    /// </summary>
    public RodData GetRodDataFromID_NGUI(int id)
    {
        Rod_DataUpdate(id);

        RodData rd = rodList.Find(r => (int)r.id == id);
        return rd;
    }

    /// <summary>
    /// ロッドリストの中にIDのロッドが存在するか？
    /// </summary>
    public bool IsExistRod(int id)
    {
        Rod_DataUpdate(id);

        int index = rodList.FindIndex(x => (int)x.id == id);

        if (index >= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ロッドのデータを取得
    /// </summary>
    public RodData GetRodDataFromIndex(int index)
    {
        // A position at or beyond Count gives null instead of throwing.
        if (rodList.Count <= index) { return null; }
        return rodList[index];
    }

    /// <summary>
    /// ロッドの Index を取得
    /// </summary>
    public int GetRodIndex(int id)
    {
        // Returns the first slot with this id, unlike GetRod_inven_index, which returns the last;
        // a miss also gives 0.
        for (int i = 0; i < rodList.Count; i++)
        {
            if (id == (int)rodList[i].id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// ロッドの Index を取得 ( 個体ID 対応型 )
    /// </summary>
    public int GetRodIndex(int id, int partNumber)
    {
        // find holds the latest id match. The first slot matching both id and partNumber returns
        // at once; otherwise the last id-only match is returned, or 0 when the id is absent.
        // Example: ids [4,4,4] with parts [1,2,3] give 1 for (4,2) and 2 for (4,9).
        int find = 0;

        // first find by id
        for (int i = 0; i < rodList.Count; i++)
        {
            if (id == (int)rodList[i].id)
            {
                // save
                find = i;

                // second try find by partNumber
                if (rodList[i].PartNumber == partNumber)
                {
                    // matched
                    return find;
                }
            }
        }

        // id 一致のみ対象时
        return find;
    }

    /// <summary>
    /// ロッド件数を取得
    /// </summary>
    public int GetRodCount()
    {
        return rodList.Count;
    }

    /// <summary>
    /// ロッドを追加
    /// </summary>
    public void AddRodData(RodData rd)
    {
        // Matching is by id only. An existing rod takes on rd's CurCount and rd itself is not
        // stored, so later changes to rd do not reach the list. A new id is appended and the whole
        // list is re-sorted, which can shift positions returned earlier by the index lookups.
        int index = rodList.FindIndex(x => x.id == rd.id);

        if (index >= 0)
        {
            rodList[index].CurCount += rd.CurCount;
        }
        else
        {
            rodList.Add(rd);
            rodList.Sort(CompareRodData);
        }
    }

    /// <summary>
    /// ロッドを削除
    /// </summary>
    public RodData RemoveRodData(RodData rd)
    {
        // Returns null only when no stored rod shares rd's id; otherwise rd is passed to
        // List.Remove and returned.
        bool b = rodList.Exists(d => rd.id == d.id);

        if (!b) { return null; }

        rodList.Remove(rd);

        return rd;
    }

    /// <summary>
    /// ロッドを削除
    /// </summary>
    public RodData RemoveRodData(int id)
    {
        RodData delete_ld = null;

        // Exists stops at the first match, so delete_ld is the first rod with this id, and only
        // that one is removed.
        bool b = rodList.Exists(d =>
        {
            if (id == (int)d.id)
            {
                delete_ld = d;
                return true;
            }

            return false;
        });

        if (!b) { return null; }

        rodList.Remove(delete_ld);

        return delete_ld;
    }

    /// <summary>
    /// ロッドを削除(index)
    /// </summary>
    public RodData RemoveRodDataIndex(int index)
    {
        if (rodList.Count <= index) { return null; }

        RodData rd = rodList[index];
        // Later slots shift down by one after this removal.
        rodList.RemoveAt(index);

        return rd;
    }

    /// <summary>
    /// ロッドリストを取得
    /// </summary>
    public RodData[] GetRodList()
    {
        // ToArray builds a new array, so reordering it leaves rodList unchanged; the rod objects
        // themselves are shared.
        return rodList.ToArray();
    }

    public List<RodData> GetRawRodList()
    {
        // Unlike GetRodList, this hands out rodList itself.
        return rodList;
    }

    public void SortBySalesRod()
    {
        // Sorts with the element type's default comparison rather than CompareRodData.
        rodList.Sort();
        return;
    }

    /// <summary>
    /// ラインの存在チェック
    /// </summary>
    public bool IsExistLine(int id)
    {
        // Unlike the rod and line lookups that take an id, no data update runs before this search.
        int index = lineList.FindIndex(x => (int)x.id == id);

        if (index >= 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// ラインのインデックスを取得
    /// </summary>
    public int GetLine_inven_index(int id)
    {
        // Line_DataUpdate runs first, so every matching slot holds the same object before the last
        // matching slot is picked.
        Line_DataUpdate(id);

        int last = 0;

        for (int i = 0; i < lineList.Count; i++)
        {
            if ((int)lineList[i].id == id)
            {
                last = i;
            }
        }
        return last;
    }

    private void Line_DataUpdate(int id)
    {
        // The first pass picks the slot with the highest UpgradeLevel among entries with this id,
        // and >= lets a later slot win a tie. The second pass stores that one object into every
        // slot with the id, so they all become the same instance. Example: id 7 at slot 1 (level
        // 2) and slot 4 (level 5) leaves both slots holding slot 4's object. With no match, the
        // second pass writes nothing.
        int lv_max = 0, lv_max_Index = 0;

        for (int i = 0; i < lineList.Count; i++)
        {
            if ((int)lineList[i].id == id && lineList[i].UpgradeLevel >= lv_max)
            {
                //同じIDで貯めた経験値がより多い方のデータを記録
                lv_max = lineList[i].UpgradeLevel;
                lv_max_Index = i;
            }
        }

        for (int i = 0; i < lineList.Count; i++)
        {
            if ((int)lineList[i].id == id)
            {
                //同じIDのデータをすべって経験値の多いデータで上書き
                lineList[i] = lineList[lv_max_Index];
            }
        }
    }

    /// <summary>
    /// ラインのデータを取得(IDで
    /// </summary>
    public LineData GetLineDataFromID(int id)
    {
        // Line_DataUpdate first merges this id's duplicates, so the entry found is the one with
        // the highest UpgradeLevel.
        Line_DataUpdate(id);

        LineData ld = lineList.Find(l => (int)l.id == id);
        if (ld == null)
        {
            return null;
        }

        return ld;
    }

    /// <summary>
    /// ラインのデータを取得 - NGUI 用 (IDで取得のみ)
    /// </summary>
    public LineData GetLineDataFromID_NGUI(int id)
    {
        Line_DataUpdate(id);

        LineData ld = lineList.Find(l => (int)l.id == id);
        return ld;
    }


    /// <summary>
    /// ラインのデータを取得(index
    /// </summary>
    public LineData GetLineDataFromIndex(int index)
    {
        if (lineList.Count <= index) { return null; }
        return lineList[index];
    }

    /// <summary>
    /// ライン件数を取得
    /// </summary>
    public int GetLineCount()
    {
        return lineList.Count;
    }

    /// <summary>
    /// ラインの Index を取得
    /// </summary>
    public int GetLineIndex(int id)
    {
        for (int i = 0; i < lineList.Count; i++)
        {
            if (id == (int)lineList[i].id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// ラインの Index を取得 ( 個体ID 対応型 )
    /// </summary>
    public int GetLineIndex(int id, int partNumber)
    {
        // Same search as GetRodIndex(id, partNumber): a full id and PartNumber match returns at
        // once, otherwise the last id match is returned, otherwise 0.
        int find = 0;

        // first find by id
        for (int i = 0; i < lineList.Count; i++)
        {
            if (id == (int)lineList[i].id)
            {
                // save
                find = i;

                // second try find by partNumber
                if (lineList[i].PartNumber == partNumber)
                {
                    // matched
                    return find;
                }
            }
        }

        // id 一致のみ対象时
        return find;
    }

    /// <summary>
    /// ラインを追加
    /// </summary>
    public void AddLineData(LineData ld)
    {
        // Same merge rule as AddRodData: an existing id takes on ld's CurCount, while a new id is
        // appended and lineList is re-sorted with CompareLineData.
        int index = lineList.FindIndex(x => x.id == ld.id);

        if (index >= 0)
        {
            lineList[index].CurCount += ld.CurCount;
        }
        else
        {
            lineList.Add(ld);
            lineList.Sort(CompareLineData);
        }
    }

    /// <summary>
    /// ラインを削除
    /// </summary>
    public LineData RemoveLineData(LineData ld)
    {
        bool b = lineList.Exists(d => ld.id == d.id);

        if (!b) { return null; }

        lineList.Remove(ld);

        return ld;
    }

    /// <summary>
    /// ラインを削除
    /// </summary>
    public LineData RemoveLineData(int id)
    {
        LineData delete_ld = null;

        // Exists stops at its first hit, so only the first line with this id is removed.
        bool b = lineList.Exists(d =>
        {
            if (id == (int)d.id)
            {
                delete_ld = d;
                return true;
            }

            return false;
        });

        if (!b) { return null; }

        lineList.Remove(delete_ld);

        return delete_ld;
    }

    /// <summary>
    /// ラインを削除(index)
    /// </summary>
    public LineData RemoveLineDataIndex(int index)
    {
        LineData ld = null;
        if (lineList.Count <= index) { return null; }

        ld = lineList[index];
        lineList.RemoveAt(index);

        return ld;
    }

    /// <summary>
    /// ラインリストを取得
    /// </summary>
    public LineData[] GetLineList()
    {
        return lineList.ToArray();
    }

    public void SortBySalesLine()
    {
        lineList.Sort();
        return;
    }

    public int GetLure_inven_index(int id)
    {
        // Same last-match search as the rod and line versions, without a data update step.
        int last = 0;

        for (int i = 0; i < lureList.Count; i++)
        {
            if ((int)lureList[i].id == id)
            {
                last = i;
            }
        }
        return last;
    }

    /// <summary>
    /// ルアーのデータを取得
    /// </summary>
    public LureData GetLureDataFromID(int id)
    {
        LureData ld = lureList.Find(l => (int)l.id == id);
        if (ld == null)
        {
            return null;
        }

        return ld;
    }

    /// <summary>
     /// ルアーのデータを取得 - NGUI用
     /// </summary>
    public LureData GetLureDataFromID_NGUI(int id)
    {
        LureData ld = lureList.Find(l => (int)l.id == id);
        return ld;
    }

    /// <summary>
    /// ルアーのデータを取得
    /// </summary>
    public LureData GetLureDataFromIndex(int index)
    {
        // Both bounds are checked here, so a negative position also returns null.
        if (index > lureList.Count - 1) { return null; }
        if (index < 0) { return null; }
        if (lureList.Count <= index) { return null; }

        return lureList[index];
    }

    /// <summary>
    /// ルアー件数を取得
    /// </summary>
    public int GetLureCount()
    {
        return lureList.Count;
    }

    /// <summary>
    /// ルアーの Index を取得
    /// </summary>
    public int GetLureIndex(int id)
    {
        for (int i = 0; i < lureList.Count; i++)
        {
            if (id == (int)lureList[i].id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// ルアーを追加
    /// </summary>
    public bool AddLureData(LureData ld)
    {
        LureData lure = null;

        // Returns false when ld was merged into a stored lure with the same id by adding its
        // Quantity, and true when ld itself was inserted and lureList re-sorted by grade and then
        // index. Example: a stored Quantity of 3 plus ld.Quantity 2 leaves 5 and returns false.
        bool b = lureList.Exists(d =>
        {
            if (ld.id == d.id)
            {
                lure = d;
                return true;
            }
            return false;
        });

        if (b)
        {
            lure.Quantity += ld.Quantity;
            return false;
        }
        else
        {
            lureList.Add(ld);
            lureList.Sort(CompareLureData);
        }
        return true;
    }

    /// <summary>
    /// ルアーの残数をゲット
    /// </summary>
    public int GetRemainLureCount(int lureID)
    {
        LureData lure = null;

        // Returns the Quantity of the first lure with this id, or 0 when none is held.
        bool b = lureList.Exists(d =>
        {
            if (lureID == (int)d.id)
            {
                lure = d;
                return true;
            }
            return false;
        });

        if (b)
        {
            return lure.Quantity;

        }
        return 0;
    }

    /// <summary>
    /// ルアーを削除
    /// </summary>
    public LureData RemoveLureData(LureData ld)
    {
        // The id test only decides whether anything happens; the removal and the decrement act on
        // ld itself. A Quantity of exactly 1 removes ld and leaves its Quantity at 1, and any
        // other value is lowered by one.
        bool b = lureList.Exists(d => ld.id == d.id);

        if (!b) { return null; }

        if (ld.Quantity == 1)
        {
            lureList.Remove(ld);
            return ld;
        }
        else
        {
            ld.Quantity -= 1;
            return ld;
        }
    }

    /// <summary>
    /// ルアーを削除
    /// </summary>
    public LureData RemoveLureData(int id, int num)
    {
        LureData delete_ld = null;

        bool b = lureList.Exists(d =>
        {
            if (id == (int)d.id)
            {
                delete_ld = d;
                return true;
            }

            return false;
        });

        if (!b) { return null; }

        // A request at or above the held Quantity removes the lure and sets its Quantity to 0;
        // otherwise num is subtracted. Example: with Quantity 5, num 2 leaves 3, while num 7
        // removes the lure and sets 0.
        if (delete_ld.Quantity <= num)
        {
            lureList.Remove(delete_ld);
            delete_ld.Quantity = 0;
            return delete_ld;
        }
        else
        {
            delete_ld.Quantity -= num;
            return delete_ld;
        }
    }

    /// <summary>
    /// ルアーを削除(index)
    /// </summary>
    public LureData RemoveLureDataIndex(int index, int num)
    {
        LureData ld = null;
        if (lureList.Count <= index) { return null; }

        ld = lureList[index];
        // Using up the whole Quantity here sets it to 0 but keeps the lure in the list, unlike
        // RemoveItemDataIndex.
        if (ld.Quantity <= num)
        {
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= num;
            return ld;

        }
    }


    /// <summary>
    /// ルアーの残数をセット
    /// </summary>
    public void SetRemainLureCount(int id, int num)
    {
        LureData lure = null;

        bool b = lureList.Exists(d =>
        {
            if (id == (int)d.id)
            {
                lure = d;
                return true;
            }
            return false;
        });

        // An unknown id is ignored; otherwise Quantity is replaced, not added to.
        if (!b) { return; }

        lure.Quantity = num;
    }

    /// <summary>
    /// ルアーリストを取得
    /// </summary>
    public LureData[] GetLureList()
    {
        return lureList.ToArray();
    }

    /// <summary>
    /// Orders by Sales descending, with the reversed returns putting larger Sales first, then by
    /// ascending LureGrade and index. Example: Sales 10 sorts before Sales 4 whatever their grades.
    /// </summary>
    private static int CompareSalesLureData(LureData x, LureData y)
    {
        if (x == null)
        {
            if (y == null) return 0;
            return -1;
        }
        if (y == null) { return 1; }

        if (x.Sales < y.Sales) { return 1; };
        if (x.Sales > y.Sales) { return -1; };
        if (x.LureGrade > y.LureGrade) { return 1; }
        if (x.LureGrade < y.LureGrade) { return -1; }
        if (x.index > y.index) { return 1; }
        if (x.index < y.index) { return -1; }

        return 0;
    }

    public void SortSalesLure()
    {
        lureList.Sort(CompareSalesLureData);
    }

    public void SortBySalesLure()
    {
        List<LureData> work_add = new List<LureData>();
        List<LureData> work_new = new List<LureData>();

        lureList.Sort();

        // After the default sort, each table code reduced modulo 300 picks one sorted entry, so
        // the new order follows LureStoreList_org. lureList must hold at least 49 lures because
        // code 348 reads entry 48, and entries after position 48 are not carried into the rebuilt
        // list.
        for (int i = 0; i < LureStoreList_org.Length; i++)
        {
            int no = LureStoreList_org[i] % 300;
            work_new.Add(lureList[no]);
        }

        // A new list object replaces lureList, so lists taken earlier through Lures keep the old
        // order.
        lureList = new List<LureData>();

        for (int i = 0; i < work_add.Count; i++)
        {
            lureList.Add(work_add[i]);
        }

        for (int i = 0; i < work_new.Count; i++)
        {
            lureList.Add(work_new[i]);
        }
    }

    /// <summary>
    /// アイテムのデータを取得
    /// </summary>
    public ItemData GetItemDataFromID(int id)
    {
        ItemData ld = itemList.Find(l => (int)l.id == id);
        if (ld == null)
        {
            return null;
        }

        return ld;
    }

    /// <summary>
    /// アイテムのデータを取得
    /// </summary>
    public ItemData GetItemDataFromIndex(int index)
    {
        if (itemList.Count <= index) { return null; }
        return itemList[index];
    }

    /// <summary>
    /// アイテム件数を取得
    /// </summary>
    public int GetItemCount()
    {
        return itemList.Count;
    }

    /// <summary>
    /// アイテムの Index を取得
    /// </summary>
    public int GetItemIndex(int id)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (id == (int)itemList[i].id)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// アイテムを追加
    /// </summary>
    public bool AddItemData(ItemData ld)
    {
        // Same merge rule as AddLureData: returns false when Quantity was added to an existing
        // item with this id, and true when ld was inserted and itemList re-sorted by index.
        ItemData item = null;

        bool b = itemList.Exists(d =>
        {
            if (ld.id == d.id)
            {
                item = d;
                return true;
            }
            return false;
        });

        if (b)
        {
            item.Quantity += ld.Quantity;
            return false;
        }
        else
        {
            itemList.Add(ld);
            itemList.Sort(CompareItemData);
        }
        return true;
    }

    /// <summary>
    /// Like AddItemData, except that an existing item's Quantity is overwritten with ld.Quantity
    /// instead of increased; returns true only when ld was inserted.
    /// </summary>
    public bool SetAddItemData(ItemData ld)
    {
        ItemData item = null;

        bool b = itemList.Exists(d =>
        {
            if (ld.id == d.id)
            {
                item = d;
                return true;
            }
            return false;
        });

        if (b)
        {
            item.Quantity = ld.Quantity;
            return false;
        }
        else
        {
            itemList.Add(ld);
            itemList.Sort(CompareItemData);
        }
        return true;
    }

    /// <summary>
    /// アイテムを削除
    /// </summary>
    public ItemData RemoveItemData(ItemData ld)
    {
        // Once ld's id is found, the change acts on ld itself: a Quantity of 1 removes it and sets
        // 0, and any other value drops by one.
        bool b = itemList.Exists(d => ld.id == d.id);

        if (!b) { return null; }

        if (ld.Quantity == 1)
        {
            itemList.Remove(ld);
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= 1;
            return ld;
        }
    }

    /// <summary>
    /// アイテムを削除
    /// </summary>
    public ItemData RemoveItemData(int id, int num)
    {
        ItemData delete_ld = null;

        bool b = itemList.Exists(d =>
        {
            if (id == (int)d.id)
            {
                delete_ld = d;
                return true;
            }

            return false;
        });

        if (!b) { return null; }

        // A Quantity at or below num removes the item and sets its count to 0; otherwise num is
        // subtracted.
        if (delete_ld.Quantity <= num)
        {
            itemList.Remove(delete_ld);
            delete_ld.Quantity = 0;
            return delete_ld;
        }
        else
        {
            delete_ld.Quantity -= num;
            return delete_ld;
        }
    }

    /// <summary>
    /// アイテムを削除(index)
    /// </summary>
    public ItemData RemoveItemDataIndex(int index, int num)
    {
        ItemData ld = null;
        if (itemList.Count <= index) { return null; }

        ld = itemList[index];
        // Here, using up the count also removes the slot, and later items shift down one position.
        if (ld.Quantity <= num)
        {
            itemList.RemoveAt(index);
            ld.Quantity = 0;
            return ld;
        }
        else
        {
            ld.Quantity -= num;
            return ld;
        }
    }

    /// <summary>
    /// アイテムリストを取得
    /// </summary>
    public ItemData[] GetItemList()
    {
        return itemList.ToArray();
    }

    /// <summary>
    /// Clears each list in place, so lists already handed out through Rods, Lines or GetRawRodList
    /// become empty as well.
    /// </summary>
    public void Reset()
    {
        rodList.Clear();
        lineList.Clear();
        lureList.Clear();
        itemList.Clear();
    }

    public void LureListClear()
    {
        lureList.Clear();
    }

}
