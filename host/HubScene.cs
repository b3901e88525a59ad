// The host's MenuShop hub (also reached as "LoadingShop", whose loader script is missing) and the hub's
// Resources (panels, shops, dialogs, bag icons), built in code; art is blank.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class HubScene
{
    public static void Register()
    {
        foreach (string k in new[] { "MenuShopController.posEffect=5", "BagController.BG_item=7", "BagController.BoxRight=20",
            "BagController.btnBoyandGirlON=2", "BagController.btnBoyandGirlOFF=2", "BagController.BoyandGirlMax=2",
            "BagController.spriteItemmax=5", "BagController.TexhMeshInfoPlayer=8", "MissionController.btnMssON=2",
            "MissionController.btnMssOFF=2", "MissionSystemController.textMeshNameAllMission=33", "MissionSystemController.received=33",
            "MissionSystemController.BonusItem=3", "MissionSystemController.spriteItem=3", "MissionSystemController.textMeshNumberbonus=3",
            "SkillController.btnSkillON=2", "SkillController.btnSkillOFF=2", "SkillController.systemSkill=2",
            "ShopController.btnOn=5", "ShopController.btnOFF=5", "ShopJewelController.textMeshDes=12", "ShopPetController.textMeshDes=4",
            "ShopSupportController.textMeshDes=10", "SystemItemRefreshController._btnBuys=4", "SystemItemRefreshController._btnSoldOut=4",
            "ItemRefresh.textMeshInfo=5", "ItemRefresh.textMeshInfoTrust=5", "DialogInfomationController.textMeshInfo=8",
            "DialogInfomationController.textMeshInfoTrust=8", "DialogInfomationController.spriteJewel=4", "DialogInfomationController.lockJewel=4",
            "BagJewelController.BoxItem=12", "BagJewelController.lockBox=4", "BagJewelController.btnBoyandGirlON=2", "BagJewelController.btnBoyandGirlOFF=2" })
            Build.Lengths[k.Split('=')[0]] = int.Parse(k.Split('=')[1]);
        foreach (string f in new[] { "btnBuySkillBoy", "btnBuySkillGirl", "textMeshLevelSkillBoy", "textMeshLevelSkillGirl", "textMeshProgressSkillBoy",
            "textMeshProgressSkillGirl", "textMeshDesSkillBoy", "textMeshDesSkillGirl", "textMeshnameSkillBoy", "textMeshnameSkillGirl" })
            Build.Lengths["SkillController." + f] = 6;

        SceneManager.RegisterScene("LoadingShop", Hub);
        SceneManager.RegisterScene("MenuShop", Hub);

        Prefab("MenuShop/0", () => Build.Add<SkillController>("Skill", null));
        Prefab("MenuShop/1", Missions);
        Prefab("MenuShop/2", () => Build.Add<ShopHealthManaController>("ShopHealthMana", null));
        Prefab("MenuShop/3", Shop);
        Prefab("MenuShop/4", ItemRefreshShop);
        Prefab("MenuShop/5", () => Build.Add<SpecialShopController>("SpecialShop", null));
        Prefab("MenuShop/6", () =>
        {
            Transform root = Build.Obj("BagJewel").transform;
            return Build.Add<BagJewelController>(root.gameObject, "Item", Load("Hub/ItemCraft"), "itemSelect", Build.Add<ItemCraft>("ItemSelect", root),
                "jewels", Many<JewelController>("Jewel", 9, root), "jewelEquiped", Many<JewelEquiped>("JewelEquiped", 4, root),
                "jewelIncrease", Many<JewelIncreaseController>("JewelIncrease", 16, root));
        });
        Prefab("MenuShop/SystemGift", () => Build.Add<SystemGiftController>("SystemGift", null));
        Prefab("MenuShop/SystemVIP", () => Build.Add<ShopSpecialController>("SystemVIP", null, "typeBoard", 6));
        Prefab("MenuShop/DialogSuccess", () => Build.Add<DialogSuccessController>("DialogSuccess", null));
        for (int i = 0; i < 7; i++)
        {
            int board = i;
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
        Prefab("Hub/ItemCraft", () => Build.Add<ItemCraft>("ItemCraft", null));
    }

    static void Prefab(string path, System.Func<Component> build)
    {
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

    static T[] Many<T>(string name, int n, Transform parent) where T : Component
    {
        T[] all = new T[n];
        for (int i = 0; i < n; i++) all[i] = Build.Add<T>(name + i, parent);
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
        for (int i = 0; i < 5; i++)
        {
            GameObject map = Build.Obj("Map" + i);
            map.AddComponent<BoxCollider>();
            maps[i] = Build.Add<MapController>(map, "idMap", i).transform;
        }
        GameObject endless = Build.Obj("MapEndless");
        endless.AddComponent<BoxCollider>();
        Build.Add<MapController>(endless, "idMap", 0);

        GameObject bag = Build.Obj("Bag");
        MenuShopController menu = Build.Add<MenuShopController>(ms, "bag", bag, "Map1", maps[0], "pointRed", Dot("pointRed", ms.transform));
        GameObject[] heroes = new GameObject[2];
        for (int i = 0; i < 2; i++) heroes[i] = Build.Add<EquipmentController>(i == 0 ? "Boy" : "Girl", bag.transform, "typeCha", i).gameObject;
        BagController bc = Build.Add<BagController>(bag, "MenuShopCon", menu, "BoyandGirl", heroes, "Item", Load("Hub/Item"),
            "ItemInUse", Load("Hub/ItemInUse"), "Pet", Load("Hub/Pet"), "PetInUse", Load("Hub/PetInUse"));
        Build.Add<DialogInfomationController>(Off(Build.Obj("DialogInfo", bag.transform, "Info")), "systemBag", bc);
        Build.Add<DialogPetController>(Off(Build.Obj("DialogPet", bag.transform, "InfoPet")), "systemBag", bc);
        bag.SetActive(false);
    }

    // an info dialog waits off-screen until an icon moves it in
    static GameObject Off(GameObject dialog)
    {
        dialog.transform.position = new Vector3(0f, 10f, -1f);
        return dialog;
    }

    static Component Missions()
    {
        GameObject root = Build.Obj("Missions");
        GameObject list = Build.Obj("Achievements", root.transform);
        GameObject[] buttons = new GameObject[33], dots = new GameObject[33];
        for (int i = 0; i < 33; i++)
        {
            buttons[i] = Build.Obj("btnMission" + i, list.transform);
            buttons[i].AddComponent<BoxCollider>();
            buttons[i].AddComponent<tk2dSprite>();
            dots[i] = Dot("pointRed" + i, list.transform);
        }
        Build.Add<MissionSystemController>(list, "btnMission", buttons, "pointRed", dots);
        GameObject daily = Build.Obj("Daily", root.transform);
        daily.SetActive(false);
        return Build.Add<MissionController>(root, "systemMss", new[] { list, daily },
            "pointRed", Dot("pointRed", root.transform), "pointRed1", Dot("pointRed1", root.transform));
    }

    static Component Shop()
    {
        GameObject root = Build.Obj("Shop");
        ShopController shop = root.AddComponent<ShopController>();
        GameObject[] tabs =
        {
            Build.Add<ShopJewelController>("ShopJewel", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopChangeCoinController>("ShopChangeCoin", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopDiamonController>("ShopDiamon", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopPetController>("ShopPet", root.transform, "shopCon", shop).gameObject,
            Build.Add<ShopSupportController>("ShopSupport", root.transform, "shopCon", shop).gameObject,
        };
        Build.Set(shop, "systemShopAll", tabs);
        Build.Fill(shop);
        return shop;
    }

    static Component ItemRefreshShop()
    {
        GameObject root = Build.Obj("SystemItemRefresh");
        SystemItemRefreshController shop = root.AddComponent<SystemItemRefreshController>();
        GameObject[] offers = new GameObject[4];
        for (int i = 0; i < 4; i++)
            offers[i] = Build.Add<ItemRefresh>("ItemRefresh" + i, root.transform, "indexBuy", i, "itemRefresh", shop).gameObject;
        Build.Set(shop, "itemBN", offers);
        Build.Fill(shop);
        return shop;
    }
}
