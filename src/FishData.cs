/*
 * Holds one fish's stats as anti-cheat obscured values that convert implicitly to int and float.
 * Size and Power wrap private obscured fields, and Fishname looks up the name by id on every read.
 * CloneData copies stats onto another instance.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class FishData : MonoBehaviour 
{
	public ObscuredInt id;
	public ObscuredInt index;
	public ObscuredInt level;
	public ObscuredFloat str;
	public ObscuredFloat ccStr;
	public ObscuredFloat hp;
	public ObscuredFloat baseSize;
	public ObscuredFloat priceRatio;
	public ObscuredFloat recover;
	public ObscuredFloat speed;
	public ObscuredFloat guard;
	public ObscuredFloat scale = 0.4f;
	public GameObject prefabObject;
	
	public string Fishname
	{
		get {
			return RF2UI_Control.instance().m_UI_SystemFont.getFishName( id ); 
		}
	}
	
	public ObscuredFloat fullHp;
	public string prefabPath;
	private ObscuredFloat curSize;
	
	public float Size
	{
		get
		{
			return curSize;
		}
		set
		{
			curSize = value;
		}
	}
	
	private ObscuredFloat curPower;
	
	public float Power
	{
		get
		{
			return curPower;
		}
		set
		{
			curPower = value;
		}
	}

	public ObscuredInt dailyRType;
	public ObscuredInt dailyRValue;

	/// <summary>
	/// Power, prefabPath and the daily reward fields are not copied, so the clone keeps its own
	/// values for them.
	/// </summary>
	public void CloneData( FishData clone )
	{
		clone.id = this.id;
		clone.index = this.index;
		clone.level = this.level;
		clone.str = this.str;
		clone.hp = this.hp;
		clone.baseSize = this.baseSize;
		clone.priceRatio = this.priceRatio;
		clone.recover = this.recover;
		clone.speed = this.speed;
		clone.guard = this.guard;
		clone.scale = this.scale;
		clone.prefabObject = this.prefabObject;
		clone.Size = this.curSize;
		clone.ccStr = this.ccStr;
		clone.fullHp = this.fullHp;
	}
}
