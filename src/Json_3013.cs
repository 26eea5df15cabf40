/*
 * Request and reply for sending presents to all friends. Json_3013 stamps today's nowDateToInt
 * value when built, and Result_3013 carries point and send counts back.
 */
using System;
//-------------------------------------------------------
// 설정
//-------------------------------------------------------
public class Json_3013 : UnityJsonDataHeader
{
    public int today;

    public Json_3013()
    {
        today = RF2Facebook_Json.nowDateToInt();
    }
}

[Serializable]
public class Result_3013 : Result_JsonBase 
{
    public class Result_3013_Data
    {
        public int fPoint;
        public int sendCount;
        public int fPointNow;
        public int sendCountNow;
    }
    public Result_3013_Data data;
}
