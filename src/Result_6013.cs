/// <summary>
/// Reply to 6013, using an item: the item used and the counts of items 408 and up.
/// </summary>
public class Result_6013 : Result_JsonBase
{
    public int itemIndex { get; set; }
    public int[] itemAmounts;
}
