/// <summary>
/// Reply to 6002, the fish album: the best recorded weight of each fish caught.
/// </summary>
public class Result_6002 : Result_JsonBase
{
    public class Result_6002_Data
    {
        public Result_6002_Data(long mFishid, string mFishrecord)
        {
            fishid = mFishid;
            fishrecord = mFishrecord;
        }

        public long fishid { get; set; }
        /// <summary>
        /// Weight as the server sends it, a number in text.
        /// </summary>
        public string fishrecord { get; set; }
    }
}
