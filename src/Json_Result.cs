/*
 * Plain data classes for replies. Each Result_ class inherits ret and error from Result_JsonBase
 * and adds a nested data object, an array of entries, or nothing. Every class that declares a data
 * field creates it in a field initializer, except Result_90, so data is non-null on a new instance
 * and its numbers read zero until filled. Result_3005, Result_3007 and Result_3011 instead expose
 * a GetData array that SetData fills. Result_7100, Result_7200 and Result_7103 declare a nested
 * data type but no field of it on the outer class.
 */
using System.Runtime.InteropServices;
using UnityEngine;


[StructLayout(LayoutKind.Sequential)]
public class Result_JsonBase
{
    /// <summary>
    /// ret and error are the only members every reply class in this file shares.
    /// </summary>
    public int ret { get; set; }
    public int error { get; set; }
}

public class Result_90: Result_JsonBase
{
    /// <summary>
    /// This data field has no initializer, so it stays null until assigned.
    /// </summary>
    public Result_90_Data data;

    public class Result_90_Data
    {
        public long start_time;
        public long end_time;
        public string server_msg;
        public string server_long_msg;
        public string URL;
    }
}

public class Result_2040 : Result_JsonBase
{
    public void Log()
    {
        
    }
}

public class Result_7100 : Result_JsonBase
{
	/// <summary>
	/// Result_7100 holds no field of this type, so an instance of Result_7100 itself carries only
	/// ret and error.
	/// </summary>
	public class Result_7100_Data
	{		
		/// <summary>
		/// The data class holds a field of its own type, left null until filled.
		/// </summary>
		public Result_7100_Data data;
		
        public int tIndex { get; set; }
        public int tMap { get; set; }
        public int tFIsh { get; set; }
        public int tType { get; set; }
		
        /// <summary>
        /// Start and end times are strings here, while Result_90_Data carries them as long.
        /// </summary>
        public string tStTime { get; set; }
        public string tEndTime { get; set; }
	}
	
    public void Log()
    {
    }
}

public class Result_7200 : Result_JsonBase
{
	/// <summary>
	/// Same members as Result_7100_Data but a distinct type, so instances of one cannot be used as
	/// the other.
	/// </summary>
	public class Result_7200_Data
	{		
		/// <summary>
		/// As in Result_7100_Data, this field is of the class's own type and starts null, so any
		/// data.data chain ends at the first unset level.
		/// </summary>
		public Result_7200_Data data;
		
        public int tIndex { get; set; }
        public int tMap { get; set; }
        public int tFIsh { get; set; }
        public int tType { get; set; }
		
        public string tStTime { get; set; }
        public string tEndTime { get; set; }
	}
	
    public void Log()
    {
    }
}

public class Result_7106 : Result_JsonBase
{
    public void Log()
    {
    }
}

public class Result_7101 : Result_JsonBase
{

}

public class Result_7103 : Result_JsonBase
{
    public void Log()
    {
    }
	
	public class Result_7103_Data
	{		
		/// <summary>
		/// The only member is a field of the class's own type, null until assigned.
		/// </summary>
		public Result_7103_Data data;
	}
}
public class Result_7104 : Result_JsonBase
{
    public void Log()
    {
     
    }
}

public class Result_7105 : Result_JsonBase
{
    public void Log()
    {
      
    }
}

public class Result_7102 : Result_JsonBase
{
    /// <summary>
    /// Created with the instance, so data is never null on a new Result_7102, but itemAmount inside
    /// it is null until assigned.
    /// </summary>
    public Result_7102_Data data = new Result_7102_Data();

    public void Log()
    {
    }

    public class Result_7102_Data
    {
        public int myLv { get; set; }
        public int uExp { get; set; }
        public int nExp { get; set; }
        public int tExp { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }
        public int album { get; set; }
        /// <summary>
        /// itemAmount is a field with no initializer, not a property. item408 to item410 below are
        /// separate counts beside it.
        /// </summary>
        public int[] itemAmount;

        public int item408 { get; set; }
        public int item409 { get; set; }
        public int item410 { get; set; }

        public int myEnergy { get; set; }
        /// <summary>
        /// Typed object, so its runtime type depends on what is assigned, and readers must cast or
        /// convert it before use.
        /// </summary>
        public object myEnergyTime { get; set; }

