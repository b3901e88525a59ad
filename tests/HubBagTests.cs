/*
 * Sets up hub saves by writing straight into the game's static state and its item and pet bags,
 * then enters the hub and checks stats, bag pages, equipping, upgrading, pets and gem sockets.
 * Hub.New starts the game past the tutorial, Own and Pet add bag entries with fresh IDs, and Wear
 * marks an item as worn in the boy's or girl's arrays. All of this must happen before Enter, which
 * taps Start and opens the hub with the prepared state. Icon then finds which numbered bag icon
 * shows a given item.
 */
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The hub's progress as a saved game holds it, and the way in: a new game past the tutorial, Start on the title.
static class Hub
{
    /// <summary>
    /// System.Text.Json skips public fields unless IncludeFields is set, so the copy in Own would
    /// otherwise lose the item data held in fields.
    /// </summary>
    static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

    public static void New()
    {
        Play.Start();
        GameManager.Tutorial = 10;
    }

    public static void Enter()
    {
        Play.Do("tap Menu OnclickStart", "wait 1");
    }

    // an item in the bag: a copy of the data's template with its own ID, as the save keeps it
    public static ItemController Own(int type, int level, int cha)
    {
        // Serialising the template and reading it back gives the bag its own object, so later
        // edits to the item, such as upgrades, do not reach the object GetInfoItemBytype returned.
        ItemController item = JsonSerializer.Deserialize<ItemController>(JsonSerializer.Serialize(DataController.GetInfoItemBytype(type, level, cha), fields), fields);
        // The pre-increment hands out 1, 2, 3 and so on and keeps CountList at the last ID given,
        // so the next entry gets a new one.
        item.ItemID = ++GameManager.CountList;
        // posList is the item's index in ItemBags at the moment it is added.
        item.posList = DataController.ItemBags.Count;
        DataController.ItemBags.Add(item);
        return item;
    }

    public static void Wear(ItemController item)
    {
        item.isUse = 1;
        (item.typeCha == 0 ? GameManager.indexItemBoy : GameManager.indexItemGirl)[item.typeOfItem] = item.ItemID;
        (item.typeCha == 0 ? GameManager.wearBoy : GameManager.wearGirl)[item.typeOfItem] = item.levelID;
    }

    public static InfoPet Pet(int type)
    {
        // The pet takes CountListPet before the increment, so IDs start at the current count. Its
        // position is its index in PetBags.
        InfoPet pet = InfoPet.Create(GameManager.CountListPet++, 0, type, 0, DataController.PetBags.Count, 0, 0);
        DataController.PetBags.Add(pet);
        return pet;
    }

    // the bag's icon (Item#k) that shows this item
    public static string Icon(ItemController item)
    {
        GameObject[] shown = Engine.SceneObjects.Where(go => go.activeInHierarchy && go.name == "Item(Clone)").ToArray();
        // FindIndex gives -1 when no active icon shows the item, so the name becomes "Item#0" in
        // that case.
        return "Item#" + (System.Array.FindIndex(shown, go => go.GetComponent<InfoItemController>().ItemID == item.ItemID) + 1);
    }

    public static string Shown(string name)
    {
        return Play.Find<tk2dTextMesh>(name).shownText;
    }
}

