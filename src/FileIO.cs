using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Reads the game's data tables from Resources and keeps the option settings and achievement
/// counters in files under Application.persistentDataPath.
/// </summary>
public class FileIO
{
    const string OPTION_FILE = "option.dat";
    const string ACHIVEMENT_FILE = "achivement.dat";

    static FileIO inst = null;
    public static FileIO Instance()
    {
        if (inst == null)
        {
            inst = new FileIO();
        }
        return inst;
    }

    /// <summary>
    /// Per-language table: path is the folder, and the file is named after the current language,
    /// e.g. "Data/Help/" reads "Data/Help/En" while AppLanguage is 1.
    /// </summary>
    public Dictionary<string, object> loadJsonData(string path)
    {
        return loadJsonDataTxt(path + GlobalData.langStrPath[GlobalData.AppLanguage]);
    }

    /// <summary>
    /// Table that is the same in every language, read from the exact resource path. A table that
    /// is not among the resources reads as empty.
    /// </summary>
    public Dictionary<string, object> loadJsonDataTxt(string path)
    {
        TextAsset textFiles = Resources.Load(path) as TextAsset;
        if (textFiles == null)
        {
            Debug.Log("FileIO table missing: " + path);
            return new Dictionary<string, object>();
        }
        return Facebook.MiniJSON.Json.Deserialize(textFiles.text) as Dictionary<string, object>;
    }

    /// <summary>
    /// Writes the SettingData fields in declaration order.
    /// </summary>
    public void OptionSave()
    {
        SettingData setting = SettingData.Instance();
        using (BinaryWriter writer = new BinaryWriter(File.Create(FilePath(OPTION_FILE))))
        {
            writer.Write(setting.musicVolume);
            writer.Write(setting.soundVolume);
            writer.Write(setting.reelPosX);
            writer.Write(setting.reelPosY);
            writer.Write(setting.reelScale);
            writer.Write(setting.reelPosType);
            writer.Write(setting.handleWay);
            writer.Write(setting.reelSkinType);
            writer.Write(setting.vibration);
            writer.Write(setting.replay);
        }
    }

    /// <summary>
    /// Returns false when no option file has been saved yet, leaving SettingData untouched.
    /// </summary>
    public bool OptionLoad()
    {
        string path = FilePath(OPTION_FILE);
        if (!File.Exists(path))
        {
            return false;
        }

        SettingData setting = SettingData.Instance();
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            setting.musicVolume = reader.ReadSingle();
            setting.soundVolume = reader.ReadSingle();
            setting.reelPosX = reader.ReadSingle();
            setting.reelPosY = reader.ReadSingle();
            setting.reelScale = reader.ReadSingle();
            setting.reelPosType = reader.ReadInt32();
            setting.handleWay = reader.ReadInt32();
            setting.reelSkinType = reader.ReadInt32();
            setting.vibration = reader.ReadInt32();
            setting.replay = reader.ReadInt32();
        }
        return true;
    }

    /// <summary>
    /// Writes the GameCenterData counters that CheckAchievement turns into progress.
    /// </summary>
    public void AchivementSave()
    {
        using (BinaryWriter writer = new BinaryWriter(File.Create(FilePath(ACHIVEMENT_FILE))))
        {
            writer.Write(GameCenterData.fishingCount);
            writer.Write(GameCenterData.fishAlbumCount);
            writer.Write(GameCenterData.treasureBox);
            writer.Write(GameCenterData.pearlCount);
            writer.Write(GameCenterData.trashCanCount);
            writer.Write(GameCenterData.lv10RodCount);
            writer.Write(GameCenterData.lv10LineCount);
            writer.Write(GameCenterData.rivalTopCount);
        }
    }

    /// <summary>
    /// Without a saved file the counters keep their current values.
    /// </summary>
    public void AchivementLoad()
    {
        string path = FilePath(ACHIVEMENT_FILE);
        if (!File.Exists(path))
        {
            return;
        }

        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            GameCenterData.fishingCount = reader.ReadInt32();
            GameCenterData.fishAlbumCount = reader.ReadInt32();
            GameCenterData.treasureBox = reader.ReadInt32();
            GameCenterData.pearlCount = reader.ReadInt32();
            GameCenterData.trashCanCount = reader.ReadInt32();
            GameCenterData.lv10RodCount = reader.ReadInt32();
            GameCenterData.lv10LineCount = reader.ReadInt32();
            GameCenterData.rivalTopCount = reader.ReadInt32();
        }
    }

    static string FilePath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
