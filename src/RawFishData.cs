/*
 * Serializable record of one fish's stats, with ints and floats held in obscured anti-cheat types.
 * Size and Power wrap private obscured fields, Fishname is looked up by id through the UI's system
 * font, and CloneData copies the stat fields into a FishData.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class RawFishData
{
    public ObscuredInt id = 0;
    public ObscuredInt index = 0;
    public ObscuredInt level = 0;
    public ObscuredFloat str = 0;
    public ObscuredFloat ccStr = 0;
    public ObscuredFloat hp = 0;
    public ObscuredFloat baseSize = 0;
    public ObscuredFloat priceRatio = 0;
    public ObscuredFloat recover = 0.0f;

    public ObscuredFloat speed = 0.0f;
    public ObscuredFloat guard = 0.0f;
    public string prefabPath;

    public ObscuredFloat scale = 0.4f;
    /// <summary>
    /// Resolved on each read, so RF2UI_Control's instance must be available whenever the name is
    /// read.
    /// </summary>
    public string Fishname
    {
        get
        {
            return RF2UI_Control.instance().m_UI_SystemFont.getFishName(id);
        }
    }

    private ObscuredFloat curSize = 0;
    public float Size
    {
        get { return curSize; }
        set { curSize = value; }
    }

    private ObscuredFloat curPower = 0;
    public float Power
    {
        get { return curPower; }
        set { curPower = value; }
    }

    public string name;

    public Vector3 preViewRotation = Vector3.zero;
    public Vector3 preViewScale = Vector3.zero;

    public Vector3 fishAlbumPosition = Vector3.zero;
    public Vector3 fishAlbumRotation = Vector3.zero;
    public Vector3 fishAlbumScale = Vector3.zero;





	public ObscuredInt dailyRType = 0;
	public ObscuredInt dailyRVaule = 0;

    /// <summary>
    /// Copies the stat fields, prefab path and daily values. Name, the preview and album vectors
    /// and Power are not copied, so the target keeps its own.
    /// </summary>
    public void CloneData(FishData clone)
    {
        clone.id = id;
        clone.index = index;
        clone.level = level;
        clone.str = str;
        clone.hp = hp;
        clone.baseSize = baseSize;
        clone.priceRatio = priceRatio;
        clone.recover = recover;
        clone.speed = speed;
        clone.guard = guard;
        clone.scale = scale;
        clone.Size = curSize;
        clone.ccStr = ccStr;
        clone.prefabPath = prefabPath;
		clone.dailyRType = dailyRType;
		// dailyRVaule lands in the target's dailyRValue.
		clone.dailyRValue = dailyRVaule;
    }
}
