/*
 * Holds all game state in static fields on a single GameManager that lives across scenes. Awake
 * loads the fields named in saved from PlayerPrefs, and a pause or quit writes them back. Saving
 * and loading work by reflection: an int is stored as an int, a bool as 0 or 1, and an int array
 * as a comma-joined string, while the three DataController lists are stored as JSON. Fixed tables
 * are built when the type initialises: the exp per level, the enemy ids and reward icons per
 * stage, and the item sprite names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    // flow / scene state
    public static int stage, key_stage, idMap, idShop, layer, Tutorial, TutorialNoSave;
    public static bool isWin, isLose, isNextOK, isMSGamePlay, isZoom, isVIP;
    public static int removeADs, rate, countAds, countEnemy, BonusGift, _dayYear, checkItemRefresh, percentRecover;
    public static int key_sound = 1, key_music = 1;

    // currencies / consumables / inventory counters
    public static int totalCoin, totalDiamon, totalbottleHealth, totalbottleMana, numberCandy, numberSlender;
    public static int[] itemSupport = new int[3];
    public static int[] itemRefresh = new int[4];
    /// <summary>
    /// There are nine gem types, matching the nine gem sprites in the item dialog.
    /// </summary>
    public static int[] JewelCraft = new int[9];
    /// <summary>
    /// Upgrade stone counts are indexed by levelID 0 to 5.
    /// </summary>
    public static int[] numberJewelUP = new int[6];
    public static int[] numberJewelUPMax = new int[6];
    /// <summary>
    /// There are sixteen stat-jewel types. The unspent count is shared, and IJewelBoy and
    /// IJewelGirl record what each hero has used.
    /// </summary>
    public static int[] numberJewelIncrease = new int[16];
    public static int[] IJewelBoy = new int[16];
    public static int[] IJewelGirl = new int[16];

    // levels / exp / skills
    public static int lvBoy = 1, lvGirl = 1, Exp;
    /// <summary>
    /// Index i needs 100 + 50·i² exp. For example, index 2 needs 300.
    /// </summary>
    public static int[] maxExp = MakeMaxExp();
    public static int[] levelSkillBoy = new int[6];
    public static int[] levelSkillGirl = new int[6];
    public static int[] expLevelSkillBoy = new int[6];
    public static int[] expLevelSkillGirl = new int[6];

    // hero stats computed by BagController / MenuShopController
    public static float HpBoy, HpGirl, CritBoy, CritGirl, BonusLifestealBoy, BonusLifestealGirl;
    public static int ManaBoy, ManaGirl, AtkPhyBoy, AtkPhyGirl, AtkMGBoy, AtkMGGirl, DefPhyBoy, DefPhyGirl, DefMGBoy, DefMGGirl, DodgeBoy, DodgeGirl;

    // equipment: slots 0..5 items, 6 pet; -1 = empty
    public static int CountList, CountListPet;
    public static int[] indexItemBoy = { -1, -1, -1, -1, -1, -1, -1 };
    public static int[] indexItemGirl = { -1, -1, -1, -1, -1, -1, -1 };
    public static int[] wearBoy = { -1, -1, -1, -1, -1, -1, -1 };
    public static int[] wearGirl = { -1, -1, -1, -1, -1, -1, -1 };
    public static int[] IndexPostInListBoy = { -1, -1, -1, -1, -1, -1, -1 };
    public static int[] IndexPostInListGirl = { -1, -1, -1, -1, -1, -1, -1 };
    public static bool isClotheTTBoy, isClotheTTGirl;

    // missions / endless
    public static int[] progressMision = new int[33];
    public static int[] receiveMision = new int[33];
    public static int[] progressMisionDaily = new int[35];
    public static int[] receiveMisionDaily = new int[35];
    public static int[] floorEndless = { 1, 1, 1, 1, 1 };

    // runtime lists
    public static List<GameObject> Enemy = new List<GameObject>();
    public static List<GameObject> ListItemDrop = new List<GameObject>();
    public static List<GameObject> ListAllItem = new List<GameObject>();
    public static List<GameObject> ListPets = new List<GameObject>();

    // enemy ids per stage 0..55: regular (0..14) first, bonus minion (15..17), boss (18..22) last
    public static int[][] DataInstanceEnemy = MakeEnemyTable();
    // reward icons per stage, values index nameSpritebonus
    public static int[][] DataBonusStage = MakeBonusTable();
    public static string[] nameSpritebonus =
    {
        "coin", "ui_drugScene_0", "ui_drugScene_1", "candy", "slender",
        "JewelUP1", "JewelUP2", "JewelUP3", "JewelUP4", "JewelUP5",
        "JewelLastUP1", "JewelLastUP2", "JewelLastUP3", "JewelLastUP4", "JewelLastUP5",
        "Sword_1", "Sword_2", "Sword_3", "Sword_4", "Sword_5",
        "IJewelRed", "IJewelBlue", "IJewelGreen", "IJewelGreen2", "IJewelPurple", "IJewelPurple2", "IJewelGray", "IJewelGray2"
    };

    // item sprite names per levelID 0..5
    public static string[] namespriteWeaponBoy = Names("Sword_"), namespriteHeadBoy = Names("BHead_"), namespriteArmorBoy = Names("BArmor_");
    public static string[] namespriteRingBoy = Names("BRing_"), namespriteNecklaceBoy = Names("BNecklace_"), namespriteTTBoy = Names("BTT_");
    public static string[] namespriteWeaponGirl = Names("Staff_"), namespriteHeadGirl = Names("GHead_"), namespriteArmorGirl = Names("GArmor_");
    public static string[] namespriteRingGirl = Names("GRing_"), namespriteNecklaceGirl = Names("GNecklace_"), namespriteTTGirl = Names("GTT_");

    /// <summary>
    /// Each name must be a public static field of type int, bool or int[], which are the only
    /// shapes Load and Save handle. nameof keeps the keys equal to the field names.
    /// </summary>
    static readonly string[] saved =
    {
        nameof(key_stage), nameof(Tutorial), nameof(isZoom), nameof(isVIP), nameof(removeADs), nameof(rate), nameof(countAds), nameof(countEnemy),
        nameof(_dayYear), nameof(checkItemRefresh), nameof(percentRecover), nameof(key_sound), nameof(key_music),
        nameof(totalCoin), nameof(totalDiamon), nameof(totalbottleHealth), nameof(totalbottleMana), nameof(numberCandy), nameof(numberSlender),
        nameof(itemSupport), nameof(itemRefresh), nameof(JewelCraft), nameof(numberJewelUP), nameof(numberJewelUPMax), nameof(numberJewelIncrease),
        nameof(IJewelBoy), nameof(IJewelGirl), nameof(lvBoy), nameof(lvGirl), nameof(Exp),
        nameof(levelSkillBoy), nameof(levelSkillGirl), nameof(expLevelSkillBoy), nameof(expLevelSkillGirl),
        nameof(CountList), nameof(CountListPet), nameof(indexItemBoy), nameof(indexItemGirl), nameof(wearBoy), nameof(wearGirl),
        nameof(IndexPostInListBoy), nameof(IndexPostInListGirl), nameof(isClotheTTBoy), nameof(isClotheTTGirl),
        nameof(progressMision), nameof(receiveMision), nameof(progressMisionDaily), nameof(receiveMisionDaily), nameof(floorEndless)
    };
    /// <summary>
    /// IncludeFields makes the JSON read and write public fields, not only properties.
    /// </summary>
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
    static GameManager instance;

    private void Awake()
    {
        // A second GameManager removes itself before loading, so live values are never reloaded
        // over.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // Loading in Awake puts saved values in place before Start methods run.
        Load();
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
            Save();
    }

    private void OnApplicationQuit()
    {
        Save();
    }

    static void Load()
    {
        foreach (string key in saved)
        {
            // A key never saved keeps its field's initial value.
            if (!PlayerPrefs.HasKey(key))
                continue;
            FieldInfo field = typeof(GameManager).GetField(key);
            if (field.FieldType == typeof(int))
                field.SetValue(null, PlayerPrefs.GetInt(key));
            else if (field.FieldType == typeof(bool))
                field.SetValue(null, PlayerPrefs.GetInt(key) == 1);
            else
            {
                // The array is filled in place, up to the shorter of the two lengths. Extra stored
                // numbers are dropped, and missing ones leave the defaults. int.Parse throws on a
                // part that is not a number.
                int[] values = (int[])field.GetValue(null);
                string[] parts = PlayerPrefs.GetString(key).Split(',');
                for (int i = 0; i < values.Length && i < parts.Length; i++)
                    values[i] = int.Parse(parts[i]);
            }
        }
        LoadList("ItemBags", DataController.ItemBags);
        LoadList("PetBags", DataController.PetBags);
        LoadList("ItemRefresh", DataController.ItemRefresh);
    }

    static void LoadList<T>(string key, List<T> list)
    {
        if (!PlayerPrefs.HasKey(key))
            return;
        // The DataController list object is kept and its contents are replaced, so existing
        // references see the loaded items.
        list.Clear();
        list.AddRange(JsonSerializer.Deserialize<List<T>>(PlayerPrefs.GetString(key), json));
    }

    public static void Save()
    {
        // MenuController.Start has compared the loaded day by now
        _dayYear = DateTime.Now.DayOfYear;
        foreach (string key in saved)
        {
            object value = typeof(GameManager).GetField(key).GetValue(null);
            if (value is int)
                PlayerPrefs.SetInt(key, (int)value);
            else if (value is bool)
                PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
            else
                PlayerPrefs.SetString(key, string.Join(",", (int[])value));
        }
        PlayerPrefs.SetString("ItemBags", JsonSerializer.Serialize(DataController.ItemBags, json));
        PlayerPrefs.SetString("PetBags", JsonSerializer.Serialize(DataController.PetBags, json));
        PlayerPrefs.SetString("ItemRefresh", JsonSerializer.Serialize(DataController.ItemRefresh, json));
        // This writes the stored prefs out.
        PlayerPrefs.Save();
    }

    static int[] MakeMaxExp()
    {
        int[] exp = new int[100];
        for (int i = 0; i < exp.Length; i++)
            exp[i] = 100 + 50 * i * i;
        return exp;
    }

    static string[] Names(string prefix)
    {
        // Names come from prefix plus levelID + 1, so levelID 0 gives "Sword_1" and levelID 5
        // gives "Sword_6".
        string[] names = new string[6];
        for (int i = 0; i < names.Length; i++)
            names[i] = prefix + (i + 1);
        return names;
    }

    static int[][] MakeEnemyTable()
    {
        int[][] table = new int[56][];
        for (int s = 0; s < 50; s++)
        {
            // A stage's map is s / 10. The enemy kinds come from the stage's position in the map:
            // positions 0–2 get one kind, 3–5 get two, and 6–9 get three. Kind k in map m has id
            // m·3 + k. For example, s = 23 gives {6, 7}, and s = 19 gives {3, 4, 5} plus boss 19.
            int map = s / 10;
            int kinds = Math.Min(3, s % 10 / 3 + 1);
            List<int> row = new List<int>();
            for (int k = 0; k < kinds; k++)
                row.Add(map * 3 + k);
            if (s % 10 == 9)
                row.Add(18 + map);
            table[s] = row.ToArray();
        }
        // Stage 50 uses the third regular enemy of maps 2 to 4.
        table[50] = new int[] { 8, 11, 14 };
        for (int map = 0; map < 5; map++)
            table[51 + map] = new int[] { map * 3, map * 3 + 1, map * 3 + 2, Math.Min(15 + map, 17), 18 + map };
        return table;
    }

    static int[][] MakeBonusTable()
    {
        int[][] table = new int[56][];
        for (int s = 0; s < 50; s++)
        {
            int map = s / 10;
            // Every stage gives coin, both drug icons, the JewelUP of its map and the sword of its
            // map. Map position 9 adds JewelLastUP. For example, s = 29 gives {0, 1, 2, 7, 12,
            // 17}, which is coin, ui_drugScene_0, ui_drugScene_1, JewelUP3, JewelLastUP3 and
            // Sword_3.
            if (s % 10 == 9)
                table[s] = new int[] { 0, 1, 2, 5 + map, 10 + map, 15 + map };
            else
                table[s] = new int[] { 0, 1, 2, 5 + map, 15 + map };
        }
        // Stages 50 to 55 give coin with candy, slender or stat-jewel icons (20 to 27) instead of
        // stones and swords.
        table[50] = new int[] { 0, 20, 21, 22, 23, 24, 25, 26, 27 };
        table[51] = new int[] { 0, 3, 4, 20, 21 };
        table[52] = new int[] { 0, 3, 4, 22, 24 };
        table[53] = new int[] { 0, 3, 4, 23, 25 };
        table[54] = new int[] { 0, 3, 4, 26, 27 };
        table[55] = new int[] { 0, 3, 4, 20, 21, 22, 23, 24 };
        return table;
    }
}