public class HubBagTests
{
    [Fact]
    public void HubShowsCurrenciesHeroStatsAndTheMissionDot()
    {
        // Two gem-socketed items are worn, a fox pet is equipped, and a skill and a jewel are set.
        // The stats computed on entry are then compared with the bag's own display.
        Hub.New();
        GameManager.totalCoin = 1234;
        GameManager.totalDiamon = 56;
        GameManager.key_stage = 10;
        // gems: attack, dodge and mana percentages raise those stats (and each of the last three steals life)
        Hub.Wear(Hub.Own(0, 0, 0));
        (DataController.ItemBags[0].Information.jewel1, DataController.ItemBags[0].Information.jewel2, DataController.ItemBags[0].Information.jewel3) = (8, 6, 7);
        Hub.Wear(Hub.Own(2, 0, 1));
        (DataController.ItemBags[1].Information.jewel1, DataController.ItemBags[1].Information.jewel2, DataController.ItemBags[1].Information.jewel3) = (5, 3, 4);
        GameManager.IJewelBoy[15] = GameManager.IJewelGirl[15] = 100;
        InfoPet fox = Hub.Pet(3);
        fox.isUse = 1;
        GameManager.indexItemBoy[6] = fox.petID;
        GameManager.IJewelBoy[0] = 2;
        GameManager.levelSkillBoy[0] = 1;
        Hub.Enter();
        string show = Play.Do("show");
        Assert.Contains("textMeshcoin \"1234\"", show);
        Assert.Contains("textMeshDiamond \"56\"", show);
        Assert.Equal(new[] { 1500f, 164, 45, 154, 315, 11, 1.5f, 600, 28, 79, 144, 183, 316 }, new[] { GameManager.HpBoy, GameManager.AtkPhyBoy, GameManager.AtkMGBoy,
            GameManager.ManaBoy, GameManager.DodgeBoy, GameManager.CritBoy, GameManager.BonusLifestealBoy,
            GameManager.HpGirl, GameManager.DefPhyGirl, GameManager.DefMGGirl, GameManager.AtkMGGirl, GameManager.ManaGirl, GameManager.DodgeGirl });
        // the bag works the same stats out for itself
        Play.Do("tap MenuShop OnclickBag");
        Assert.Equal(("164", "45", "154", "315"), (Hub.Shown("TexhMeshInfoPlayer1"), Hub.Shown("TexhMeshInfoPlayer5"), Hub.Shown("TexhMeshInfoPlayer4"), Hub.Shown("TexhMeshInfoPlayer7")));
        Play.Do("tap Bag OnclickbtnBoyAndGirl 1");
        Assert.Equal(("144", "183", "316"), (Hub.Shown("TexhMeshInfoPlayer5"), Hub.Shown("TexhMeshInfoPlayer4"), Hub.Shown("TexhMeshInfoPlayer7")));
        Play.Do("tap Bag OnclickClose", "wait 1");
        // The mission dot shows while mission 19 is unclaimed. It goes once receiveMision[19] is
        // set, after a 0.1 s wait for the hub to update.
        Assert.NotNull(GameHost.Find("pointRed"));
        GameManager.receiveMision[19] = 1;
        Play.Do("wait 0.1");
        Assert.Null(GameHost.Find("pointRed"));
    }

    [Fact]
    public void BagPagesEquipsUpgradesUnequipsEvolvesAndSells()
    {
        Hub.New();
        GameManager.totalCoin = 1000;
        GameManager.numberJewelUP[0] = 1;
        GameManager.numberJewelUPMax[0] = 1;
        GameManager.lvGirl = 3;
        ItemController sword = Hub.Own(0, 0, 0), bronze = Hub.Own(0, 1, 0), helmet = Hub.Own(1, 0, 0);
        helmet.Information.levelUpgrade = 11;
        // Three boy items plus 19 girl items make 22 entries, which fill two pages.
        for (int i = 0; i < 19; i++) Hub.Own(3, 0, 1);
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBag");
        Assert.Equal("1 / 2", Hub.Shown("textMeshpage"));
        Play.Do("tap Bag OnclickBtnNextPage");
        Assert.Equal("2 / 2", Hub.Shown("textMeshpage"));
        Play.Do("tap Bag OnclickBackPage", "tap Bag OnclickbtnBoyAndGirl 1");
        Assert.Equal("Lv.3", Hub.Shown("textMeshLevel"));
        Play.Do("tap Bag OnclickbtnBoyAndGirl 0");

        // Equipping the bronze sword is refused and slot 0 stays at -1, while the starting sword
        // goes in.
        Play.Do("tap " + Hub.Icon(bronze) + " OnclickItem", "tap DialogInfo OnclickEquip");
        Assert.Equal(-1, GameManager.indexItemBoy[0]);
        Play.Do("tap " + Hub.Icon(sword) + " OnclickItem", "tap DialogInfo OnclickEquip");
        Assert.Equal(sword.ItemID, GameManager.indexItemBoy[0]);
        Assert.Equal("160", Hub.Shown("TexhMeshInfoPlayer1"));
        Play.Do("tap ItemInUse OnclickMyseft", "tap DialogInfo OnclickUpgradeItem");
        // One upgrade takes levelUpgrade to 2 and attackphy to 44, costs 500 coins and uses the
        // one stone. The shown attack rises from 160 to 164. A second attempt changes nothing.
        Assert.Equal((2, 44, 500), (sword.Information.levelUpgrade, sword.Information.attackphy, GameManager.totalCoin));
        Assert.Equal("164", Hub.Shown("TexhMeshInfoPlayer1"));
        Play.Do("tap DialogInfo OnclickUpgradeItem");
        Assert.Equal(2, sword.Information.levelUpgrade);
        Play.Do("tap DialogInfo OnclickUnEquip");
        Assert.Equal((-1, 0), (GameManager.indexItemBoy[0], sword.isUse));

        // A helmet at upgrade 11 evolves instead of upgrading: levelID 1, upgrade back to 1, name
        // "Bronze Helmet", and the remaining 500 coins spent.
        Play.Do("tap " + Hub.Icon(helmet) + " OnclickItem", "tap DialogInfo OnclickUpgradeItem");
        Assert.Equal((1, 1, "Bronze Helmet", 0), (helmet.levelID, helmet.Information.levelUpgrade, helmet.Information.name, GameManager.totalCoin));
        Play.Do("tap " + Hub.Icon(bronze) + " OnclickItem", "tap DialogInfo OnclickSell");
        // Selling the bronze sword pays 200 coins and removes it from the bag.
        Assert.Equal(200, GameManager.totalCoin);
        Assert.DoesNotContain(bronze, DataController.ItemBags);
    }

