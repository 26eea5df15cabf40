/*
 * Checks the settings popup as the player reaches it from the lobby. Each test builds the lobby
 * with the popup prefab, opens the popup through the option button, then drives its sliders,
 * toggles and named buttons. It then checks audio volumes, stored options, texts, login state and
 * the version display. To show that a value was saved, a test overwrites it in memory and calls
 * LoadData again, so only a value written to the option file survives the reload.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests : UiAreaTest
{
    /// <summary>
    /// Path of the option file that SettingData.LoadData reads; the first-start test shows that
    /// LoadData writes it when it is absent.
    /// </summary>
    static string OptionFile
    {
        get { return Path.Combine(Application.persistentDataPath, "option.dat"); }
    }

    /// <summary>
    /// The lobby with the settings popup's prefab in place and the saved options loaded, as the
    /// login leaves them.
    /// </summary>
    RF2UI_Control LobbyWithSettingsPrefab()
    {
        RF2UI_Control ui = Lobby();
        Setting_Phone_Panel prefab = Prefab<Setting_Phone_Panel>("Popup_Setting");
        // The "Facebook" row (label 17) sits in its own row widget.
        GameObject row = new GameObject("FBRow");
        row.AddComponent<UISprite>();
        row.transform.parent = prefab.transform;
        prefab.UI_FontText[17].transform.parent = row.transform;
        // With this one-entry array the popup control has only the prepared prefab to build the
        // settings popup from.
        ui.popup_control.popupPrefabs = new[] { prefab.gameObject };
        // Removing the file makes the next LoadData start from the defaults: music and sound 1,
        // reel at -280 with scale 0.9, handle way and vibration 1, replay 0.
        File.Delete(OptionFile);
        SettingData.Instance().LoadData();
        return ui;
    }

    /// <summary>The lobby's option button, as the player taps it.</summary>
    static Setting_Phone_Panel OpenSettings()
    {
        EtcButton2 etc = Scene<EtcButton2>();
        // The handler tells buttons apart by the name of the object it receives, so a fresh object
        // named like the option button stands for the tap.
        etc.OnClickEtc(new GameObject("147_Option_btn"));
        // The click creates the popup; FindObjectOfType returns it, or null when nothing opened.
        return Object.FindObjectOfType(typeof(Setting_Phone_Panel)) as Setting_Phone_Panel;
    }

    /// <summary>
    /// Presses a popup button the same way, by the name of the object passed to the panel's click
    /// handler.
    /// </summary>
    static void Click(Setting_Phone_Panel panel, string button)
    {
        panel.OnClick_Setting(new GameObject(button));
    }

    [Fact]
    public void MusicVolumeSetInSettingsTurnsTheMusicUpAndIsLoadedBackAfterClosing()
    {
        LobbyWithSettingsPrefab();
        AudioSource bgm = Make<AudioSource>("BGM_Lobby");
        bgm.clip = Clip("BGM_Lobby");
        AudioSource battleBgm = Make<AudioSource>("BGM_Battle");
        battleBgm.clip = Clip("BGM_2_Battle");
        AudioSource effect = Make<AudioSource>("Effect");
        effect.clip = Clip("SFX_Reel");
        Setting_Phone_Panel panel = OpenSettings();
        UISlider music = panel.Popup_Setting_Phone_Panel.SoundControl[0];
        // This hand wiring links the slider to the panel's handler; without it, setting value
        // would move only the slider.
        music.onChange.Add(new EventDelegate(panel.SettingOnValueChange_Music));

        music.value = 0.3f;
        Click(panel, "2_X_btn");
        // One frame lets the closed popup be destroyed, so the panel == null check below holds.
        EngineLoop.Step();
        // The volume is reset in memory before reloading, so 0.3 can only come back from the file
        // written on close.
        SettingData.Instance().musicVolume = 1f;
        SettingData.Instance().LoadData();

        // Music volume reaches both music sources, but only the lobby track plays, and the effect
        // source keeps 1.
        Assert.Equal(0.3f, bgm.volume);
        Assert.True(bgm.isPlaying);
        Assert.Equal(0.3f, battleBgm.volume);
        Assert.False(battleBgm.isPlaying);
        Assert.Equal(1f, effect.volume);
        // Unity's == reports a destroyed object as null.
        Assert.True(panel == null);
        Assert.Equal(0.3f, SettingData.Instance().musicVolume);
    }

    [Fact]
    public void AFirstStartWritesTheDefaultOptions()
    {
        Make<SettingData>();
        File.Delete(OptionFile);

        SettingData.Instance().LoadData();

        Assert.True(File.Exists(OptionFile));
        SettingData setting = SettingData.Instance();
        Assert.Equal(new float[] { 1f, 1f, -280f, 0.9f }, new[] { setting.musicVolume, setting.soundVolume, setting.reelPosY, setting.reelScale });
        Assert.Equal(new[] { 1, 1, 0 }, new[] { setting.handleWay, setting.vibration, setting.replay });
    }

    [Fact]
    public void SoundVolumeSetInSettingsReachesTheSoundEffects()
    {
        LobbyWithSettingsPrefab();
        Setting_Phone_Panel panel = OpenSettings();
        UISlider sound = panel.Popup_Setting_Phone_Panel.SoundControl[1];
        sound.onChange.Add(new EventDelegate(panel.SettingOnValueChange_SFX));

        sound.value = 0.4f;

        Assert.Equal(0.4f, SettingData.Instance().soundVolume);
        // Sound volume goes to every AudioSource on the SoundManager and to NGUI's own sound
        // volume.
        Assert.All(SoundManager.Instance().GetComponents<AudioSource>(), s => Assert.Equal(0.4f, s.volume));
        Assert.Equal(0.4f, NGUITools.soundVolume);
    }

    [Fact]
    public void VibrationAndAlertsSwitchedOffStayOffWhenTheSettingsOpenAgain()
    {
        LobbyWithSettingsPrefab();
        Setting_Phone_Panel panel = OpenSettings();
        UIToggle vibration = panel.Popup_Setting_Phone_Panel.vibrationToggle;
        UIToggle alerts = panel.Popup_Setting_Phone_Panel.notiToggle;
        vibration.onChange.Add(new EventDelegate(panel.SettingOnValueChange_Vibration));
        alerts.onChange.Add(new EventDelegate(panel.SettingOnValueChange_Notification));
        // Both switches start on with the default options.
        Assert.True(vibration.value && alerts.value);

        vibration.value = false;
        alerts.value = false;
        Click(panel, "2_X_btn");
        // Vibration is put back to 1 in memory, so only the saved 0 can leave the toggle off after
        // reopening.
        SettingData.Instance().vibration = 1;
        SettingData.Instance().LoadData();
        panel = OpenSettings();

        Assert.False(panel.Popup_Setting_Phone_Panel.vibrationToggle.value);
        Assert.False(panel.Popup_Setting_Phone_Panel.notiToggle.value);
        // The alert switch is kept in PlayerPrefs under ARSTATE; the default of 1 makes an absent
        // key fail this check.
        Assert.Equal(0, PlayerPrefs.GetInt("ARSTATE", 1));
    }

    [Fact]
    public void ChoosingJapaneseSwitchesTheTextsAndIsKeptForTheNextStart()
    {
        RF2UI_Control ui = LobbyWithSettingsPrefab();
        TextTables(4);
        MyLocalize localize = Make<MyLocalize>();
        UILabel lobbyLabel = localize.gameObject.AddComponent<UILabel>();
        localize.keyValue = "Title";
        UILabel exitMessage = ui.m_UI_SystemFont.mPopup_Exit.Label_ExitMsg;
        EngineLoop.Step();
        Setting_Phone_Panel panel = OpenSettings();

        // The language list opens first, and its Ja button picks language 4.
        Click(panel, "6_LanguageBtn");
        Click(panel, "3_LangBtn_Ja");
        EngineLoop.Step();

        Assert.Equal(4, GlobalData.AppLanguage);
        // The new language reaches the popup's own labels, the lobby label keyed Title, the exit
        // popup, the recharge popup and the rank names.
        Assert.Equal(Text("Setting", 0, 4), panel.UI_FontText[0].text);
        Assert.Equal(Text("Login", 23, 4), panel.UI_FontText[8].text);
        Assert.True(panel.LangActive[4].activeSelf);
        Assert.False(panel.LangActive[1].activeSelf);
        Assert.Equal(Text("Title", "", 4), lobbyLabel.text);
        Assert.Equal(Text("Popup", 82, 4), exitMessage.text);
        Assert.Equal(Text("PlayerInfo", 13, 4), ui.m_UI_SystemFont.mRechargePurchase.labLoacalize[1].text);
        Assert.Equal(Text("RankName", 0, 4), ui.m_SourceTextData.Get_RankName(0));
        // Title reads the choice back at the next start; it is not stored as plain text.
        Assert.Equal(4, EncryptedPlayerPrefs.GetInt("APPLanguage", -1));
        Assert.NotEqual("4", PlayerPrefs.GetString("APPLanguage"));
    }

    [Fact]
    public void ACouponCodeGoesToIgaworksAndItsRefusalIsShown()
    {
        RF2UI_Control ui = LobbyWithSettingsPrefab();
        Setting_Phone_Panel panel = OpenSettings();

        Click(panel, "CouponBtn");
        Assert.True(panel.couponInputPopup.activeSelf);
        // With an empty field the input button shows no general popup.
        Click(panel, "CouponInputBtn");
        Assert.False(ui.popup_control.Popup_General_Panel.Root.activeSelf);
        panel.couponInput.value = "AB12-CD34";
        Click(panel, "CouponInputBtn");

        // The refused code is reported with Popup entry 10112.
        Assert.True(PopupShows(ui, Text("Popup", 10112)));
    }

    [Fact]
    public void BackClosesTheCouponInputThenTheLanguageListThenSavesAndClosesTheSettings()
    {
        LobbyWithSettingsPrefab();
        Setting_Phone_Panel panel = OpenSettings();
        Click(panel, "CouponBtn");
        Click(panel, "6_LanguageBtn");
        // Replay is set to 1 here and back to 0 before the reload, so reading 1 afterwards proves
        // the third back press saved the options.
        SettingData.Instance().replay = 1;

        // CheckBackKey returns true when it handled the key, and each press closes the innermost
        // open layer first.
        Assert.True(panel.CheckBackKey());
        Assert.False(panel.couponInputPopup.activeSelf);
        Assert.True(panel.LangSelectPopup.activeSelf);
        panel.CheckBackKey();
        Assert.False(panel.LangSelectPopup.activeSelf);
        // The panel survives the first two presses.
        Assert.True(panel != null);
        panel.CheckBackKey();
        EngineLoop.Step();
        SettingData.Instance().replay = 0;
        SettingData.Instance().LoadData();

        Assert.True(panel == null);
        Assert.Equal(1, SettingData.Instance().replay);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, true)]
    [InlineData(-1, false)]
    public void SignOutClearsTheSavedLoginAndGoesBackToTheLoginScene(int socialType, bool signedIn)
    {
        LobbyWithSettingsPrefab();
        Support.InitSupport();
        GlobalData.Instance().login_SocialType = socialType;
        EncryptedPlayerPrefs.SetInt("LOGIN_TYPE", socialType);
        Setting_Phone_Panel panel = OpenSettings();

        // Social types 1 and 2 count as signed in and show the sign-out-on group; -1 shows the off
        // group.
        Assert.Equal(signedIn, panel.Popup_Setting_Phone_Panel.FB_SignOut_On.activeSelf);
        Assert.Equal(!signedIn, panel.Popup_Setting_Phone_Panel.FB_SignOut_OFF.activeSelf);
        Click(panel, "FBLogoutBtn");

        // Signing out while signed in stores -2 as the login type and logs a load of scene 1;
        // otherwise the stored type stays and no such load is logged.
        Assert.Equal(signedIn ? -2 : socialType, EncryptedPlayerPrefs.GetInt("LOGIN_TYPE", 0));
        Assert.Equal(signedIn, EngineLoop.SceneLog.Contains("LoadSceneAsync 1"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void TheUpdateButtonShowsOnlyWhenTheServerHasANewerVersion(int newer, bool shown)
    {
        LobbyWithSettingsPrefab();
        // The server version is the game's own plus 1 or plus 0, so the button shows only for a
        // strictly newer version.
        GlobalData.Instance().ServerVersion = RF2Facebook_Json.gamever + newer;

        Setting_Phone_Panel panel = OpenSettings();

        Assert.Equal(shown, panel.updateBtn.activeSelf);
        Assert.Equal(Setting_Phone_Panel.VersionIntToString(RF2Facebook_Json.gamever + newer), panel.serverVer.text);
    }

    [Theory]
    [InlineData(1001, "10.0.1")]
    [InlineData(1012, "10.1.2")]
    [InlineData(43, "0.4.3")]
    public void VersionNumbersShowAsMajorMinorPatch(int version, string shown)
    {
        // The cases fit the ones digit as patch, the tens digit as minor and the rest as major:
        // 1012 gives 10, 1 and 2.
        Assert.Equal(shown, Setting_Phone_Panel.VersionIntToString(version));
    }
}