        public float myScore { get; set; }
        public int myRank { get; set; }
        public int worldRank { get; set; }
    }
}

public class Result_7402 : Result_JsonBase
{
    /// <summary>
    /// Result_7402_Data repeats every Result_7102_Data member and adds rivalRank, rivalPoint and
    /// curRivalPoint. The two are separate types, not base and derived, so a change to one must be
    /// copied to the other by hand.
    /// </summary>
    public Result_7402_Data data = new Result_7402_Data();

    public class Result_7402_Data
    {
        public int myLv { get; set; }
        public int uExp { get; set; }
        public int nExp { get; set; }
        public int tExp { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }
        public int album { get; set; }
        public int[] itemAmount;

        public int item408 { get; set; }
        public int item409 { get; set; }
        public int item410 { get; set; }

        public int myEnergy { get; set; }
        public object myEnergyTime { get; set; }

        public float myScore { get; set; }
        public int myRank { get; set; }
        public int worldRank { get; set; }
        public int rivalRank	{ get; set; }
        public int rivalPoint	{ get; set; }
        public int curRivalPoint	{ get; set; }
    }
}
public class Result_2000 : Result_JsonBase
{
    public Result_2000_Data data = new Result_2000_Data();

    public void Log()
    {
    }

    public class Result_2000_Data
    {
        public int coin { get; set; }
    }
}

public class Result_2003 : Result_JsonBase
{
    public Result_2003_Data data = new Result_2003_Data();

    public void Log()
    {
    }

    public class Result_2003_Data
    {
        public int userIndex { get; set; }
    }
}

public class Result_2010 : Result_JsonBase
{
    public Result_2010_Data data = new Result_2010_Data();

    public void Log()
    {
    }

    public class Result_2010_Data
    {
        public int adStatus { get; set; }
        public int access { get; set; }
        public int fbStatus { get; set; }
        public int curServerVer { get; set; }
    }
}

public class Result_2020 : Result_JsonBase
{
    public Result_2020_Data data = new Result_2020_Data();

    public void Log()
    {
    }

    public class Result_2020_Data
    {
        public int adStatus { get; set; }

        public int freeBucks { get; set; }
        public int adTime { get; set; }
    }
}

public class Result_2030 : Result_JsonBase
{
    public Result_2030_Data data = new Result_2030_Data();

    public void Log()
    {
    }

    public class Result_2030_Data
    {
        public int bucks { get; set; }
    }
}

public class Result_2070 : Result_JsonBase
{
    public Result_2070_Data data = new Result_2070_Data();

    public void Log()
    {
    }

    public class Result_2070_Data
    {
        public int mailCount { get; set; }
        public int fInviteCount { get; set; }
        public int fMessageCount { get; set; }
    }
}

////////////3004
public class Result_3004 : Result_JsonBase
{
    public Result_3004_Data data = new Result_3004_Data();

    public void Log()
    {
    }

    public class Result_3004_Data
    {
        public int fPoint { get; set; }
        public int getID { get; set; }
        public int getValue { get; set; }
        public int SC { get; set; }
        public int bucks { get; set; }

        public int item408 { get; set; }
        public int item409 { get; set; }
        public int item410 { get; set; }
    }
}

public class Result_3005 : Result_JsonBase
{
    /// <summary>
    /// getCount is separate from GetData. SetData does not update it, so it can differ from
    /// GetData.Length.
    /// </summary>
    public int getCount { get; set; }
    
    /// <summary>
    /// Null until SetData runs or something assigns it.
    /// </summary>
    public Result_3005_Data[] GetData;
	
	public class Result_3005_Data
	{
		/// <summary>
		/// Defaults are 0 for pIndex, socialID and endTime and an empty sender, with -1 for
		/// socialType and the string "-1" for socialID2.
		/// </summary>
		public Result_3005_Data()
		{
			pIndex = 0;
			sender = string.Empty;
			socialID = 0;
			endTime = 0;
			socialID2 = "-1";	
			socialType = -1;
		}
		
