/*
 * Drives the menu through Play's text commands ("tap <object> <handler>", "wait <seconds>",
 * "show", "quit") and then checks GameManager statics, scene objects and components. Each test
 * begins with Play.Start, which gives fresh statics and a new progress file; passing keepProgress
 * relaunches on the previous file.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void LaunchShowsVersionAndResetsDailyProgressOncePerDay()
    {
        Play.Start();
        Assert.Contains("Current version: 1.0", Play.Do("show"));
        GameManager.progressMisionDaily[0] = 5;
        GameManager.itemRefresh[0] = 1;
        Play.Do("quit");

        // This relaunches on the same file on the same day, so the daily counters must come back
        // unchanged.
        Play.Start(keepProgress: true);
        Assert.Equal(5, GameManager.progressMisionDaily[0]);
        Assert.Equal(1, GameManager.itemRefresh[0]);

        // Storing a day that differs from today makes the next launch see a new day: on day 100 it
        // stores 101, and on day 365 it stores 1, so the value never matches today.
        PlayerPrefs.SetInt("_dayYear", DateTime.Now.DayOfYear % 365 + 1);
        PlayerPrefs.Save();
        Play.Start(keepProgress: true);
        Assert.Equal(0, GameManager.progressMisionDaily[0]);
        Assert.Equal(0, GameManager.itemRefresh[0]);
    }

    [Fact]
    public void SettingsFlipSoundAndMusic()
    {
        Play.Start();
        Play.Do("tap Menu OnclickSetting", "wait 0.5");
        GameObject setting = GameHost.Find("Setting");
        SettingController s = setting.GetComponent<SettingController>();
        Assert.True(s.TickedSound.activeSelf);

        // Both toggles start on, so one tap each turns them off.
        Play.Do("tap Setting OnclickSound", "tap Setting OnclickMusic");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Equal(0, GameManager.key_music);
        Assert.False(s.TickedSound.activeSelf);
        Assert.False(s.TickedMusic.activeSelf);
        Assert.True(AudioController.Instance.BGmusic.mute);

        // A second music tap turns music back on while sound stays off.
        Play.Do("tap Setting OnclickMusic");
        Assert.False(AudioController.Instance.BGmusic.mute);
        Play.Do("tap Setting OnclickClose", "wait 0.5");
        Assert.Null(GameHost.Find("Setting"));
    }

    [Fact]
    public void EffectsPlayOnlyWithSoundOn()
    {
        Play.Start();
        Play.Do("tap Menu OnclickSetting");
        Assert.Contains(Engine.SceneObjects, go => go.name == "Audio: buttonAll");
        // After sound is switched off, the close tap must leave no button sound object behind.
        Play.Do("wait 1", "tap Setting OnclickSound", "wait 1", "tap Setting OnclickClose");
        Assert.DoesNotContain(Engine.SceneObjects, go => go.name == "Audio: buttonAll");
    }

    [Fact]
    public void StartGoesToTheHub()
    {
        Play.Start();
        Play.Do("tap Menu OnclickStart", "wait 1");
        Assert.NotNull(Play.Find<MenuShopController>("MenuShop"));
    }
}
