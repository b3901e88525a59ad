/*
 * Shows an item icon in the jewel bag view; clicking it asks BagJewelController to create an
 * instance for the item's ID. SetInfo loads the item from DataController and draws it.
 * SetInfoAgain refreshes only the level text from the stored item, so SetInfo has to come first.
 * Unlike the other icon scripts, it never swaps the frame sprite.
 */
using UnityEngine;

public class ItemCraft : MonoBehaviour
{
    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public int posInList;
    int levelUpgrade;
    public int typeCha;
    /// <summary>
    /// Must be set before a click, which reads its BagJewelController directly.
    /// </summary>
    public GameObject BagJewel;

    ItemController Items;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshLevelUpgrade;

    public void SetInfo(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        posInList = Items.posList;
        typeOfItem = Items.typeOfItem;
        levelUpgrade = Items.Information.levelUpgrade;
        typeCha = Items.typeCha;
        SetImage();
    }
    public void SetInfoAgain()
    {
        // Re-reads the level from the item stored by SetInfo: 0..10 shows Lv.N, and 11 or more
        // shows Max.
        levelUpgrade = Items.Information.levelUpgrade;
        if (levelUpgrade < 11)
        {
            textMeshLevelUpgrade.text = "Lv." + levelUpgrade.ToString();
        }
        else
        {
            textMeshLevelUpgrade.text = "Max";
        }
        textMeshLevelUpgrade.Commit();
    }
    void OnclickMyseft()
    {
        AudioController.Instance.SoundButtonAll();
        // Sends the data ID copied in SetInfo, not the bag position posInList.
        BagJewel.GetComponent<BagJewelController>().InstanceItem(ItemID);
    }

    public void SetImage()
    {
        // typeCha 0 uses the Boy arrays and anything else the Girl ones. typeOfItem 0..5 chooses
        // the array and levelID the entry, so typeCha 0, type 5, levelID 1 draws
        // namespriteTTBoy[1]. Other types keep the current sprite.
        if (typeCha == 0)
        {
            switch (typeOfItem)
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
                case 5:
                    spriteItem.SetSprite(GameManager.namespriteTTBoy[levelID]);
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (typeOfItem)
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
                case 5:
                    spriteItem.SetSprite(GameManager.namespriteTTGirl[levelID]);
                    break;
                default:
                    break;
            }
        }
        // Only the label changes here; unlike the other icon scripts, no frame sprite is set.
        if (levelUpgrade < 11)
        {
            textMeshLevelUpgrade.text = "Lv." + levelUpgrade.ToString();
        }
        else
        {
            textMeshLevelUpgrade.text = "Max";
        }
        textMeshLevelUpgrade.Commit();
    }
}
