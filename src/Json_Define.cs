/*
 * Plain data classes that carry fields by name. UnityJsonDataHeader holds the fields that every
 * Json_ class shares, and each Json_ class inherits them and adds its own. To fill one, call
 * SetHeader for the shared part and then assign the subclass's properties. SetHeader reads the
 * phone number and the language and country settings from global state at call time, so those
 * globals must be ready before it runs. Result_GoogleProfile stands apart and holds only a nested
 * image URL.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout asks the runtime to keep the backing fields of these auto-properties in
/// declaration order when an instance is marshalled.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public class UnityJsonDataHeader
{
    /// <summary>
    /// Every property here is inherited by all the Json_ classes below. In this file only SetHeader
    /// assigns them.
    /// </summary>
    public string comm { get; set; }
    public string facebookid { get; set; }
    public string idfa { get; set; }
    public int userIndex { get; set; }
    public int gamever { get; set; }
    public int gameid { get; set; }
    public long time { get; set; }
    public string phoneNum { get; set; }

    public string countrycode { get; set; }

    public string coCode { get; set; }

    /// <summary>
    /// Copies the seven arguments into the matching properties, then fills phoneNum, countrycode
    /// and coCode itself. A second call overwrites all ten header fields, and no subclass field is
    /// touched.
    /// </summary>
    public void SetHeader(string _comm, string _facebookid, string _idfa, int _userIndex, int _gamever, int _gameid, long _time)
    {
        comm = _comm;
        facebookid = _facebookid;
        idfa = _idfa;
        userIndex = _userIndex;
        gamever = _gamever;
        gameid = _gameid;
        time = _time;
		// Taken from Support.GetPhoneNumber on each call rather than from a parameter, so it
		// reflects whatever that method returns when the header is built.
		phoneNum = Support.GetPhoneNumber();
		
		// GlobalData.AppLanguage indexes GlobalData.LangCode, so it must be a valid index there;
		// for example, AppLanguage 2 picks LangCode[2]. An out-of-range value throws here and
		// coCode is left unassigned.
		countrycode = GlobalData.LangCode[GlobalData.AppLanguage];
		coCode = GlobalData.AppContryCode;
    }
};

public class Result_GoogleProfile
{
	/// <summary>
	/// image stays null until something assigns it, so readers must check it before reading url.
	/// </summary>
	public GoogleProfileData image;
	
	public class GoogleProfileData
	{
		public string url;
	}
}



public class Json_2000 : UnityJsonDataHeader
{
    /// <summary>
    /// SetHeader does not set sIndex, sCoin or chargeStr; like every subclass field in this file,
    /// they must be assigned separately.
    /// </summary>
    public int sIndex { get; set; }
    public int sCoin { get; set; }
	
	public string chargeStr { get; set; }
}

public class Json_2093 : UnityJsonDataHeader
{
    public string hack_msg { get; set; }
}

public class Json_2004 : UnityJsonDataHeader
{
    public string errmsg { get; set; }
}

public class Json_2005 : UnityJsonDataHeader
{
    public int itemindex { get; set; }
    public int itemcount { get; set; }
}

public class Json_2060 : UnityJsonDataHeader
{
    /// <summary>
    /// Grouped by field name: the reward amounts getSC, getBucks and gExp, the fish fields, the
    /// gear fields for rod, line and lure, and int flags and counters.
    /// </summary>
    public int getSC { get; set; }
    public int getBucks { get; set; }

    public int fishid { get; set; }
    public int fishgrade { get; set; }	// 낚은 물고기의 등급(희귀도로 판단) C,B,A,S,X, 돌발적 등급도 존재
	/// <summary>
	/// fishwe is a string here and in Json_6007, while Json_6004, Json_6023, Json_7102 and
	/// Json_7402 declare it float, so code that fills it must match each class's type.
	/// </summary>
	public string fishwe { get; set; }
	public int bigfishFlag { get; set; }
    /// <summary>
    /// Gear indexes are long, while durability and upgrade values are int. Rod and line each carry
    /// an index, durability and upgrade, but the lure carries only an index.
    /// </summary>
    public long rodIndex { get; set; }
    public int rodDur { get; set; }
    public int rodUpgrade { get; set; }
    public long lineIndex { get; set; }
    public int lineDur { get; set; }
    public int lineUpgrade { get; set; }
    public long lureIndex { get; set; }
    public int gExp { get; set; }
    public int mapIndex { get; set; }

    public int reeling { get; set; }

    public int tournamentFlag { get; set; }

    public int powerUPFlag { get; set; }

    public int comboCount { get; set; }

    public int autoswipe { get; set; }
	
	/// <summary>
	/// item408 to item410 sit beside getitem408 to getitem410, one pair per number. Nothing here
	/// links the two sets, so each must be assigned on its own.
	/// </summary>
	public int item408 { get; set; }
	public int item409 { get; set; }
	public int item410 { get; set; }
	
	public int getitem408 { get; set; }
	public int getitem409 { get; set; }
	public int getitem410 { get; set; }

	public int vipable { get; set; }

	/// <summary>
	/// bSuccess is an int rather than a bool, and bIndex is a string while the gear indexes above
	/// are long.
	/// </summary>
	public int bSuccess { get; set; }
	public string bIndex { get; set; }

	public long battleTime { get; set; }

	public long fishprice { get; set; }
}

//2070
public class Json_2070 : UnityJsonDataHeader
{
    public int today { get; set; }
}

//3000
public class Json_3000 : UnityJsonDataHeader
{
    /// <summary>
    /// userid is a long and friend_id a string, so the two identifiers in one payload use different
    /// types.
    /// </summary>
    public long userid { get; set; }
    public string friend_id { get; set; }
    public int today { get; set; }
    public int check { get; set; }
}

//3004
public class Json_3004 : UnityJsonDataHeader
{
    public long userid { get; set; }
}

//3005
public class Json_3005 : UnityJsonDataHeader
{
    public long userid { get; set; }
    public int today { get; set; }
}

//3006
public class Json_3006 : UnityJsonDataHeader
{
    public long userid { get; set; }
    public long pIndex { get; set; }
    public int today { get; set; }
}

//3012
public class Json_3012 : UnityJsonDataHeader
{
    public long userid { get; set; }
    public int today { get; set; }
}

//3014
public class Json_3014 : UnityJsonDataHeader
{
   public int today { get; set; }
}

//4000
public class Json_4000 : UnityJsonDataHeader
{
    public long userid { get; set; }
}

//4002
public class Json_4002 : UnityJsonDataHeader
{
    public int today { get; set; }
    public int region { get; set; } // 0 = ACE , 1 =  WORLD;
}

//4008
public class Json_4008 : UnityJsonDataHeader
{
    public int today { get; set; }
}

//4011
public class Json_4011 : UnityJsonDataHeader
{
    public long mailIndex { get; set; }
}

//4012
public class Json_4012 : UnityJsonDataHeader
{
    public int UTC { get; set; }
}

//4014
public class Json_4014 : UnityJsonDataHeader
{
    public int helpNum { get; set; }
}

//4016
public class Json_4016 : UnityJsonDataHeader
{
    public int fid { get; set; }
}

//4018
public class Json_4018 : UnityJsonDataHeader
{
    public int qIndex { get; set; }
}

//4019
public class Json_4019 : UnityJsonDataHeader
{
    public int mapIndex { get; set; }
}

//5000
public class Json_5000 : UnityJsonDataHeader
{
    public int type { get; set; }
    public int id { get; set; }
    public int rtype { get; set; }
}

//5001
public class Json_5001 : UnityJsonDataHeader
{
    public int type { get; set; }
    public int id { get; set; }
    public int utype { get; set; }

}

//5002
public class Json_5002 : UnityJsonDataHeader
{
    public int type { get; set; }
}

//5003
public class Json_5003 : UnityJsonDataHeader
{
    public int type { get; set; }
    public long rIndex { get; set; }
}

//5004
public class Json_5004 : UnityJsonDataHeader
{
    public int type { get; set; }
    public int rID { get; set; }
    public int btype { get; set; }
    public int bcount { get; set; }
    /// <summary>
    /// today is a public field, not a property, unlike the other members of this class. The same
    /// holds in Json_5005 to Json_5008, Json_5018, Json_6001, Json_6004, Json_6020, Json_6023,
    /// Json_7102 and Json_7402. Any code that reflects over properties only, or fields only,
    /// therefore sees a different member set.
    /// </summary>
    public int today;
	public int shopindex { get; set; }
}

//5005
public class Json_5005 : UnityJsonDataHeader
{
	public int today;
    public int shopindex { get; set; }
    public int itemID { get; set; }
}

//5006
public class Json_5006 : UnityJsonDataHeader
{
    public int today;
	public int type { get; set; }
    public int shopindex { get; set; }
    public int bcount { get; set; }
    public int ucount { get; set; }
}
//5007
public class Json_5007 : UnityJsonDataHeader
{
	public int today;
    public int shopindex { get; set; }
}
//5008
public class Json_5008 : UnityJsonDataHeader
{
	public int today;
    public int shopindex { get; set; }
}

//5009
public class Json_5009 : UnityJsonDataHeader
{
    public int rid { get; set; }
    public int lid { get; set; }
    public int rtype { get; set; }
}

//5010
public class Json_5010 : UnityJsonDataHeader
{
    public long lureIndex { get; set; }
    public string battleIndex { get; set; }
}

//5011
public class Json_5011 : UnityJsonDataHeader
{
    public int rodID { get; set; }
    public int lineID { get; set; }
}

//5018
public class Json_5018 : UnityJsonDataHeader
{
	public int today;
    public int mapIndex { get; set; }
}

//6001
public class Json_6001 : UnityJsonDataHeader
{
	public int today;
    public int qType { get; set; }
    public int qID { get; set; }
    public int qCount { get; set; }
    public int qEnd { get; set; }
    public int qNext { get; set; }
}

//6003
public class Json_6003 : UnityJsonDataHeader
{
    public int item1 { get; set; }
    public int item2 { get; set; }
	public int fishing_type { get; set; }
}

//6004
public class Json_6004 : UnityJsonDataHeader
{
	/// <summary>
	/// Json_6004, Json_6023, Json_7102 and Json_7402 share these reward, fish and gear fields.
	/// Json_6023 and Json_7402 add fishGrade and fishBig, and Json_7102 and Json_7402 add mapNum.
	/// </summary>
	public int today;
    public int getSC { get; set; }
    public int getBucks { get; set; }
    public int fishid { get; set; }
    public float fishwe { get; set; }
    public long rodIndex { get; set; }
    public int rodDur { get; set; }
    public long lineIndex { get; set; }
    public int lineDur { get; set; }
    public int gExp { get; set; }

    ///////////보상아이템추가
    public int get408 { get; set; }
    /// <summary>
    /// get408 to get410 correspond by number to Json_2060's getitem408 to getitem410 but use
    /// shorter names.
    /// </summary>
    public int get409 { get; set; }
    public int get410 { get; set; }

    public int gauge { get; set; }
}

//6023
public class Json_6023 : UnityJsonDataHeader
{
	public int today;
	public int getSC { get; set; }
	public int getBucks { get; set; }
	public int fishid { get; set; }
	public float fishwe { get; set; }
	public long rodIndex { get; set; }
	public int rodDur { get; set; }
	public long lineIndex { get; set; }
	public int lineDur { get; set; }
	public int gExp { get; set; }

	///////////보상아이템추가
	public int get408 { get; set; }
	public int get409 { get; set; }
	public int get410 { get; set; }

	public int gauge { get; set; }
	
	/// <summary>
	/// These two members set this class apart from Json_6004. fishGrade differs in casing from
	/// Json_2060's fishgrade, which matters wherever names are matched case-sensitively.
	/// </summary>
	public int fishGrade { get; set; }
	public int fishBig { get; set; }
}
//6005
public class Json_6005 : UnityJsonDataHeader
{
    public int getSC { get; set; }
    public int use416 { get; set; }
}

//6006
public class Json_6006 : UnityJsonDataHeader
{
    public int fishid { get; set; }
}

//6024
public class Json_6024 : UnityJsonDataHeader
{
	public int fishid { get; set; }
}

//6007
public class Json_6007 : UnityJsonDataHeader
{
    /// <summary>
    /// Both values are strings here, unlike the int fishid of Json_6006 and Json_6024.
    /// </summary>
    public string fishid { get; set; }
    public string fishwe { get; set; }
}

//6009
public class Json_6009 : UnityJsonDataHeader
{
    public long rIndex { get; set; }
    public long nrIndex { get; set; }
    /// <summary>
    /// The rod and line index and durability pairs have the same names and types as in Json_2060.
    /// </summary>
    public long rodIndex { get; set; }
    public int rodDur { get; set; }
    public long lineIndex { get; set; }
    public int lineDur { get; set; }
}

//6013
public class Json_6013 : UnityJsonDataHeader
{
    /// <summary>
    /// useItem is a public field with no property counterpart.
    /// </summary>
    public int useItem;
}

//6020
public class Json_6020 : UnityJsonDataHeader
{
   public int today;
   public int qID { get; set; }
   public int qCount { get; set; }
   public int qEnd { get; set; }
}

//7101
public class Json_7101 : UnityJsonDataHeader
{
	public int mapNum;
}

//7102
public class Json_7102 : UnityJsonDataHeader
{
   public int today;
   public int getSC { get; set; }
   public int getBucks { get; set; }
   public int fishid { get; set; }
   public float fishwe { get; set; }
   public long rodIndex { get; set; }
   public int rodDur { get; set; }
   public long lineIndex { get; set; }
   public int lineDur { get; set; }
   public int gExp { get; set; }

   ///////////보상아이템추가
   public int get408 { get; set; }
   public int get409 { get; set; }
   public int get410 { get; set; }

   public int gauge { get; set; }

   /// <summary>
   /// mapNum is a property here, but a public field in Json_7101, Json_7103 and Json_7104.
   /// </summary>
   public int mapNum { get; set; }
}

//7402
public class Json_7402 : UnityJsonDataHeader
{
	public int today;
	public int getSC { get; set; }
	public int getBucks { get; set; }
	public int fishid { get; set; }
	public float fishwe { get; set; }
	public long rodIndex { get; set; }
	public int rodDur { get; set; }
	public long lineIndex { get; set; }
	public int lineDur { get; set; }
	public int gExp { get; set; }

	///////////보상아이템추가
	public int get408 { get; set; }
	public int get409 { get; set; }
	public int get410 { get; set; }

	public int gauge { get; set; }

	public int mapNum { get; set; }
	
	public int fishGrade { get; set; }
	public int fishBig { get; set; }
}

/// <summary>
/// Json_7103, Json_7104 and Json_7105 add only public fields and no properties of their own.
/// </summary>
public class Json_7103 : UnityJsonDataHeader
{
   public int mapNum;
}

public class Json_7104 : UnityJsonDataHeader
{
   public int mapNum;
   public int type;
}

public class Json_7105 : UnityJsonDataHeader
{
   public int type;
}
