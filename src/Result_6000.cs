/// <summary>
/// Reply to 6000, the quest sync: the main quest (q0) and the map quests qm0 to qm13, each with
/// its id, progress count, reward id and reward count.
/// </summary>
public class Result_6000 : Result_JsonBase
{
    /// <summary>
    /// Created together with the reply object, so before anything fills it every field reads 0
    /// rather than data being null.
    /// </summary>
    public Result_6000_Data data = new Result_6000_Data();

    /// <summary>
    /// Holds one flat set of fields per quest instead of a list: the prefix names the quest and the
    /// suffix the value, four values per quest, for 15 quests and 60 fields in all. Adding a map
    /// quest means adding all four fields under the next qm prefix.
    /// </summary>
    public class Result_6000_Data
    {
        /// <summary>
        /// cnt is the progress count, and rewardid with rewardcnt give the item and amount paid on
        /// completion; for example q0cnt and q0rewardcnt belong to the main quest only.
        /// </summary>
        public int q0id { get; set; }
        public int q0cnt { get; set; }
        public int q0rewardid { get; set; }
        public int q0rewardcnt { get; set; }
        /// <summary>
        /// Map quests run from qm0 to qm13, each with the same four fields as q0.
        /// </summary>
        public int qm0id { get; set; }
        public int qm0cnt { get; set; }
        public int qm0rewardid { get; set; }
        public int qm0rewardcnt { get; set; }
        public int qm1id { get; set; }
        public int qm1cnt { get; set; }
        public int qm1rewardid { get; set; }
        public int qm1rewardcnt { get; set; }
        public int qm2id { get; set; }
        public int qm2cnt { get; set; }
        public int qm2rewardid { get; set; }
        public int qm2rewardcnt { get; set; }
        public int qm3id { get; set; }
        public int qm3cnt { get; set; }
        public int qm3rewardid { get; set; }
        public int qm3rewardcnt { get; set; }
        public int qm4id { get; set; }
        public int qm4cnt { get; set; }
        public int qm4rewardid { get; set; }
        public int qm4rewardcnt { get; set; }
        public int qm5id { get; set; }
        public int qm5cnt { get; set; }
        public int qm5rewardid { get; set; }
        public int qm5rewardcnt { get; set; }
        public int qm6id { get; set; }
        public int qm6cnt { get; set; }
        public int qm6rewardid { get; set; }
        public int qm6rewardcnt { get; set; }
        public int qm7id { get; set; }
        public int qm7cnt { get; set; }
        public int qm7rewardid { get; set; }
        public int qm7rewardcnt { get; set; }
        public int qm8id { get; set; }
        public int qm8cnt { get; set; }
        public int qm8rewardid { get; set; }
        public int qm8rewardcnt { get; set; }
        public int qm9id { get; set; }
        public int qm9cnt { get; set; }
        public int qm9rewardid { get; set; }
        public int qm9rewardcnt { get; set; }
        public int qm10id { get; set; }
        public int qm10cnt { get; set; }
        public int qm10rewardid { get; set; }
        public int qm10rewardcnt { get; set; }
        public int qm11id { get; set; }
        public int qm11cnt { get; set; }
        public int qm11rewardid { get; set; }
        public int qm11rewardcnt { get; set; }
        public int qm12id { get; set; }
        public int qm12cnt { get; set; }
        public int qm12rewardid { get; set; }
        public int qm12rewardcnt { get; set; }
        public int qm13id { get; set; }
        public int qm13cnt { get; set; }
        public int qm13rewardid { get; set; }
        public int qm13rewardcnt { get; set; }
    }
}
