/*
 * A weapon catalog is loaded from a JSON TextAsset in Awake, and static lists shared across scenes
 * are searched by linear lookups. Items holds the catalog built here. ItemBags, ItemRefresh and
 * PetBags are only read in this class. Every lookup returns the first matching entry or null, so
 * duplicate IDs resolve to the earliest one in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The lists are static, so they outlive this component and scene loads; Awake adds to Items
/// without clearing it.
/// </summary>
public class DataController : MonoBehaviour
{
    //--------------------------Database WEAPON
    public static List<ItemController> Items = new List<ItemController>();

    //--------------------------my item
    public static List<ItemController> ItemBags = new List<ItemController>();

    public static List<ItemController> ItemRefresh = new List<ItemController>();

    public static List<InfoPet> PetBags = new List<InfoPet>();

    /// <summary>
    /// Must be assigned in the Inspector; Awake reads its text at once and throws if it is missing.
    /// </summary>
    public TextAsset textAssetInstance;

    private void Awake()
    {
        GettextAssetWeapon();
    }

    private void GettextAssetWeapon()
    {
        // Reads the top-level "weapon" array; each element becomes one catalog ItemController, in
        // file order.
        JSONArray arrWeapons = JSON.Parse(textAssetInstance.text)["weapon"].AsArray;
        for (int i = 0; i < arrWeapons.Count; i++)
        {
            // Catalog entries all get ItemID 0, so they are told apart by type, levelID and
            // TypeCha (see GetInfoItemBytype), not by ID.
            int itemID = 0;
            int levelID = arrWeapons[i]["levelID"].AsInt;
            int itemType = arrWeapons[i]["itemType"].AsInt;
            int TypeCha = arrWeapons[i]["TypeCha"].AsInt;

            float hp = arrWeapons[i]["hp"].AsFloat;
            int attackphy = arrWeapons[i]["attackphy"].AsInt;
            int armorphy = arrWeapons[i]["armorphy"].AsInt;
            float crit = arrWeapons[i]["crit"].AsFloat;
            int mana = arrWeapons[i]["mana"].AsInt;
            int attackmagic = arrWeapons[i]["attackmagic"].AsInt;
            int armormagic = arrWeapons[i]["armormagic"].AsInt;
            int dodge = arrWeapons[i]["dodge"].AsInt;
            int isUse = arrWeapons[i]["isUse"].AsInt;
            int posList = arrWeapons[i]["posList"].AsInt;

            int coinCost = arrWeapons[i]["coinCost"].AsInt;

            int priceSell = arrWeapons[i]["priceSell"].AsInt;

            int levelWear = arrWeapons[i]["levelWear"].AsInt;

            string nameW = arrWeapons[i]["name"].Value;

            int priceBuy = arrWeapons[i]["priceBuy"].AsInt;

            // The "i"-prefixed keys are passed as the separate Plus arguments of
            // ItemController.Create, not folded into Info.
            float hpPlus = arrWeapons[i]["ihp"].AsFloat;
            int attackphyPlus = arrWeapons[i]["iattackphy"].AsInt;
            int armorphyPlus = arrWeapons[i]["iarmorphy"].AsInt;
            float critPlus = arrWeapons[i]["icrit"].AsFloat;
            int manaPlus = arrWeapons[i]["imana"].AsInt;
            int attackmagicPlus = arrWeapons[i]["iattackmagic"].AsInt;
            int armormagicPlus = arrWeapons[i]["iarmormagic"].AsInt;
            int dodgePlus = arrWeapons[i]["idodge"].AsInt;

            // Fresh catalog items start at upgrade level 1, with the upgrade price equal to
            // coinCost, no jewel boxes, and all four jewel slots set to -1.
            int levelUpgrade = 1;
            int priceUpgrade = coinCost;
            int countBoxJewel = 0; 
            int jewel1 = -1;
            int jewel2 = -1;
            int jewel3 = -1;
            int jewel4 = -1;

            Info info = Info.Create(levelUpgrade, hp, attackphy, armorphy, crit, mana, attackmagic, armormagic, dodge, coinCost, priceSell, levelWear, priceUpgrade, priceBuy, nameW, countBoxJewel, jewel1, jewel2, jewel3, jewel4);

            Items.Add(ItemController.Create(itemID, levelID, itemType, TypeCha, info, isUse, posList, hpPlus, attackphyPlus, armorphyPlus, critPlus, manaPlus, attackmagicPlus, armormagicPlus, dodgePlus));
        }
    }

    /// <summary>
    /// Searches the player's bag, not the catalog; that is the only place a real ItemID is matched.
    /// </summary>
    public static ItemController GetListItemByID(int id)
    {
        ItemController item = null;
        for (int i = 0; i < ItemBags.Count; i++)
        {
            if (ItemBags[i].ItemID == id)
            {
                item = ItemBags[i];
                break;
            }
        }
        return item;
    }

    /// <summary>
    /// All three keys must match. For example, type 2, levelID 3, isBoy 1 returns the first catalog
    /// entry with typeOfItem 2, levelID 3 and typeCha 1, or null if there is none.
    /// </summary>
    public static ItemController GetInfoItemBytype(int type, int levelID, int isBoy)
    {
        ItemController item = null;
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].typeOfItem == type && Items[i].levelID == levelID && Items[i].typeCha == isBoy)
            {
                item = Items[i];
                break;
            }
        }
        return item;
    }

    public static ItemController GetInfoItemRefreshBytype(int id)
    {
        ItemController item = null;
        for (int i = 0; i < ItemRefresh.Count; i++)
        {
            if (ItemRefresh[i].ItemID == id)
            {
                item = ItemRefresh[i];
                break;
            }
        }
        return item;
    }

    public static InfoPet GetPetsByID(int id)
    {
        InfoPet item = null;
        for (int i = 0; i < PetBags.Count; i++)
        {
            if (PetBags[i].petID == id)
            {
                item = PetBags[i];
                break;
            }
        }
        return item;
    }
}
