/*
 * Response shape with one player's index, nickname, level, bucks, SC and lastCon string.
 */
using UnityEngine;

public class Result_4021 : Result_JsonBase
{
    public Result_4021_Inner data;

    public class Result_4021_Inner
    {
        public int userindex;
        public string nickName;
        public int userLv;
        public int bucks;
        public int SC;
        public string lastCon;
    }
}
