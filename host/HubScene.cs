// The host's MenuShop hub (also reached as "LoadingShop", whose loader script is missing) and the hub's
// Resources (panels, shops, dialogs, bag icons), built in code; art is blank.
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Registers the hub scene under two names and builders for its panels, shops, dialogs and bag
/// icons; the array lengths parsed first size the fields that the builders' components index.
/// </summary>
public static class HubScene
{
    public static void Register()
    {
        // lengths of the arrays the hub's code indexes: "Class field n field n ..."
        foreach (string line in new[]
        {
            "MenuShopController posEffect 5",
            "BagController BG_item 7 BoxRight 20 btnBoyandGirlON 2 btnBoyandGirlOFF 2 BoyandGirlMax 2 spriteItemmax 5 TexhMeshInfoPlayer 8",
            "DialogInfomationController textMeshInfo 8 textMeshInfoTrust 8 spriteJewel 4 lockJewel 4",
            "BagJewelController BoxItem 12 lockBox 4 btnBoyandGirlON 2 btnBoyandGirlOFF 2",
            "MissionController btnMssON 2 btnMssOFF 2",
            "MissionSystemController textMeshNameAllMission 33 received 33 BonusItem 3 spriteItem 3 textMeshNumberbonus 3",
            "SkillController btnSkillON 2 btnSkillOFF 2 systemSkill 2 btnBuySkillBoy 6 btnBuySkillGirl 6 textMeshLevelSkillBoy 6 textMeshLevelSkillGirl 6"
                + " textMeshProgressSkillBoy 6 textMeshProgressSkillGirl 6 textMeshDesSkillBoy 6 textMeshDesSkillGirl 6 textMeshnameSkillBoy 6 textMeshnameSkillGirl 6",
            "ShopController btnOn 5 btnOFF 5",
            "ShopJewelController textMeshDes 12",
            "ShopPetController textMeshDes 4",
            "ShopSupportController textMeshDes 10",
            "SystemItemRefreshController _btnBuys 4 _btnSoldOut 4",
            "ItemRefresh textMeshInfo 5 textMeshInfoTrust 5",
        })
        {
            string[] w = line.Split(' ');
            // Reads word pairs from index 1, so "ShopController btnOn 5 btnOFF 5" sets
            // ShopController.btnOn and ShopController.btnOFF to 5; int.Parse throws on a word that
            // is not a number.
            for (int i = 1; i < w.Length; i += 2) Build.Lengths[w[0] + "." + w[i]] = int.Parse(w[i + 1]);
        }

        // Both names build the same Hub.
        SceneManager.RegisterScene("LoadingShop", Hub);
        SceneManager.RegisterScene("MenuShop", Hub);

        // Build.Buttons returns the component it is given, which is what this Prefab needs.
        Prefab("MenuShop/0", () => Build.Buttons(Build.Add<SkillController>("Skill", null), "btnBuySkillBoy", "OnclickBuySkillBoy", "btnBuySkillGirl", "OnclickBuySkillGirl"));
        Prefab("MenuShop/1", Missions);
        Prefab("MenuShop/2", () =>
        {
            GameObject shop = Build.Obj("ShopHealthMana");
            tk2dUIScrollbar bar = Build.Obj("scroll", shop.transform).AddComponent<tk2dUIScrollbar>();
            bar.sendMessageTarget = shop;
            // The scrollbar sends SettextPercent to the shop, so GameHost's drag command reaches
            // it.
            bar.SendMessageOnScrollMethodName = "SettextPercent";
            return Build.Add<ShopHealthManaController>(shop, "scroll", bar);
        });
        Prefab("MenuShop/3", Shop);
        Prefab("MenuShop/4", ItemRefreshShop);
        Prefab("MenuShop/5", () => Build.Add<SpecialShopController>("SpecialShop", null));
        Prefab("MenuShop/6", () =>
        {
            GameObject bj = Build.Obj("BagJewel");
            Transform root = bj.transform;
            // Nine jewels, four equipped slots and sixteen increase slots, each given the same
            // bagjewel object.
            return Build.Add<BagJewelController>(bj, "Item", Load("Hub/ItemCraft"), "itemSelect", Build.Add<ItemCraft>("ItemSelect", root, "BagJewel", bj),
                "jewels", Many<JewelController>("Jewel", 9, root, "bagjewel", bj), "jewelEquiped", Many<JewelEquiped>("JewelEquiped", 4, root, "bagjewel", bj),
                "jewelIncrease", Many<JewelIncreaseController>("JewelIncrease", 16, root, "bagjewel", bj));
        });
        Prefab("MenuShop/SystemGift", () => Build.Add<SystemGiftController>("SystemGift", null));
        // SystemVIP uses board 6, the same type as the Bundle6 built below.
        Prefab("MenuShop/SystemVIP", () => Build.Add<ShopSpecialController>("SystemVIP", null, "typeBoard", 6));
        Prefab("MenuShop/DialogSuccess", () => Build.Add<DialogSuccessController>("DialogSuccess", null));
        for (int i = 0; i < 7; i++)
        {
            int board = i;
            // Boards 0 to 6, each captured through its own copy as in the loop in BattleScene.
            Prefab("SpecialShop/" + board, () => Build.Add<ShopSpecialController>("Bundle" + board, null, "typeBoard", board));
        }
        Prefab("Notifice", () =>
        {
            GameObject n = Build.Obj("Notifice");
            n.AddComponent<tk2dSlicedSprite>();
            return Build.Add<NotificeController>(n);
        });
        // the bag's icons (prefab references of BagController)
        Prefab("Hub/Item", () => Icon<InfoItemController>("Item", "itemNotUse"));
        Prefab("Hub/ItemInUse", () => Icon<ItemInUse>("ItemInUse", null));
        Prefab("Hub/Pet", () => Build.Add<InfoPetController>("Pet", null));
        Prefab("Hub/PetInUse", () => Build.Add<PetInUse>("PetInUse", null));
        Prefab("Hub/ItemCraft", () =>
        {
            GameObject go = Build.Obj("ItemCraft");
            ItemCraft craft = Build.Add<ItemCraft>(go, "BagJewel", go);
            craft.BagJewel = null; // BagJewelController sets it
            return craft;
        });
    }

