/// <summary>
/// Random helpers over the game's WELL512 generator.
/// </summary>
public static class ExtRandom<T>
{
    /// <summary>
    /// One element of the array, each with the same odds.
    /// </summary>
    public static T Choice(T[] items)
    {
        return items[WellRandom.Well512.Next(0, items.Length)];
    }

    /// <summary>
    /// True with odds count in total, e.g. Chance(250, 1000) is true a quarter of the time.
    /// </summary>
    public static bool Chance(int count, int total)
    {
        return WellRandom.Well512.Next(0, total) < count;
    }
}
