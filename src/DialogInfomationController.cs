/*
 * Shows one bag item in a detail dialog and acts on it through the BagController in systemBag.
 * GetInfo copies the item's ids and draws its sprite, name, levels, prices, nonzero stats and gem
 * sockets. When typeClick is 0, Equip and Sell are offered; any other value offers Unequip.
 * Upgrade adds per-level stat gains until level 11, then evolves the item into the next levelID
 * model. Closing moves the dialog out of view instead of destroying it, and certain tutorial steps
 * place a hand pointer on Equip or Upgrade.
 */
using System.Collections;
using UnityEngine;

public class DialogInfomationController : MonoBehaviour
{
    public int typeClick = 0;
    public int ItemID = 0;
    public int levelID = 0;
    public int typeOfItem = 0;
    public int typeCha = 0;
    public int numberinList = 0;

    ItemController Items;
    /// <summary>
    /// This is the current tutorial hand; ShowHand keeps at most one.
    /// </summary>
    GameObject tu;

    /// <summary>
    /// The order matches the stat array built in SetImage.
    /// </summary>
    string[] nameStat = { "Health:", "Ph Atk:", "Ph Def:", "Crit:", "Mana:", "Magic Atk:", "Magic Def:", "Dodge:" };
    string[] nameJewel = { "gem_0", "gem_1", "gem_2", "gem_3", "gem_4", "gem_5", "gem_6", "gem_7", "gem_8" };
    /// <summary>
    /// Indexed by levelID 0 to 5, for both the name colour and the flash-back colour.
    /// </summary>
    Color[] colorLevel =
    {
        new Color(1, 1, 1, 1),
        new Color(0.48f, 1, 0.43f, 1),
        new Color(0, 0.95f, 1, 1),
        new Color(1, 1, 0, 1),
        new Color(1, 0, 1, 1),
        new Color(1, 0, 0, 1)
    };
    // object
    public BagController systemBag;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshName;
    public tk2dTextMesh textMeshLevelUpgrade;
    public tk2dTextMesh textMeshLevelWear;
    public tk2dTextMesh textMeshPriceSell;
    public tk2dTextMesh textMeshPriceUpgrade;
    public tk2dTextMesh textMeshStone;
    public tk2dTextMesh[] textMeshInfo;
    public tk2dTextMesh[] textMeshInfoTrust;
    public tk2dSprite[] spriteJewel;
    public GameObject[] lockJewel;

    public GameObject IconItem;
    public GameObject BtnEquip;
    public GameObject BtnUnequip;
    public GameObject systemSell;
    public GameObject btnUpgrade;

