/// <summary>
/// Reply to 6006/6024, a fish ranking: one entry per player with the best weight of that fish.
/// </summary>
public class Result_6006 : Result_JsonBase
{
    public class Result_6006_Data
    {
        public Result_6006_Data(string mUserid, string mFirstname, string mFishrecord, string mSo_userid, int mSoType)
        {
            userid = mUserid;
            firstname = mFirstname;
            fishrecord = mFishrecord;
            so_userid = mSo_userid;
            soType = mSoType;
        }

        /// <summary>
        /// Facebook id in text; so_userid and soType give the social account (soType 2 is
        /// Google).
        /// </summary>
        public string userid { get; set; }
        /// <summary>
        /// The player's nickname.
        /// </summary>
        public string firstname { get; set; }
        /// <summary>
        /// Weight as a number in text.
        /// </summary>
        public string fishrecord { get; set; }
        public string so_userid { get; set; }
        public int soType { get; set; }
    }
}
