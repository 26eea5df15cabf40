/*
 * Keeps audio, reel placement and input options on a scene component reached through a lazily
 * found singleton. The values are loaded and saved through FileIO.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


public class SettingData : MonoBehaviour {

    public float musicVolume;
    public float soundVolume;

	public float reelPosX;
	public float reelPosY;
	public float reelScale;
    public int reelPosType;
	public int handleWay;
	public int reelSkinType;
	public int vibration;
	public int replay;

    private static SettingData inst = null;
    public static SettingData Instance()
    {
        // The search runs only while inst is null. With no SettingData in the scene, Instance
        // returns null and searches again on the next call.
        if(inst == null)
        {
            inst = FindObjectOfType(typeof(SettingData)) as SettingData;
        }
        return inst;
    }

    public void LoadData()
    {
        // When OptionLoad reports failure, defaults are assigned and written out at once.
        if (!FileIO.Instance().OptionLoad())
        {
            musicVolume = 1.0f;
            soundVolume = 1.0f;
            reelPosX = 0.0f;
            reelPosY = -280.0f;
            reelScale = 0.9f;
            reelPosType = 0;
            handleWay = 1;
            reelSkinType = 0;
            vibration = 1;
            replay = 0;
            FileIO.Instance().OptionSave();
        }
        // Reel Y position and scale are reset to -280 and 0.9 after every load, so saved values
        // for them never outlast LoadData.
        reelPosY = -280.0f;
        reelScale = 0.9f;
    }
    public void SaveData()
    {
        FileIO.Instance().OptionSave();
    }
}
