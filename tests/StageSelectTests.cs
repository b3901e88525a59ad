/*
 * Checks world map, stage list and region tower behaviour against GameManager.key_stage by
 * entering the hub with a chosen value and tapping through the scenes. Stage objects are numbered
 * from 1, while GameManager.stage is zero-based.
 */
using UnityEngine;
using Xunit;

public class StageSelectTests
{
    /// <summary>
    /// This sets key_stage and Tutorial after Start and before the hub is entered, so the hub is
    /// built with those values.
    /// </summary>
    static void ToHub(int keyStage)
    {
        Play.Start();
        GameManager.key_stage = keyStage;
        GameManager.Tutorial = 10;
        Play.Do("tap Menu OnclickStart", "wait 1");
    }

    [Fact]
    public void WorldMapLocksMapsBeyondKeyStage()
    {
        // With key_stage 12, Map1 is unlocked and Map2 is locked, and tapping Map2 reports it as
        // locked.
        ToHub(12);
        Assert.Equal("UnLock", Play.Find<MapController>("Map1").spriteLOCK.spriteName);
        Assert.Equal("Lock", Play.Find<MapController>("Map2").spriteLOCK.spriteName);
        Assert.Contains("locked", Play.Do("tap Map2 OnclickMySeft"));
        Play.Do("tap Map1 OnclickMySeft", "wait 1");
        Assert.Equal(1, GameManager.idMap);
        Assert.Equal("SelectStage", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        // The endless map always selects stage 50.
        Play.Do("tap SelectStage OnclickBack", "wait 1", "tap MapEndless OnclickMapEndLess", "wait 1");
        Assert.Equal(50, GameManager.stage);
        Assert.Equal("LoadingGamePlay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StagesShowClearedCurrentLockedAndBoss()
    {
        // With key_stage 3, Stage#1 to Stage#3 are cleared, Stage#4 is current, and Stage#5 is
        // dimmed to alpha 0.4 and locked; Stage#10 uses the boss icon.
        ToHub(3);
        Play.Do("tap Map0 OnclickMySeft", "wait 1");
        Assert.Equal("stageIcon2", Play.Find<StageController>("Stage#1").Sprite.spriteName);
        Assert.True(Play.Find<StageController>("Stage#1")._star.activeSelf);
        Assert.Equal("stageIcon1", Play.Find<StageController>("Stage#4").Sprite.spriteName);
        Assert.Equal(0.4f, Play.Find<StageController>("Stage#5").Sprite.color.a, 3);
        Assert.Equal("stageIconBoss", Play.Find<StageController>("Stage#10").Sprite.spriteName);
        Assert.Contains("locked", Play.Do("tap Stage#5 OnclickMySeft"));

        Play.Do("tap Stage#2 OnclickMySeft", "wait 1");
        // On Map0, Stage#2 is titled "Stage 1-2".
        Assert.Contains("\"Stage 1-2\"", Play.Do("show"));
        Play.Do("tap Battle OnclickClose", "wait 1");
        Assert.Null(GameHost.Find("Battle"));
        // Stage#4 launches GameManager.stage 3, which matches key_stage 3.
        Play.Do("tap Stage#4 OnclickMySeft", "wait 1", "tap Battle Onclickbattle", "wait 1");
        Assert.Equal(3, GameManager.stage);
        Assert.Equal("LoadingGamePlay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RegionTowerOpensOnlyAfterTheMapsLastStage()
    {
        // key_stage 9 leaves Map0's tenth stage uncleared, so the tower shows a locked popup and
        // opens no battle.
        ToHub(9);
        Play.Do("tap Map0 OnclickMySeft", "wait 1", "tap Background OnclickMapAn", "wait 1");
        Assert.Equal("Stage Locked!", MNPopup.Last.title);
        Assert.Null(GameHost.Find("Battle"));

        ToHub(10);
        Play.Do("tap Map0 OnclickMySeft", "wait 1", "tap Background OnclickMapAn", "wait 1");
        // Once key_stage reaches 10, the tower becomes stage 51.
        Assert.Equal(51, GameManager.stage);
        Assert.Contains("Forest", Play.Do("show"));
    }
}
