/*
 * Drives the settings canvas through typed commands and checks both the live effect of each
 * control and what survives a restart. TestGame.Start opens the main menu and returns the data
 * folder, which a later Game.Start or TestGame.NewGame reuses. Static Core fields are reset before
 * a restart, so the values seen afterwards must come from stored preferences. Tests that change
 * Core.CustomDataFiles set it back to false before they end.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The settings canvas, run as the user does: typed commands, and a restart on the same data folder.</summary>
public class SettingsTests
{
    /// <summary>
    /// Reads the current volume of the AudioSource on the named scene object.
    /// </summary>
    static float Volume(string source) { return Game.Find(source).GetComponent<AudioSource>().volume; }

    [Fact]
    public void VolumesDriveTheAudioSourcesAndComeBackAfterARestart()
    {
        string folder = TestGame.Start();
        Game.Run("click SettingsButton");
        Game.Run("slider MusicVolume 0.5");
        Game.Run("slider SoundVolume 0.3");
        Game.Run("slider SoundVolume 1"); // full volume is a value like any other
        Assert.Equal(0.5f, Core.MusicVolume);
        Assert.Equal(1f, Core.SoundVolume);
        // A music slider of 0.5 gives a source volume of 0.06, a factor of 0.12, while the UI
        // sound source takes SoundVolume as it is.
        Assert.Equal(0.06f, Volume("Music"), 0.0001);
        Assert.Equal(1f, Volume("UISound"));

        // Zeroing the statics makes the checks after the restart depend on stored values, not on
        // what was left in memory.
        Core.MusicVolume = Core.SoundVolume = 0;
        Game.Start(folder);
        Assert.Equal(0.06f, Volume("Music"), 0.0001);
        Assert.Equal(1f, Volume("UISound"));
        Game.Run("click SettingsButton");
        // The slider reopens at the stored value, not its default.
        Assert.Equal(0.5f, Game.Find("MusicVolume").GetComponent<Slider>().value);
    }

    [Fact]
    public void TheEngineSoundSettlesAtTheSoundVolumesShareOfItsLevel()
    {
        TestGame.Start();
        Game.Run("click SettingsButton");
        Game.Run("slider SoundVolume 0.5");
        Game.Run("click SettingsBack");
        Ship ship = TestGame.FromMenu();
        // Eight seconds at rest lets the engine volume settle before it is read.
        Game.Seconds(8);
        // At rest the engine plays at VolumeMin (0.3), halved by the setting.
        Assert.Equal(0.15f, ship.EngineSound.volume, 0.01);
    }

    [Fact]
    public void ResolutionAndFullscreenSetTheScreen()
    {
        TestGame.Start();
        Game.Run("click SettingsButton");
        Dropdown drop = Game.Find("Resolution").GetComponent<Dropdown>();
        // Four sizes are offered in windowed mode, and the last, 1920x1080, is selected at start.
        Assert.Equal(new[] { "1280x720", "1366x768", "1600x900", "1920x1080" }, drop.options.Select(o => o.text));
        Assert.Equal("1920x1080", drop.options[drop.value].text);
        Game.Run("dropdown Resolution 1280x720");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Game.Run("toggle Fullscreen on");
        Assert.True(Screen.fullScreen);
        Assert.Equal(FullScreenMode.ExclusiveFullScreen, Screen.fullScreenMode);
        // Exclusive fullscreen offers only the supported sizes from 1366 wide.
        Assert.Equal(new[] { "1366x768", "1600x900", "1920x1080" }, drop.options.Select(o => o.text));
        // Turning fullscreen off returns to windowed mode and clears Screen.fullScreen.
        Game.Run("toggle Fullscreen off");
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void ARebindHoldsAfterARestartAndTheActionAnswersToTheNewKey()
    {
        string folder = TestGame.Start();
        Game.Run("click SettingsButton");
        Game.Run("click RebindFire");
        // The label shows "..." while the rebind waits; the next key press becomes the binding and
        // the wait lets the label show its name.
        Assert.Equal("...", Game.Find("RebindFireLabel").GetComponent<Text>().text);
        Game.Run("key g");
        Game.Run("wait 10");
        Assert.Equal("G", Game.Find("RebindFireLabel").GetComponent<Text>().text);
        // The binding is stored as an input path under Binding_Fire0, which carries it into the
        // new game.
        Assert.Equal("<Keyboard>/g", PlayerPrefs.GetString("Binding_Fire0"));

        TestGame.NewGame(folder);
        PlayerController pc = PlayerController.Main;
        Game.Run("press g");
        Game.Run("wait 2");
        Assert.True(pc.HoldFire[0]);
        Game.Run("release g");
        // After G is released, a left click must leave HoldFire[0] off, so the mouse no longer
        // fires.
        Game.Run("mouseclick left 400 300");
        Assert.False(pc.HoldFire[0]);
    }

    [Fact]
    public void ZoomFollowsTheFogSettingAndTheFirstSensitivityChangeCounts()
    {
        string folder = TestGame.Start();
        Game.Run("click SettingsButton");
        Game.Run("slider FOW 0.6");
        Game.Run("slider MouseSensitivity 0.1"); // the slider's own starting value

        Game.Start(folder);
        Game.Run("click SettingsButton");
        // This is the first sensitivity change after the restart, and it must reach both Core and
        // PlayerPrefs.
        Game.Run("slider MouseSensitivity 3");
        Assert.Equal(3f, Core.MouseSensitivity);
        Assert.Equal(3f, PlayerPrefs.GetFloat("MouseSensitivity"));

        TestGame.NewGame(folder);
        Camera cam = Game.Find("GameCamera").GetComponent<Camera>();
        // FOW 0.6, stored before the restart, gives 25 x 0.6 = 15 as the orthographic size.
        Assert.Equal(15f, cam.orthographicSize, 0.001);
        Game.Run("key escape");
        Game.Run("click PauseSettings");
        Game.Run("slider FOW 1");
        Game.Run("click SettingsBack");
        Assert.Equal(1f, PlayerPrefs.GetFloat("FOW"));
        // With FOW at 1 the size is 25 x 1 = 25, applied by the time settings closes.
        Assert.Equal(25f, cam.orthographicSize, 0.001);
        // The pause menu is still up behind the closed settings.
        Assert.NotNull(Game.Find("PauseSettings"));
    }

    [Fact]
    public void ACustomDataFolderFeedsTheNextNewGameAndCancelReturnsToTheShippedData()
    {
        string data = TestGame.NewFolder();
        // Copies every shipped data file into the new folder, keeping relative paths, so the
        // custom folder is a full data set.
        foreach (string f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(data, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "StreamingAssets"), f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        string profile = Path.Combine(data, "Entities", "MSH_Freelancer.entity");
        // Only this profile's description changes, so seeing it on the profile screen proves the
        // game read the custom folder.
        MannedShipTemplate t = JsonUtility.FromJson<MannedShipTemplate>(File.ReadAllText(profile));
        t.Description = "From the custom folder.";
        File.WriteAllText(profile, JsonUtility.ToJson(t));
        try
        {
            string folder = TestGame.Start();
            Game.Run("click SettingsButton");
            Game.Run("click CustomDataBrowse");
            // Choosing a folder sets Core.DataPath and stores both the flag and the path.
            Game.Run("browse " + data);
            Assert.Equal(data, Core.DataPath);
            Assert.Equal(1, PlayerPrefs.GetInt("CustomData"));
            Assert.Equal(data, PlayerPrefs.GetString("CustomDataPath"));

            // Clearing the static flag means the next start must restore the custom folder from
            // PlayerPrefs.
            Core.CustomDataFiles = false;
            Game.Start(folder); // the next start, settings left closed
            Game.Run("click SlotsButton");
            Game.Run("click Slot0");
            Assert.Equal("From the custom folder.", Game.Find("ProfileDescription").GetComponent<Text>().text);

            Game.Run("click ProfileBack");
            Game.Run("click SlotsBack");
            Game.Run("click SettingsButton");
            Assert.True(Game.Find("CustomDataToggle").GetComponent<Toggle>().isOn);
            Game.Run("click CustomDataBrowse");
            // Cancelling the browse returns to the shipped StreamingAssets data and clears both
            // the stored flag and the toggle.
            Game.Run("browse cancel");
            Assert.Equal(Application.streamingAssetsPath, Core.DataPath);
            Assert.Equal(0, PlayerPrefs.GetInt("CustomData"));
            Assert.False(Game.Find("CustomDataToggle").GetComponent<Toggle>().isOn);
        }
        finally { Core.CustomDataFiles = false; }
    }

    [Fact]
    public void ResetPreferencesDeletesEveryStoredPreference()
    {
        string folder = TestGame.Start();
        Game.Run("click SettingsButton");
        Game.Run("slider MusicVolume 0.5");
        Game.Run("toggle CustomDataToggle on");
        // Reset removes every listed key, including ones set earlier in this run.
        Game.Run("click ResetPreferences");
        foreach (string key in new[] { "MusicVolume", "SoundVolume", "FOW", "MouseSensitivity", "CustomData", "CustomDataPath" })
            Assert.False(PlayerPrefs.HasKey(key), key);
        Core.CustomDataFiles = false;
        Core.CustomDataPath = ""; // as in a fresh program

        // The next start is a first run again: the toggle alone then means the shipped data.
        Game.Start(folder);
        Assert.False(PlayerPrefs.HasKey("CustomData"));
        Game.Run("click SettingsButton");
        Game.Run("toggle CustomDataToggle on");
        // With no stored path, turning the toggle on leaves DataPath at the shipped folder.
        Assert.Equal(Application.streamingAssetsPath, Core.DataPath);
        Core.CustomDataFiles = false;
    }
}
