/// <summary>
/// Reply to 5007, a map purchase: the open state of every map (map0 to map6 normal, map7 to
/// map13 expert) and the bucks left.
/// </summary>
public class Result_5007 : Result_JsonBase
{
    public Result_5007_Data data = new Result_5007_Data();

    public class Result_5007_Data
    {
        public int map0 { get; set; }
        public int map1 { get; set; }
        public int map2 { get; set; }
        public int map3 { get; set; }
        public int map4 { get; set; }
        public int map5 { get; set; }
        public int map6 { get; set; }
        public int map7 { get; set; }
        public int map8 { get; set; }
        public int map9 { get; set; }
        public int map10 { get; set; }
        public int map11 { get; set; }
        public int map12 { get; set; }
        public int map13 { get; set; }
        public int bucks { get; set; }
    }
}