    [Fact]
    public void BagPetsEquipUpgradeBuyAutoLootUnequipAndSell()
    {
        Hub.New();
        GameManager.totalDiamon = 260;
        InfoPet fox = Hub.Pet(3), angel = Hub.Pet(0);
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBag", "tap Pet#1 OnclickMyseft", "tap DialogPet OnclickEquip");
        Assert.Equal((fox.petID, 1), (GameManager.indexItemBoy[6], fox.isUse));
        // Equipping the fox raises the boy's crit from 10 to 11, and unequipping brings it back to
        // 10.
        Assert.Equal(11f, GameManager.CritBoy);
        Play.Do("tap PetInUse OnclickMyseft", "tap DialogPet OnclickUpgrade", "tap DialogPet OnclickUpgradePet", "tap DialogPet OnclickUpAuto");
        // Upgrading and buying auto-loot take the fox to level 1 with isAuto set, spending 250 of
        // the 260 diamonds.
        Assert.Equal((1, 1, 10), (fox.levelID, fox.isAuto, GameManager.totalDiamon));
        Play.Do("tap DialogPet OnclickUnEquip");
        Assert.Equal((-1, 0), (GameManager.indexItemBoy[6], fox.isUse));
        Assert.Equal(10f, GameManager.CritBoy);

        Play.Do("tap Pet#2 OnclickMyseft", "tap DialogPet OnclickUpgrade", "tap DialogPet OnclickUpgradePet", "tap DialogPet OnclickUpAuto");
        // With 10 diamonds left, the same taps leave the angel pet unchanged.
        Assert.Equal((0, 0, 10), (angel.levelID, angel.isAuto, GameManager.totalDiamon));
        Play.Do("tap DialogPet OnclickCloseBag", "tap DialogPet OnclickSell");
        // Selling the angel pays 10000 coins and leaves only the fox in the bag.
        Assert.Equal(10000, GameManager.totalCoin);
        Assert.Equal(new[] { fox }, DataController.PetBags);

        // a bag of 25 pets and 15 items: the second page holds the last 5 pets and the items
        Hub.New();
        for (int i = 0; i < 25; i++) Hub.Pet(i % 4);
        for (int i = 0; i < 15; i++) Hub.Own(1, 0, i % 2);
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBag", "tap Bag OnclickBtnNextPage");
        // Since the second page shows the last 5 of the 25 pets, the first page holds the other
        // 20.
        Assert.Equal((5, 15), (Fight.Count("Pet"), Fight.Count("Item")));
    }

    [Fact]
    public void GemsSocketIntoThePickedItemComeOutAndStatJewelsRaiseTheHero()
    {
        Hub.New();
        ItemController sword = Hub.Own(0, 0, 0);
        sword.Information.countBoxJewel = 2;
        GameManager.JewelCraft[2] = 1;
        GameManager.numberJewelIncrease[0] = 1;
        Hub.Enter();
        // Tapping a gem before any item is picked shows a notice and leaves the gem unsocketed.
        Play.Do("tap MenuShop OnclickBtnLower 6", "tap Jewel2 OnclickJewel");
        Assert.Equal((1, -1), (GameManager.JewelCraft[2], sword.Information.jewel1));
        Assert.NotNull(GameHost.Find("Notifice"));
        Play.Do("tap ItemCraft OnclickMyseft", "tap Jewel2 OnclickJewel");
        // With the item picked, the gem goes into jewel1 and the stock of 1 drops to "X0". Tapping
        // the socket puts it back.
        Assert.Equal((0, 2), (GameManager.JewelCraft[2], sword.Information.jewel1));
        Assert.Equal("X0", Play.Find<JewelController>("Jewel2").textMeshNumberjewel.shownText);
        Play.Do("tap JewelEquiped0 OnclickJewel");
        Assert.Equal((1, -1), (GameManager.JewelCraft[2], sword.Information.jewel1));
        Play.Do("tap JewelIncrease0 OnclickJewel");
        // The stat jewel uses the one held, sets IJewelBoy[0] to 1 and raises the boy's health to
        // 650.
        Assert.Equal((0, 1, 650f), (GameManager.numberJewelIncrease[0], GameManager.IJewelBoy[0], GameManager.HpBoy));
    }
}