    public void GetInfo(int id)
    {
        // The id is expected to be in the bag, since Items is dereferenced at once. Its ids are
        // copied into the public fields the other methods use.
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        typeCha = Items.typeCha;
        SetButton();
        SetImage();
        // The hand goes on Equip at tutorial steps (2, 2) and (4, 9), and on Upgrade at (3, 3).
        if ((GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 2) || (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 9))
            ShowHand(BtnEquip.transform);
        else if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 3)
            ShowHand(btnUpgrade.transform);
    }

    void SetButton()
    {
        BtnEquip.SetActive(typeClick == 0);
        BtnUnequip.SetActive(typeClick != 0);
        systemSell.SetActive(typeClick == 0);
    }

    public void SetImage()
    {
        Info info = Items.Information;
        // Boy tables are used when typeCha is 0, girl tables otherwise. Rows follow typeOfItem 0
        // to 5 (weapon, head, armor, ring, necklace, TT), and columns follow levelID.
        string[][] nameSprite = typeCha == 0
            ? new string[][] { GameManager.namespriteWeaponBoy, GameManager.namespriteHeadBoy, GameManager.namespriteArmorBoy, GameManager.namespriteRingBoy, GameManager.namespriteNecklaceBoy, GameManager.namespriteTTBoy }
            : new string[][] { GameManager.namespriteWeaponGirl, GameManager.namespriteHeadGirl, GameManager.namespriteArmorGirl, GameManager.namespriteRingGirl, GameManager.namespriteNecklaceGirl, GameManager.namespriteTTGirl };
        spriteItem.SetSprite(nameSprite[typeOfItem][levelID]);
        textMeshName.text = info.name;
        textMeshName.color = colorLevel[levelID];
        // Level 11 or above is shown as "Max".
        textMeshLevelUpgrade.text = info.levelUpgrade < 11 ? "Lv." + info.levelUpgrade.ToString() : "Max";
        textMeshLevelWear.text = "Lv." + info.levelWear.ToString();
        textMeshPriceSell.text = info.priceSell.ToString();
        textMeshPriceUpgrade.text = info.priceUpgrade.ToString();
        // Below level 11 the count of upgrade stones for this levelID is shown; at 11 or above,
        // the count of max stones.
        textMeshStone.text = "X" + (info.levelUpgrade < 11 ? GameManager.numberJewelUP[levelID] : GameManager.numberJewelUPMax[levelID]).ToString();
        // Upgrade is hidden only when the item is at level 11 or above and at levelID 5.
        btnUpgrade.SetActive(info.levelUpgrade < 11 || levelID < 5);

        float[] stat = { info.hp, info.attackphy, info.armorphy, info.crit, info.mana, info.attackmagic, info.armormagic, info.dodge };
        int n = 0;
        // Nonzero stats are packed into the first rows. For example, hp 120, attackphy 0 and
        // armorphy 15 give row 0 "Health:" 120 and row 1 "Ph Def:" 15.
        for (int i = 0; i < stat.Length && n < textMeshInfo.Length; i++)
        {
            if (stat[i] != 0)
            {
                textMeshInfo[n].text = nameStat[i];
                textMeshInfoTrust[n].text = stat[i].ToString();
                textMeshInfo[n].Commit();
                textMeshInfoTrust[n].Commit();
                n++;
            }
        }
        for (int i = 0; i < textMeshInfo.Length; i++)
        {
            textMeshInfo[i].gameObject.SetActive(i < n);
            textMeshInfoTrust[i].gameObject.SetActive(i < n);
        }

        int[] jewel = { info.jewel1, info.jewel2, info.jewel3, info.jewel4 };
        for (int i = 0; i < 4; i++)
        {
            // The slot is locked past countBoxJewel, and -1 marks an empty socket, as on the gem
            // screen.
            lockJewel[i].SetActive(i >= info.countBoxJewel);
            spriteJewel[i].gameObject.SetActive(jewel[i] != -1);
            if (jewel[i] != -1)
                spriteJewel[i].SetSprite(nameJewel[jewel[i]]);
        }
        textMeshName.Commit();
        textMeshLevelUpgrade.Commit();
        textMeshLevelWear.Commit();
        textMeshPriceSell.Commit();
        textMeshPriceUpgrade.Commit();
        textMeshStone.Commit();
    }

    void ShowHand(Transform target)
    {
        if (tu != null)
            Destroy(tu);
        tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = transform;
        // The hand takes the button's x and y with z at -5, and TutorialController gets the dialog
        // as its _target.
        tu.transform.position = new Vector3(target.position.x, target.position.y, -5f);
        tu.GetComponent<TutorialController>()._target = gameObject;
    }

    private void OnTap()
    {
        if (tu != null)
            Destroy(tu);
        // The dialog is parked at (0, 10, -1) rather than destroyed, so it can be opened again.
        transform.position = new Vector3(0, 10, -1);
    }

    IEnumerator Flash(tk2dTextMesh textMesh, Color back)
    {
        // The text turns red for 0.25 seconds, then returns to the given colour.
        textMesh.color = new Color(1, 0, 0, 1);
        yield return new WaitForSeconds(0.25f);
        textMesh.color = back;
    }

    public void OnclickEquip()
    {
        AudioController.Instance.SoundButtonAll();
        if (tu != null)
            Destroy(tu);
        bool isB = systemBag.isBoy;
        // Wearing for the wrong hero flashes the name. A hero level below levelWear flashes the
        // wear level.
        if (typeCha != (isB ? 0 : 1))
        {
            StartCoroutine(Flash(textMeshName, colorLevel[levelID]));
        }
        else if ((isB ? GameManager.lvBoy : GameManager.lvGirl) < Items.Information.levelWear)
        {
            StartCoroutine(Flash(textMeshLevelWear, new Color(1, 1, 1, 1)));
        }
        else
        {
            int[] indexItem = isB ? GameManager.indexItemBoy : GameManager.indexItemGirl;
            // Whatever is already worn in that slot is passed to CheckIsUse before the new item is
            // marked worn.
            if (indexItem[typeOfItem] != -1)
                systemBag.CheckIsUse(indexItem[typeOfItem]);
            Items.isUse = 1;
            Destroy(IconItem);
            systemBag.InstanceItem(ItemID);
            systemBag.AfterWearItem();
            OnTap();
        }
        // These tutorial steps advance whether or not the equip went through.
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1)
            systemBag.tutorialGirl();
        else if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10)
            systemBag.tutorialCloseBag();
    }

    private void OnclickUnEquip()
    {
        AudioController.Instance.SoundButtonAll();
        systemBag.InstanceItemClose(ItemID, typeOfItem);
        Destroy(IconItem);
        systemBag.AfterWearItem();
        OnTap();
    }

    private void OnclickSell()
    {
        AudioController.Instance.SoundSell();
        GameManager.totalCoin += Items.Information.priceSell;
        // Selling adds priceSell to the coins and drops the item from the bag list before the
        // layout is sorted again.
        DataController.ItemBags.Remove(Items);
        Destroy(IconItem);
        systemBag.SortLayer();
        OnTap();
    }

    public void OnclickUpgradeItem()
    {
        AudioController.Instance.SoundButtonAll();
        Info info = Items.Information;
        // A normal upgrade applies below level 11. At 11 or above the item evolves, which needs a
        // model at levelID + 1 from GetInfoItemBytype.
        bool isMax = info.levelUpgrade >= 11;
        int[] stone = isMax ? GameManager.numberJewelUPMax : GameManager.numberJewelUP;
        ItemController next = isMax && levelID < 5 ? DataController.GetInfoItemBytype(typeOfItem, levelID + 1, typeCha) : null;
        // The stone check comes before the coin check. A max-level item with no next model, or no
        // stone for this levelID, only flashes the stone count.
        if ((isMax && next == null) || stone[levelID] < 1)
        {
            StartCoroutine(Flash(textMeshStone, new Color(1, 1, 1, 1)));
        }
        else if (GameManager.totalCoin < info.priceUpgrade)
        {
            systemBag.MenuShopCon.ChangeColortextCoin();
        }
        else
        {
            stone[levelID]--;
            GameManager.totalCoin -= info.priceUpgrade;
            if (!isMax)
            {
                // Each stat grows by its per-level increment. For example, level 3 with hp 100 and
                // currentHP 12 becomes level 4 with hp 112.
                info.levelUpgrade++;
                info.hp += Items.currentHP; info.attackphy += Items.currentAtkPhy; info.armorphy += Items.currentArmorPhy; info.crit += Items.currentCrit;
                info.mana += Items.currentMana; info.attackmagic += Items.currentAtkmagic; info.armormagic += Items.currentArmormagic; info.dodge += Items.currentDodge;
            }
            else
            {
                // evolve: the item becomes the next colour's model, upgrade level back to 1, gems kept
                Info n = next.Information;
                // Stats and prices are replaced by the next model's values, not added to them. The
                // dialog's levelID and the item's levelID both go up by one.
                levelID = ++Items.levelID;
                info.levelUpgrade = 1;
                info.hp = n.hp; info.attackphy = n.attackphy; info.armorphy = n.armorphy; info.crit = n.crit;
                info.mana = n.mana; info.attackmagic = n.attackmagic; info.armormagic = n.armormagic; info.dodge = n.dodge;
                info.coinCost = n.coinCost; info.priceSell = n.priceSell; info.levelWear = n.levelWear; info.priceUpgrade = n.priceUpgrade; info.priceBuy = n.priceBuy; info.name = n.name;
                Items.currentHP = next.currentHP; Items.currentAtkPhy = next.currentAtkPhy; Items.currentArmorPhy = next.currentArmorPhy; Items.currentCrit = next.currentCrit;
                Items.currentMana = next.currentMana; Items.currentAtkmagic = next.currentAtkmagic; Items.currentArmormagic = next.currentArmormagic; Items.currentDodge = next.currentDodge;
            }
            if (typeClick == 0)
            {
                // After an evolve, the bag icon is rebuilt from the id. Otherwise it only redraws.
                if (isMax)
                    IconItem.GetComponent<InfoItemController>().SetData(ItemID);
                else
                    IconItem.GetComponent<InfoItemController>().SetDataAgain();
            }
            else if (isMax)
            {
                // re-wear: the slot icon, wear* and the hero's look follow the new colour
                systemBag.InstanceItem(ItemID);
                // After the item is worn again, the last child of its BG_item slot is taken as the
                // new icon.
                Transform slot = systemBag.BG_item[typeOfItem].transform;
                IconItem = slot.GetChild(slot.childCount - 1).gameObject;
            }
            else
            {
                IconItem.GetComponent<ItemInUse>().SetInfoAgain();
            }
            systemBag.setTextInfoPlayer();
            SetImage();
        }
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 9)
            ShowHand(BtnEquip.transform);
    }
}
