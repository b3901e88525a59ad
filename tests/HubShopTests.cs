/*
 * Drives the hub's shops and menus by taps and checks what each purchase or claim changes in
 * coins, diamonds, bags, missions and VIP state. Hub.New and Hub.Enter set up every case, so each
 * starts from a new game past the tutorial with the balances seeded before entry. Paid store
 * purchases are switched on only inside a try block and switched off in its finally, so later
 * cases run with purchases unpaid.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HubShopTests
{
    [Fact]
    public void RefreshShopOffersFourItemsSellsOneAndRerollsForCoins()
    {
        Hub.New();
        // The fixed seed keeps the four offers the same between runs.
        Random.InitState(7);
        GameManager.totalCoin = 24000;
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBtnLower 4", "wait 0.5");
        Assert.False(Play.Find<SystemItemRefreshController>("SystemItemRefresh")._btnSoldOut[1].activeSelf);
        ItemController offer = DataController.ItemRefresh[0];
        Assert.Equal(4, DataController.ItemRefresh.Count);
        Assert.Equal(offer.Information.name, Play.Find<ItemRefresh>("ItemRefresh0").textmeshName.shownText);
        Play.Do("tap ItemRefresh0 OnclickBtnBuy");
        // Buying the first offer costs exactly its listed price, puts that item in the bag, marks
        // slot 0 sold (itemRefresh[0] = 1) and shows its sold-out cover. A second tap is refused
        // because the buy button is hidden.
        Assert.Equal(24000 - offer.Information.priceBuy, GameManager.totalCoin);
        Assert.Equal(offer.Information.name, DataController.ItemBags.Single().Information.name);
        Assert.Equal(1, GameManager.itemRefresh[0]);
        Assert.True(Play.Find<SystemItemRefreshController>("SystemItemRefresh")._btnSoldOut[0].activeSelf);
        Assert.Contains("not shown", Play.Do("tap ItemRefresh0 OnclickBtnBuy"));

        Play.Do("tap SystemItemRefresh Onclickrefresh");
        // The reroll costs 20000 coins (24000 minus the price minus 20000 leaves 4000 minus the
        // price), replaces the offers and clears the sold marks.
        Assert.Equal(4000 - offer.Information.priceBuy, GameManager.totalCoin);
        Assert.DoesNotContain(offer, DataController.ItemRefresh);
        Assert.Equal(0, GameManager.itemRefresh[0]);
        foreach (ItemRefresh shown in Enumerable.Range(0, 4).Select(i => Play.Find<ItemRefresh>("ItemRefresh" + i)))
            for (int j = 0; j < 5; j++)
                Assert.Equal(shown.textMeshInfo[j].gameObject.activeSelf, shown.textMeshInfoTrust[j].gameObject.activeInHierarchy);
        ItemController second = DataController.ItemRefresh[0];
        Play.Do("tap ItemRefresh0 OnclickBtnBuy");
        Assert.Equal(4000 - offer.Information.priceBuy - second.Information.priceBuy, GameManager.totalCoin);
        Assert.Equal(second.Information.name, DataController.ItemBags[1].Information.name);
        // A second reroll with less than 20000 coins leaves the same offers, and the coin text's
        // green channel drops to 0.
        Play.Do("tap SystemItemRefresh Onclickrefresh");
        Assert.Same(second, DataController.ItemRefresh[0]);
        Assert.Equal(0f, Play.Find<MenuShopController>("MenuShop").textMeshcoin.color.g);
    }

    [Fact]
    public void ShopTabsExchangeDiamondsAndSellStonesPetsSupportAndPotions()
    {
        Hub.New();
        GameManager.totalDiamon = 700;
        Hub.Enter();
        Play.Do("tap MenuShop OnclickAddCoin", "tap ShopChangeCoin OnclickBuyCoin 0");
        // Exchange 0 turns 50 diamonds into 40000 coins and shows a success dialog.
        Assert.Equal((650, 40000), (GameManager.totalDiamon, GameManager.totalCoin));
        Assert.NotNull(GameHost.Find("DialogSuccess"));
        Play.Do("tap DialogSuccess OnClickOk", "tap Shop OnclickBtnShop 0", "tap ShopJewel OnclickBuyItemSupport 0", "tap ShopJewel OnclickBuyItemSupport 6");
        // Two stone purchases cost 21000 coins in all and add one upgrade stone and one to its
        // maximum.
        Assert.Equal((1, 1, 19000), (GameManager.numberJewelUP[0], GameManager.numberJewelUPMax[0], GameManager.totalCoin));
        Play.Do("tap Shop OnclickBtnShop 3", "tap ShopPet OnclickBuyPet 3", "tap Shop OnclickBtnShop 4", "tap ShopSupport OnclickBuyItemSupport 0", "tap ShopSupport OnclickBuyItemSupport 3");
        Assert.Equal(3, DataController.PetBags.Single().typePet);
        // A pet, support item 0 and support item 3 together cost 348 diamonds. itemSupport[0]
        // reaches 5, and both heroes end at the same raised level.
        Assert.Equal((5, 302), (GameManager.itemSupport[0], GameManager.totalDiamon));
        Assert.True(GameManager.lvBoy > 1 && GameManager.lvGirl == GameManager.lvBoy);
        Play.Do("tap ShopSupport OnclickBuyItemSupport 8", "tap Shop OnclickBtnShop 3", "tap ShopPet OnclickBuyPet 0");
        // Support item 8 costs 200 diamonds and adds JewelCraft[7]. The later pet 0 purchase adds
        // nothing.
        Assert.Equal((1, 102, 1), (GameManager.JewelCraft[7], GameManager.totalDiamon, DataController.PetBags.Count));

        Play.Do("tap Shop OnclickClose", "wait 0.5", "tap MenuShop OnclickBtnLower 2", "tap ShopHealthMana OnclickBuy 0", "tap ShopHealthMana OnclickBuy 7", "drag scroll 0.5");
        // Potion pack 0 adds 600 health bottles for 450 coins. Pack 7 adds no mana bottles and
        // spends no diamonds.
        Assert.Equal((600, 18550, 0, 102), (GameManager.totalbottleHealth, GameManager.totalCoin, GameManager.totalbottleMana, GameManager.totalDiamon));
        Assert.Equal(50, GameManager.percentRecover);
        Assert.Equal("50%", Play.Find<ShopHealthManaController>("ShopHealthMana").textMeshPercent.shownText);
        Play.Do("drag scroll 0.59");
        // Dragging the scroll bar to 0.5 or 0.59 sets the recovery percent to 50 or 59 and its
        // label to match.
        Assert.Equal((59, "59%"), (GameManager.percentRecover, Play.Find<ShopHealthManaController>("ShopHealthMana").textMeshPercent.shownText));
    }

    [Fact]
    public void SkillsShopSellsEachHerosSkillsAndShowsTheirLevels()
    {
        Hub.New();
        GameManager.totalCoin = 10000;
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBtnLower 0", "wait 0.5", "tap Skill OnclickBuySkillBoy 1");
        SkillController skill = Play.Find<SkillController>("Skill");
        // Boy skill 1 costs 7000 of the 10000 coins. Its buy button then hides, so a second tap is
        // refused, and progress reads "0 / 20".
        Assert.Equal((1, 3000), (GameManager.levelSkillBoy[1], GameManager.totalCoin));
        Assert.False(skill.btnBuySkillBoy[1].activeSelf);
        Assert.Contains("not shown", Play.Do("tap Skill OnclickBuySkillBoy 1"));
        Assert.Equal("0 / 20", skill.textMeshProgressSkillBoy[1].shownText);
        Play.Do("tap Skill OnclickBtnAll 1", "tap Skill OnclickBuySkillGirl 0", "tap Skill OnclickBuySkillGirl 1");
        Assert.True(skill.systemSkill[1].activeSelf && !skill.systemSkill[0].activeSelf);
        // On the girl's tab, skill 0 takes the remaining 3000 coins, and skill 1 cannot be bought
        // with none left.
        Assert.Equal((1, 0, 0), (GameManager.levelSkillGirl[0], GameManager.levelSkillGirl[1], GameManager.totalCoin));
        Assert.Equal("Lv. 1", skill.textMeshLevelSkillGirl[0].shownText);
    }

    [Fact]
    public void MissionsShowProgressAndPayADoneMissionOnce()
    {
        Hub.New();
        GameManager.key_stage = 10;
        Hub.Enter();
        Play.Do("tap MenuShop OnclickBtnLower 1", "wait 0.5", "tap Achievements OnclickMission 19");
        Assert.False(Play.Find<MissionController>("Missions").btnMssOFF[0].activeSelf);
        MissionSystemController list = Play.Find<MissionSystemController>("Achievements");
        Assert.True(list.btnReceive.activeSelf);
        Play.Do("tap Achievements OnclickReceive");
        // With key_stage 10, mission 19 is done. Claiming it pays 4000 coins and 5 diamonds, marks
        // it received, hides the claim button and clears the hub's dot.
        Assert.Equal((1, 4000, 5), (GameManager.receiveMision[19], GameManager.totalCoin, GameManager.totalDiamon));
        Assert.True(list.received[19].activeSelf);
        Assert.False(list.btnReceive.activeSelf);
        Assert.Null(GameHost.Find("pointRed"));

        Play.Do("tap Achievements OnclickMission 0");
        Assert.False(list.btnReceive.activeSelf);
        Play.Do("tap Achievements OnclickReceive");
        // Mission 0 is not done, so its claim button is hidden and a claim tap pays nothing.
        Assert.Equal((0, 4000), (GameManager.receiveMision[0], GameManager.totalCoin));
        Play.Do("tap Missions OnclickBtnAll 1");
        Assert.NotNull(GameHost.Find("Daily"));
        Assert.Null(GameHost.Find("Achievements"));
    }

    [Fact]
    public void FreeGiftPaysOnceAfterTheVideo()
    {
        Hub.New();
        Hub.Enter();
        Assert.NotNull(GameHost.Find("Gift"));
        // Declining the gift closes it and pays nothing.
        Play.Do("tap MenuShop OnclickGift", "wait 0.5", "tap SystemGift OnclickNO", "wait 0.5");
        Assert.Null(GameHost.Find("SystemGift"));
        Assert.Equal((0, 0), (GameManager.totalCoin, GameManager.totalDiamon));
        Play.Do("tap MenuShop OnclickGift", "wait 0.5");
        bool coins = GameManager.BonusGift == 0;
        Assert.Contains(coins ? "\"x 2500\"" : "\"x 10\"", Play.Do("show"));
        Play.Do("tap SystemGift OnClickOK");
        // Accepting pays 2500 coins when BonusGift is 0 and 10 diamonds otherwise, then shows a
        // congratulations popup.
        Assert.Equal(coins ? (2500, 0) : (0, 10), (GameManager.totalCoin, GameManager.totalDiamon));
        Assert.Equal("Congratulations!", MNPopup.Last.title);
    }

    [Fact]
    public void PurchasesGrantNothingUnpaidAndWhatTheProductGivesWhenPaid()
    {
        Hub.New();
        Hub.Enter();
        Play.Do("tap MenuShop OnclickAddDiamond", "tap ShopDiamon OnclickBuyDiamon 0", "tap MenuShop OnclickBtnLower 5", "tap SpecialShop OnclickBtnAll 2",
            "tap Bundle2 OnclickBuy", "tap Bundle2 RestorePurrchase", "tap Bundle2 OnclickClose", "wait 0.5", "tap MenuShop OnclickVIP", "tap SystemVIP OnclickBuy");
        // While purchases are unpaid, the diamond pack, bundle, restore and VIP taps change no
        // balance, pet or VIP flag.
        Assert.Equal((0, 0, 0, false), (GameManager.totalDiamon, GameManager.totalCoin, DataController.PetBags.Count, GameManager.isVIP));
        Play.Do("tap SystemVIP OnclickClose", "wait 0.5");
        try
        {
            Store.SetPaidForTests(true);
            Play.Do("tap ShopDiamon OnclickBuyDiamon 0");
            Assert.Equal(60, GameManager.totalDiamon);
            Play.Do("tap SpecialShop OnclickBtnAll 2", "tap Bundle2 OnclickBuy", "tap Bundle2 RestorePurrchase", "tap Bundle2 OnclickClose", "wait 0.5");
            // Paid, the bundle and restore taps take diamonds from 60 to 110, set 12000 mana
            // bottles and add a single type 4 pet.
            Assert.Equal((110, 12000, 4), (GameManager.totalDiamon, GameManager.totalbottleMana, DataController.PetBags.Single().typePet));
            Play.Do("tap MenuShop OnclickVIP", "tap SystemVIP OnclickBuy", "wait 0.5");
            // VIP pays 200000 coins and 200 diamonds, removes the VIP button, and makes a later
            // VIP tap fail.
            Assert.Equal((true, 200000, 310), (GameManager.isVIP, GameManager.totalCoin, GameManager.totalDiamon));
            Assert.Null(GameHost.Find("btnVIP"));
            Assert.Contains("not shown", Play.Do("tap MenuShop OnclickVIP"));
            Assert.Null(GameHost.Find("SystemVIP"));
        }
        finally
        {
            Store.SetPaidForTests(false);
        }
    }

    [Fact]
    public void RateOpensTheRatingAndRankOnlyClicks()
    {
        Hub.New();
        Hub.Enter();
        Play.Do("tap MenuShop OnclickRate", "wait 1");
        Assert.Equal(1, GameManager.rate);
        Play.Do("tap MenuShop OnClickRank");
        // Rank only plays the button sound, seen as its audio object in the scene.
        Assert.Contains(Engine.SceneObjects, go => go.name == "Audio: buttonAll");
    }
}
