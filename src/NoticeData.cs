/*
 * Holds one notice: its index, body and redirect URLs, an action code, start and end times, and
 * display flags. Both constructors start bIsShow and bIsNoMoreToday as false. The default
 * constructor uses empty strings rather than null for the URLs.
 */
using UnityEngine;

public class NoticeData{

    public string bodyURL = null;
    public int nIndex = 0;
    public int action;
    public string redirectURL = null;
    public bool bIsShow = false;
    public bool bIsNoMoreToday = false;
    public long stTime;
    public long endTime;

    public NoticeData()
    {
        nIndex          = 0;
        bodyURL         = string.Empty;
        action          = 0;
        redirectURL     = string.Empty;
        bIsShow         = false;
        bIsNoMoreToday  = false;
        stTime = 0;
        endTime = 0;
    }

    public NoticeData(int index, string bUrl, int rAction, string rURL, long sTime, long eTime)
    {
        nIndex = index;
        bodyURL = bUrl;
        action = rAction;
        redirectURL = rURL;
        bIsShow = false;
        bIsNoMoreToday = false;
        stTime = sTime;
        endTime = eTime;
    }
}