    static void Prefab(string path, System.Func<Component> build)
    {
        // Builders here return a Component, and only its GameObject is registered.
        Resources.Register(path, () => build().gameObject);
    }

    static GameObject Load(string path)
    {
        return (GameObject)Resources.Load(path);
    }

    static T Icon<T>(string name, string tag) where T : Component
    {
        GameObject go = Build.Obj(name, null, tag);
        go.AddComponent<tk2dSprite>();
        return Build.Add<T>(go);
    }

    /// <summary>
    /// Names get the index appended, e.g. "Jewel0" to "Jewel8", and every one receives the same
    /// field values.
    /// </summary>
    static T[] Many<T>(string name, int n, Transform parent, params object[] fields) where T : Component
    {
        T[] all = new T[n];
        for (int i = 0; i < n; i++) all[i] = Build.Add<T>(name + i, parent, fields);
        return all;
    }

    static GameObject Dot(string name, Transform parent)
    {
        GameObject dot = Build.Obj(name, parent);
        dot.AddComponent<tk2dSprite>();
        dot.AddComponent<PointRed>();
        return dot;
    }

    static void Hub()
    {
        GameObject ms = Build.Obj("MenuShop");
        Transform[] maps = new Transform[5];
        for (int i = 0; i < maps.Length; i++)
        {
            GameObject map = Build.Obj("Map" + i);
            map.AddComponent<BoxCollider>();
            // Map0 to Map4 get idMap 0 to 4 and a 3D collider for tapping.
            maps[i] = Build.Add<MapController>(map, "idMap", i).transform;
        }
        GameObject endless = Build.Obj("MapEndless");
        endless.AddComponent<BoxCollider>();
        // The endless map also gets idMap 0, the same as Map0.
        Build.Add<MapController>(endless, "idMap", 0);

        GameObject bag = Build.Obj("Bag");
        // The menu's Map1 is maps[0], the map with idMap 0.
        MenuShopController menu = Build.Add<MenuShopController>(ms, "bag", bag, "Map1", maps[0], "pointRed", Dot("pointRed", ms.transform));
        GameObject[] heroes = new GameObject[2];
        // Boy gets typeCha 0 and Girl typeCha 1.
        for (int i = 0; i < heroes.Length; i++) heroes[i] = Build.Add<EquipmentController>(i == 0 ? "Boy" : "Girl", bag.transform, "typeCha", i).gameObject;
        GameObject box = Build.Obj("checkBox", bag.transform);
        BagController bc = Build.Add<BagController>(bag, "MenuShopCon", menu, "BoyandGirl", heroes, "checkBox", box, "check", Build.Obj("check", box.transform), "Item", Load("Hub/Item"),
            "ItemInUse", Load("Hub/ItemInUse"), "Pet", Load("Hub/Pet"), "PetInUse", Load("Hub/PetInUse"));
        Build.Buttons(menu, "btnVIP", "OnclickVIP", "Gift", "OnclickGift");
        // The item dialog is tagged "Info" and the pet dialog "InfoPet"; both sit under the bag,
        // off-screen, and point back to the BagController.
        Build.Buttons(Build.Add<DialogInfomationController>(Off(Build.Obj("DialogInfo", bag.transform, "Info")), "systemBag", bc),
            "BtnEquip", "OnclickEquip", "BtnUnequip", "OnclickUnEquip", "systemSell", "OnclickSell", "btnUpgrade", "OnclickUpgradeItem");
        Build.Buttons(Build.Add<DialogPetController>(Off(Build.Obj("DialogPet", bag.transform, "InfoPet")), "systemBag", bc),
            "BtnEquip", "OnclickEquip", "BtnUnequip", "OnclickUnEquip", "systemSell", "OnclickSell", "btnUpgrade", "OnclickUpgrade",
            "BagUpgrade", "OnclickUpgradePet", "systemAuto", "OnclickUpAuto");
        // Hidden only after its children and dialogs are built.
        bag.SetActive(false);
    }

