/*
 * Confirms that coins, stage and a bag item added at runtime are saved on quit and restored by a
 * relaunch on the same progress file. The item copies the stats of a catalogue sword.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressSurvivesQuitAndRestart()
    {
        Play.Start();
        // The catalogue is expected to load 60 item definitions.
        Assert.Equal(60, DataController.Items.Count);
        ItemController sword = DataController.GetInfoItemBytype(0, 2, 0);
        Assert.NotNull(sword);
        GameManager.totalCoin = 1234;
        GameManager.key_stage = 7;
        // The incremented counter is used as the new item's id so it can be looked up after the
        // relaunch.
        GameManager.CountList++;
        DataController.ItemBags.Add(ItemController.Create(GameManager.CountList, sword.levelID, sword.typeOfItem, sword.typeCha, sword.Information, 0, DataController.ItemBags.Count,
            sword.currentHP, sword.currentAtkPhy, sword.currentArmorPhy, sword.currentCrit, sword.currentMana, sword.currentAtkmagic, sword.currentArmormagic, sword.currentDodge));
        Play.Do("quit");

        Play.Start(keepProgress: true);
        Assert.Equal(1234, GameManager.totalCoin);
        Assert.Equal(7, GameManager.key_stage);
        // This lookup only works if CountList itself was saved and restored.
        ItemController back = DataController.GetListItemByID(GameManager.CountList);
        Assert.NotNull(back);
        Assert.Equal(sword.Information.attackphy, back.Information.attackphy);
        Assert.Equal(2, back.levelID);
    }
}