		public Result_3005_Data(long mPindex, string mSender, long mSocialID, long mEndTime, string mSocialID2, int mSocialType)
		{
			pIndex = mPindex;
			sender = mSender;
			socialID = mSocialID;
			endTime = mEndTime;
			socialID2 = mSocialID2;
			socialType = mSocialType;
		}
		
		
		public long pIndex { get; set; }
		public string sender { get; set; }
		public long socialID { get; set; }
		public long endTime { get; set; }
		public string socialID2 { get; set; }
		public int socialType { get; set; }
	}

	/// <summary>
	/// Builds a new array of the same length. At each step the instance created first is
	/// overwritten by the caller's element, so the array itself is new but every element is shared
	/// with _getData, and a change made through either is seen by both. An empty input gives an
	/// empty array, null elements stay null, and a null input throws on Length before GetData
	/// changes.
	/// </summary>
	public void SetData(Result_3005_Data[] _getData)
	{
		GetData = new Result_3005_Data[_getData.Length];
		for (int i = 0; i < _getData.Length; ++i)
		{
			GetData[i] = new Result_3005_Data();
			GetData[i] = _getData[i];
		}
	}

    public void Log()
    {
    }
}



public class Result_3006 : Result_JsonBase
{
    public Result_3006_Data data = new Result_3006_Data();

    public void Log()
    {
    }

    public class Result_3006_Data
    {
        public int getItem { get; set; }
        public int getCount { get; set; }
        public int SC { get; set; }
        public int energy { get; set; }
        public int coin { get; set; }
    }
}

public class Result_3007 : Result_JsonBase
{
    /// <summary>
    /// Null until SetData runs or something assigns it.
    /// </summary>
    public Result_3007_Data[] GetData;

	public class Result_3007_Data
	{
		public Result_3007_Data()
		{
			friendid = 0;
			username = string.Empty;
			userLv = 0;
			totalExp = 0;
			message = 0;
		}
		
		public Result_3007_Data(long mFriendid, string mName, int mUserLv, int mToExp, int mMes)
		{
			friendid = mFriendid;
			username = mName;
			userLv = mUserLv;
			totalExp = mToExp;
			message = mMes;
		}
		
		
		public long friendid { get; set; }
		public string username { get; set; }
		public int userLv { get; set; }		
		public int totalExp { get; set; }
		public int message { get; set; }
	}
	
	/// <summary>
	/// Copies in the same way as Result_3005.SetData: a new array whose elements are the caller's
	/// objects.
	/// </summary>
	public void SetData(Result_3007_Data[] _getData)
	{
		GetData = new Result_3007_Data[_getData.Length];
		for (int i = 0; i < _getData.Length; ++i)
		{
			GetData[i] = new Result_3007_Data();
			GetData[i] = _getData[i];
		}
	}
	
    public void Log()
    {
    }
}

/// <summary>
/// Result_3011_Data has exactly the members of Result_3007_Data but is a distinct type, so an array
/// of one cannot be passed to the other's SetData.
/// </summary>
public class Result_3011 : Result_JsonBase
{
    public Result_3011_Data[] GetData;
	
	public class Result_3011_Data
	{
		public Result_3011_Data()
		{
			friendid = 0;
			username = string.Empty;
			userLv = 0;
			totalExp = 0;
			message = 0;
		}
		
		public Result_3011_Data(long mFriendid, string mName, int mUserLv, int mToExp, int mMes)
		{
			friendid = mFriendid;
			username = mName;
			userLv = mUserLv;
			totalExp = mToExp;
			message = mMes;
		}
		
		public long friendid { get; set; }
		public string username { get; set; }
		public int userLv { get; set; }		
		public int totalExp { get; set; }
		public int message { get; set; }
	}
	
	public void SetData(Result_3011_Data[] _getData)
	{
		GetData = new Result_3011_Data[_getData.Length];
		for (int i = 0; i < _getData.Length; ++i)
		{
			GetData[i] = new Result_3011_Data();
			GetData[i] = _getData[i];
		}
	}
	
    public void Log()
    {
    }
}


//////3012
public class Result_3012 : Result_JsonBase
{
    public Result_3012_Data data = new Result_3012_Data();

    public void Log()
    {
    }

    public class Result_3012_Data
    {
        public int inviteCount { get; set; }
        public int todayInviteCount { get; set; }
        public int fPoint { get; set; }
    }
}
