/*
 * Decides what equipment a dropped item is and draws it. During tutorial steps 0 and 1 the drop is
 * fixed to type 0, level 0, typeCha 1 and is added to the bag at once through AddItemToList.
 * Otherwise type, level and typeCha are rolled from the stage. AddItemToList copies a template
 * item from DataController, jitters its stats with ChangeItem and appends a new ItemController to
 * DataController.ItemBags.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public int type;
    public int levelID;
    public int typeCha;
    int randomType;
    int randomLevelID;
    int randomTypeCha;

    public tk2dSprite spriteItem;
    ItemController item;
    float hp1;
    float atkPhy1;
    float armorPhy1;
    float crit1;
    float mana1;
    float atkmagic1;
    float armormagic1;
    float dodge1;

    /// <summary>
    /// Jittered stats filled by ChangeItem; the float ones still hold whole numbers because each
    /// value is truncated to int.
    /// </summary>
    float hptrust;
    int atkPhytrust;
    int armorPhytrust;
    float crittrust;
    int manatrust;
    int atkMagictrust;
    int armorMagictrust;
    int dodgetrust;
    
    void Start()
    {
        #region get & set Data
        if (GameManager.Tutorial == 0 || GameManager.Tutorial == 1)
        {
            type = 0;
            levelID = 0;
            typeCha = 1;
            AddItemToList();
        }else
        {
            // The three rolls fill the random fields, which are then copied over; this path does
            // not add the item to the bag.
            getType();
            getLevelId();
            getTypeCha();
            type = randomType;
            levelID = randomLevelID;
            typeCha = randomTypeCha;
        }
        #endregion
        SetImage();
    }

    void getType()
    {
        // stage % 10 picks a row of data and a coin flip picks one of its two types; stage 23
        // gives row 3, so type 3 or 4.
        int a = GameManager.stage % 10;
        if(Random.Range(0,2) == 0)
        {
            randomType = data[a][0];
        }else
        {
            randomType = data[a][1];
        }
        
    }
    void getLevelId()
    {
        // Integer division: stages 0..9 give level 0, stage 23 gives 2 and stage 51 gives 5.
        randomLevelID = GameManager.stage / 10;
    }

    void getTypeCha()
    {
        if(Random.Range(0,10) < 5)
        {
            randomTypeCha = 0;
        }else
        {
            randomTypeCha = 1;
        }
    }

    public void SetImage()
    {
        // Same sprite choice as the inventory icons, but only types 0..4; any other type leaves
        // the sprite unchanged.
        if (typeCha == 0)
        {
            switch (type)
            {
                case 0:
                    spriteItem.SetSprite(GameManager.namespriteWeaponBoy[levelID]);
                    break;
                case 1:
                    spriteItem.SetSprite(GameManager.namespriteHeadBoy[levelID]);
                    break;
                case 2:
                    spriteItem.SetSprite(GameManager.namespriteArmorBoy[levelID]);
                    break;
                case 3:
                    spriteItem.SetSprite(GameManager.namespriteRingBoy[levelID]);
                    break;
                case 4:
                    spriteItem.SetSprite(GameManager.namespriteNecklaceBoy[levelID]);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (type)
            {
                case 0:
                    spriteItem.SetSprite(GameManager.namespriteWeaponGirl[levelID]);
                    break;
                case 1:
                    spriteItem.SetSprite(GameManager.namespriteHeadGirl[levelID]);
                    break;
                case 2:
                    spriteItem.SetSprite(GameManager.namespriteArmorGirl[levelID]);
                    break;
                case 3:
                    spriteItem.SetSprite(GameManager.namespriteRingGirl[levelID]);
                    break;
                case 4:
                    spriteItem.SetSprite(GameManager.namespriteNecklaceGirl[levelID]);
                    break;
                default:
                    break;
            }
        }
    }
    public void AddItemToList()
    {
        // The incremented counter is passed as the new item's ID.
        GameManager.CountList++;
        item = DataController.GetInfoItemBytype(type, levelID,typeCha);
        int randomIndex = Random.Range(0, 3);
        hp1 = item.Information.hp ;
        atkPhy1 = item.Information.attackphy ;
        armorPhy1 = item.Information.armorphy;
        crit1 = item.Information.crit;
        mana1 = item.Information.mana;
        atkmagic1 = item.Information.attackmagic;
        armormagic1 = item.Information.armormagic;
        dodge1 = item.Information.dodge;
        ChangeItem();
        Info newInfo = Info.Create(item.Information.levelUpgrade, hptrust, atkPhytrust, armorPhytrust, crittrust, manatrust, atkMagictrust, armorMagictrust, dodgetrust, item.Information.coinCost, item.Information.priceSell, item.Information.levelWear, item.Information.priceUpgrade, item.Information.priceBuy, item.Information.name, randomIndex,item.Information.jewel1,item.Information.jewel2,item.Information.jewel3,item.Information.jewel4);
        // ItemBags.Count is read before the Add, so it equals the index the new item takes; a bag
        // of four gives 4. The current* values come from the template unchanged.
        ItemController newItem = ItemController.Create(GameManager.CountList, levelID, type, typeCha, newInfo, 0, DataController.ItemBags.Count,item.currentHP, item.currentAtkPhy , item.currentArmorPhy ,item.currentCrit , item.currentMana , item.currentAtkmagic , item.currentArmormagic , item.currentDodge );
        DataController.ItemBags.Add(newItem);
    }
    void ChangeItem()
    {
        // Integer Random.Range(-15, 15) yields -15..14, a percentage added to the base value and
        // truncated. For example, hp 200 with -10 gives 180, and hp 75 with -15 gives 75 - 11 =
        // 64.
        hptrust = (int)(hp1 + (int)(hp1 * Random.Range(-15, 15) / 100.0f));
        atkPhytrust = (int)(atkPhy1 + (int)(atkPhy1 * Random.Range(-15, 15) / 100.0f));
        armorPhytrust = (int)(armorPhy1 + (int)(armorPhy1 * Random.Range(-15, 15) / 100.0f));
        crittrust = (int)(crit1 + (int)(crit1 * Random.Range(-15, 15) / 100.0f));
        manatrust = (int)(mana1 + (int)(mana1 * Random.Range(-15, 15) / 100.0f));
        atkMagictrust = (int)(atkmagic1 + (int)(atkmagic1 * Random.Range(-15, 15) / 100.0f));
        armorMagictrust = (int)(armormagic1 + (int)(armormagic1 * Random.Range(-15, 15) / 100.0f));
        dodgetrust = (int)(dodge1 + (int)(dodge1 * Random.Range(-15, 15) / 100.0f));
    }
    /// <summary>
    /// Ten rows indexed by stage % 10, each listing the two types a drop can take; rows 5..9 repeat
    /// rows 0..4.
    /// </summary>
    int[][] data = new int[][]{
        new int[]{0, 2},
        new int[]{2, 1},
        new int[]{1, 3},
        new int[]{3, 4},
        new int[]{4, 0},
        new int[]{0, 2},
        new int[]{2, 1},
        new int[]{1, 3},
        new int[]{3, 4},
        new int[]{4, 0}
    };
}