    // an info dialog waits off-screen until an icon moves it in
    static GameObject Off(GameObject dialog)
    {
        // y 10 is the off-screen place; z -1 puts it in front.
        dialog.transform.position = new Vector3(0f, 10f, -1f);
        return dialog;
    }

    static Component Missions()
    {
        GameObject root = Build.Obj("Missions");
        GameObject list = Build.Obj("Achievements", root.transform);
        // 33 buttons and dots, matching MissionSystemController's lengths of 33.
        GameObject[] buttons = new GameObject[33], dots = new GameObject[33];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = Build.Obj("btnMission" + i, list.transform);
            buttons[i].AddComponent<BoxCollider>();
            buttons[i].AddComponent<tk2dSprite>();
            dots[i] = Dot("pointRed" + i, list.transform);
        }
        MissionSystemController achievements = Build.Buttons(Build.Add<MissionSystemController>(list, "btnMission", buttons, "pointRed", dots), "btnReceive", "OnclickReceive");
        // each reward's sprite and count sit under its BonusItem
        for (int i = 0; i < 3; i++)
        {
            // spriteItem, textMeshNumberbonus and BonusItem each have 3 entries from the lengths
            // above.
            achievements.spriteItem[i].transform.SetParent(achievements.BonusItem[i].transform, false);
            achievements.textMeshNumberbonus[i].transform.SetParent(achievements.BonusItem[i].transform, false);
        }
        GameObject daily = Build.Obj("Daily", root.transform);
        daily.SetActive(false);
        // systemMss holds the achievements list first and the hidden daily list second.
        MissionController missions = Build.Add<MissionController>(root, "systemMss", new[] { list, daily },
            "pointRed", Dot("pointRed", root.transform), "pointRed1", Dot("pointRed1", root.transform));
        // the first tab (achievements) opens selected
        missions.btnMssON[1].SetActive(false);
        // Hiding the first tab's OFF button and the second's ON button leaves the first tab
        // showing as selected.
        missions.btnMssOFF[0].SetActive(false);
        return missions;
    }

    static Component Shop()
    {
        GameObject root = Build.Obj("Shop");
        ShopController shop = root.AddComponent<ShopController>();
        // Five tabs, matching ShopController's btnOn and btnOFF lengths of 5.
        GameObject[] tabs =
        {
            Build.Add<ShopJewelController>("ShopJewel", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopChangeCoinController>("ShopChangeCoin", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopDiamonController>("ShopDiamon", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopPetController>("ShopPet", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopSupportController>("ShopSupport", root.transform, "shopCon", shop).gameObject,
        };
        // The tab array is set before Fill runs.
        Build.Set(shop, "systemShopAll", tabs);
        Build.Fill(shop);
        return shop;
    }

    static Component ItemRefreshShop()
    {
        GameObject root = Build.Obj("SystemItemRefresh");
        SystemItemRefreshController shop = root.AddComponent<SystemItemRefreshController>();
        GameObject[] offers = new GameObject[4];
        for (int i = 0; i < offers.Length; i++)
        {
            ItemRefresh offer = Build.Add<ItemRefresh>("ItemRefresh" + i, root.transform, "indexBuy", i, "itemRefresh", shop);
            // each stat's value sits on its label, so hiding the label hides the row
            for (int j = 0; j < offer.textMeshInfo.Length; j++) offer.textMeshInfoTrust[j].transform.SetParent(offer.textMeshInfo[j].transform, false);
            offers[i] = offer.gameObject;
        }
        Build.Set(shop, "itemBN", offers);
        Build.Fill(shop);
        for (int i = 0; i < offers.Length; i++)
        {
            // Runs only after Fill; each of the 4 buy buttons calls OnclickBtnBuy on its own
            // offer, and every sold-out marker starts hidden.
            Build.Button(shop._btnBuys[i], offers[i], "OnclickBtnBuy");
            shop._btnSoldOut[i].SetActive(false);
        }
        return shop;
    }
}
