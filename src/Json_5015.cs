/*
 * Data shapes for the gacha draw exchange. GotchaResultInner holds the drawn items plus updated
 * balances and free-draw times, which GotchaUI applies and GotchaResultUI displays. Json_5015
 * reads GotchaUI.Instance in its constructor, so the draw type must be set before it is built;
 * free is sent only for NORMAL and SPECIAL.
 */
using UnityEngine;
using System.Collections.Generic;
public class GotchaResultInner {
	public List<Result_5015_Inner_Inner> items;
	public int SC;
	public int bucks;
	public int pPoint;
	public long t1000_time;
	public long t1001_time;
	public int gaPoint;
	public int token;
	
	public class Result_5015_Inner_Inner {
		public int gacha_get_id;
		public int gacha_get_value;
		public string gacha_get_name;
		public long gacha_get_index;
	}
}
public class Json_5015 : UnityJsonDataHeader {
	public int shopindex;
	public int today;
	public int free;

	public Json_5015() {
		shopindex = (int)GotchaUI.Instance.currentGotchaType;
		today = RF2Facebook_Json.nowDateToInt();
		if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.NORMAL || GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.SPECIAL)
		{
			free = GotchaUI.Instance.m_bIsFree;
		}
		else{
			free = 0;
		}
	}
}
public class Result_5015 : Result_JsonBase {
	public GotchaResultInner data;
}
public class Result_5019 : Result_JsonBase{
	public GotchaResultInner data;
}
