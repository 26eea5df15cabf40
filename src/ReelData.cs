/*
 * Holds per-reel stats and bonus values on a Unity component. Its only logic is a display-name
 * lookup keyed by id.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;

public class ReelData : MonoBehaviour {

    
    public int id;
    public string ReelName;
    public int bucks;
    public int mainTarget;
    public float targetPercent;

    public int powerPlus;
    public int tensionPlus;
    public float flickActionPlus;
    public float flickTimePlus;
    public float reelPerfPlus;
    public float expGetPlus;
    private int sales;
    public ObscuredLong longIndex;

    public int Sales
    {
        get
        {
            return sales;
        }
        set
        {
            sales = value;
        }
    }

    /// <summary>
    /// Ignores ReelName and resolves the name from id through m_UI_SystemFont on every read, so id
    /// must be set first.
    /// </summary>
    public string ReelName_lang
    {
        get
        {
            return RF2UI_Control.instance().m_UI_SystemFont.getReelName(id);
        }
    }
}
