/*
 * Drives one inventory icon for an equipment item. SetData looks the item up in DataController,
 * copies its fields and draws it through SetImage. SetDataAgain later re-reads only the upgrade
 * level from that stored item, so SetData must run first. A click opens the shared dialog tagged
 * Info for this item. During tutorial steps 2 and 3 the icon may carry a tutorial pointer, which
 * the click removes.
 */
using UnityEngine;

public class InfoItemController : MonoBehaviour
{
    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public int typeCha;
    public int PosInList;
    /// <summary>
    /// Upgrade level; 11 or more is shown as Max.
    /// </summary>
    int levelUpgrade;

    GameObject Info;
    GameObject tu;
    ItemController Items;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshLevelUpgrade;

    void Start()
    {
        // The dialog is found by tag only once, so a click before Start has run has no dialog to
        // configure.
        Info = GameObject.FindGameObjectWithTag("Info");
    }
    public void OnclickItem()
    {
        AudioController.Instance.SoundButtonAll();
        // Type 0 here, where ItemInUse sends 1; only this click also passes the list position.
        Info.GetComponent<DialogInfomationController>().typeClick = 0;
        Info.transform.localPosition = new Vector3(0, 0, -2);
        Info.GetComponent<DialogInfomationController>().GetInfo(ItemID);
        Info.GetComponent<DialogInfomationController>().IconItem = gameObject;
        Info.GetComponent<DialogInfomationController>().numberinList = PosInList;
        // Clicking during tutorial step 2 or 3 removes this icon's pointer, if it spawned one.
        if (GameManager.Tutorial == 2 || GameManager.Tutorial == 3)
        {
            if (tu != null)
            {
                Destroy(tu);
            }
        }
    }

    public void SetData(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        PosInList = Items.posList;
        levelUpgrade = Items.Information.levelUpgrade;
        typeCha = Items.typeCha;
        SetImage();
        // In tutorial step 2 only type 2 items get a pointer. It is loaded from Resources,
        // parented here and placed at the icon's x and y with z -5.
        if (GameManager.Tutorial == 2 && typeOfItem == 2)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = transform;
            tu.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
            tu.GetComponent<TutorialController>()._target = gameObject;
        }
    }
    /// <summary>
    /// Tutorial step 3 counterpart of the pointer in SetData, for type 0 items.
    /// </summary>
    public void Tu3()
    {
        if (GameManager.Tutorial == 3 && typeOfItem == 0)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = transform;
            tu.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
            tu.GetComponent<TutorialController>()._target = gameObject;
        }
    }
    public void SetDataAgain()
    {
        levelUpgrade = Items.Information.levelUpgrade;
        if (levelUpgrade < 11)
        {
            textMeshLevelUpgrade.text = "Lv." + levelUpgrade.ToString();
            GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_0");
        }
        else
        {
            textMeshLevelUpgrade.text = "Max";
            // At max level the frame depends on levelID: below 5 uses eqBox_4, 5 and up uses
            // eqBox_3.
            if (levelID < 5)
            {
                GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_4");
            }
            else
            {
                GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_3");
            }
        }
        textMeshLevelUpgrade.Commit();
    }
    public void SetImage()
    {
        // typeCha 0 picks the Boy sprite arrays and any other value the Girl arrays, and levelID
        // indexes the chosen array. For example, typeCha 1, type 3, levelID 2 draws
        // namespriteRingGirl[2]. Types outside 0..5 keep the current sprite.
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
        // Same label and frame rule as SetDataAgain: levelUpgrade 10 shows Lv.10 on eqBox_0, and
        // 11 shows Max.
        if (levelUpgrade < 11)
        {
            textMeshLevelUpgrade.text = "Lv." + levelUpgrade.ToString();
            GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_0");
        }
        else
        {
            textMeshLevelUpgrade.text = "Max";
            if (levelID < 5)
            {
                GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_4");
            }
            else
            {
                GetComponent<tk2dSprite>().SetSprite("ui_actorScene_imgUI_eqBox_3");
            }
            
        }
        // Commit applies the new text to the tk2d text mesh.
        textMeshLevelUpgrade.Commit();
    }
}
