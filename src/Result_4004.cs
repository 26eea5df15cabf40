using System.Collections.Generic;

/// <summary>
/// Reply to 4004: a list of entries, each an index and an amount.
/// </summary>
public class Result_4004 : Result_JsonBase
{
    /// <summary>
    /// Filled by SetData; null until then.
    /// </summary>
    public List<Result_4004_Data> GetData;

    public class Result_4004_Data
    {
        public Result_4004_Data(int mPindex, int mAmount)
        {
            pIndex = mPindex;
            amount = mAmount;
        }

        public int pIndex { get; set; }
        public int amount { get; set; }
    }

    /// <summary>
    /// Copies the list, so later changes to the list passed in do not reach GetData. The entries
    /// themselves are shared.
    /// </summary>
    public void SetData(List<Result_4004_Data> _getData)
    {
        GetData = new List<Result_4004_Data>(_getData);
    }
}
