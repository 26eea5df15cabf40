/// <summary>
/// Reply to 6020, quest progress: the balances, level and experience, item counts, friendship
/// points and energy after the change.
/// </summary>
public class Result_6020 : Result_JsonBase
{
    public Result_6020_Data data;

    public class Result_6020_Data
    {
        public int SC;
        public int bucks;
        public int myLv;
        public int uExp;
        public int nextExp;
        public int totalExp;
        public int item408;
        public int item409;
        public int item410;
        public int fPoint;
        public int myEnergy;
        public long myEnergyTime;
    }
}
