/*
 * Checks sound and tuning settings across simulated runs, where each GameRun.Launch block is one
 * run. Runs opened with NewInstall are expected to see defaults, and runs opened with Boot are
 * expected to see what earlier runs saved, so a value asserted after Boot shows it was persisted.
 * Volumes are read from the audio sources held by UISounds. Settings panels are reached by
 * switching UIController.CurrState before looking them up.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundAndSettingsTests
{
    /// <summary>
    /// Looks up, by field name, the AudioSource that UISounds holds, so each assertion reads the
    /// volume or clip currently applied.
    /// </summary>
    static AudioSource Source(string field)
    {
        return SceneBuilder.Get<AudioSource>(GameRun.Find<UISounds>(), field);
    }

    [Fact]
    public void TheMusicSwitchMutesTheMusicSourceAndIsRemembered()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.Equal(0.2f, Source("musicSource").volume);
            UIController.CurrState = UIState.Settings;

            // Setting isOn is expected to run the toggle's handler, which mutes music to 0 while
            // effects keep their 0.8.
            SceneBuilder.Get<Toggle>(GameRun.Find<UISoundSetting>(), "toggleMusicVolume").isOn = true;

            Assert.Equal(0f, Source("musicSource").volume);
            Assert.Equal(0.8f, Source("effectSource").volume);
        });
        GameRun.Launch(() =>
        {
            // The second run must restore both the muted music and the toggle state from storage.
            GameRun.Boot();
            Assert.Equal(0f, Source("musicSource").volume);
            Assert.Equal(0.8f, Source("effectSource").volume);
            UIController.CurrState = UIState.Settings;
            Assert.True(SceneBuilder.Get<Toggle>(GameRun.Find<UISoundSetting>(), "toggleMusicVolume").isOn);
        });
    }

    [Fact]
    public void PauseMutesEverythingForTheSessionOnly()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            SoundVolume.EffectIsOn = false;
            // Effects are switched off before pausing, so the next run can show that the effect
            // setting persisted while the pause did not.
            SoundVolume.Pause = true;
            Assert.Equal(0f, Source("musicSource").volume);
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            Assert.Equal(0.2f, Source("musicSource").volume);
            Assert.Equal(0f, Source("effectSource").volume);
            // Toggling pause on and then off must bring music back to its stored 0.2 rather than
            // leave it at 0.
            SoundVolume.Pause = true;
            SoundVolume.Pause = false;
            Assert.Equal(0.2f, Source("musicSource").volume);
            Assert.False(SoundVolume.EffectIsOn);
        });
    }

    [Fact]
    public void LevelMusicPlaysInALevelAndMenuMusicElsewhere()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            var menuMusic = SceneBuilder.Get<AudioClip>(GameRun.Find<UISounds>(), "menuSound");
            var levelMusic = SceneBuilder.Get<AudioClip>(GameRun.Find<UISounds>(), "levelSound");
            Assert.Same(menuMusic, Source("musicSource").clip);
            Assert.True(Source("musicSource").isPlaying);

            // Selecting a level is not enough to change the music. The clip changes to level music
            // only once the level starts, and changes back when the menu opens.
            GameController.SetId(1);
            Assert.Same(menuMusic, Source("musicSource").clip);
            GameController.Start(1, 0);
            Assert.Same(levelMusic, Source("musicSource").clip);
            GameController.OpenMenu(false);
            Assert.Same(menuMusic, Source("musicSource").clip);
        });
    }

    [Fact]
    public void SoundInfoGivesClipsByMechanicStateAndLevelRange()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.Equal("Cannon", SoundInfo.Get(MechanicType.Cannon).name);
            Assert.Equal("Fly", SoundInfo.Get(Sytatro.States.Fly).name);
            // The int overload gives a clip for 99 and null for 100, which marks the top of its
            // range.
            Assert.NotNull(SoundInfo.Get(99));
            Assert.Null(SoundInfo.Get(100));
        });
    }

    [Fact]
    public void ATuningValueTypedInThePanelIsSavedAtQuitAndReadBack()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            UIController.CurrState = UIState.Settings;
            var panel = GameRun.Find<UICustomSettings>();
            Assert.Equal("4", panel.maxJumpPower.text);

            // The typed text is expected to reach CustomSettings only through the save done at
            // quit.
            panel.maxJumpPower.text = "7.5";
            panel.UseCustomSetting.isOn = true;
            Host.ApplicationQuit();
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            Assert.Equal(7.5f, CustomSettings.setting.maxJumpPower);
            UIController.CurrState = UIState.Settings;
            var panel = GameRun.Find<UICustomSettings>();
            Assert.Equal("7.5", panel.maxJumpPower.text);

            // SetDefault resets the field text to the default 4 and also turns the custom-setting
            // toggle off.
            panel.SetDefault();

            Assert.Equal("4", panel.maxJumpPower.text);
            Assert.False(panel.UseCustomSetting.isOn);
        });
    }

    [Fact]
    public void AMissingProfileFileIsRecreatedWithDefaultsAndUseAppliesTheProfile()
    {
        GameRun.Launch(() =>
        {
            GameRun.NewInstall();
            Assert.Equal("Default", SettingInfo.i.name);

            // Profile 2 is expected to be written to persistentDataPath on first use, with gravity
            // 9.
            SettingInfo.Use(2);

            Assert.Equal(9f, SettingInfo.i.gravity);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "settingsProfile2.xml")));
            SettingInfo.i.gravity = 4f;
            // Gravity is changed and saved to profile 2, so the next run can show that the saved
            // profile is applied at start.
            SettingInfo.Save(SettingInfo.i, 2);
        });
        GameRun.Launch(() =>
        {
            GameRun.Boot();
            // A CircusRoom is added so that applying a profile has a wall material to update.
            var room = new GameObject("CircusRoom").AddComponent<CircusRoom>();
            // Physics2D gravity is the profile's gravity negated. Profile 2's saved 4 gives -4,
            // and switching to profile 0 gives -9.
            Assert.Equal(-4f, Physics2D.gravity.y);

            SettingInfo.Use(0);

            Assert.Equal(-9f, Physics2D.gravity.y);
            Assert.Equal(0.7f, room._bottomWallMaterial.bounciness);
            Assert.Empty(Host.Exceptions);
        });
    }
}
