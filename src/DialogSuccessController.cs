/*
 * Fills a reward or purchase result dialog once, in Start, from three fields that must be set
 * before its first frame. BigType picks the category, type picks the entry in that category's
 * arrays, and indexBuy picks a quantity label. Pets show an animation in the pet panel. Every
 * other category shows a sprite in the item panel, with a currency icon beside the text only for
 * coins and diamonds. Descriptions follow the system language, Vietnamese or English, while names
 * are always English.
 */
using UnityEngine;


public class DialogSuccessController : MonoBehaviour
{
    /// <summary>
    /// 0 is pet, 1 coins, 2 diamonds, 3 support items and 4 jewels. Any other value shows the item
    /// panel without setting its sprite or texts.
    /// </summary>
    public int BigType = 0;
    /// <summary>
    /// Index into the arrays of the chosen category: 0 to 5 for pets, 0 to 3 for coins and
    /// diamonds, 0 to 9 for support items and 0 to 11 for jewels.
    /// </summary>
    public int type = 0;
    /// <summary>
    /// 0 hides the quantity label, 1 shows x5, and any other positive value shows x4.
    /// </summary>
    public int indexBuy = 0;
    string[] namePet =
    {
        "Angel",
        "Satan",
        "Frog",
        "Fox",
        "Pig",
        "Lion"
    };

    /// <summary>
    /// The coin arrays nameCoin, nameSpriteCoin and desCoin are parallel, with four entries each.
    /// </summary>
    string[] nameCoin =
    {
        "Bag of coins",
        "Box of coins",
        "Chest of coins",
        "Mountain of coins"
    };

    /// <summary>
    /// Used as the names in the diamond category (BigType 2), at the same index as nameSpriteDiamon
    /// and desDiamon.
    /// </summary>
    string[] nameGold =
    {
        "Pile of golds",
        "Bag of golds",
        "Sack of golds",
        "Chest of golds"
    };

    /// <summary>
    /// Ten entries, parallel with nameSpriteSupport, DesSupportVN and DesSupportEN.
    /// </summary>
    string[] nameSupport =
    {
        "Holy Health",
        "Holy War",
        "Holy Energy",
        "Small Exp Potion",
        "Medium Exp Potion",
        "Large Exp Potion",
        "Huge Exp Potion",
        "Jewel Purple",
        "Jewel Red",
        "Jewel Blue"
    };

    /// <summary>
    /// Twelve entries. The first six pair with the JewelUP sprites and the upgrade texts, the last
    /// six with JewelLastUP and the evolve texts.
    /// </summary>
    string[] nameJewel =
    {
        "Red Gem",
        "Brown Gem",
        "Green Gem",
        "Blue Gem",
        "Cerulean Gem",
        "Purple Gem",
        "Red Stone",
        "Brown Stone",
        "Green Stone",
        "Blue Stone",
        "Cerulean Stone",
        "Purple Stone"
    };

    string[] nameAnim =
    {
        "Pet1",
        "Pet2",
        "Pet3",
        "Pet4",
        "Pet5",
        "Pet6"
    };

    string[] desPetVN =
    {
        "Tăng 15% thủ ",
        "Tăng 15% máu",
        "Tăng 15% choáng quái vật",
        "Tăng 15% chí mạng",
        "Tăng 15% tỉ lệ đóng băng quái vật",
        "Tăng 15% tỉ lệ dính độc quái vật"
    };

    string[] desPetEN =
    {
        "Increase 15% defense",
        "Increase 15% health",
        "Increase 15% stun rate",
        "Increase 15% critical chance",
        "Increase 15% chance to freeze",
        "Increase 15% chance to poison"
    };

    string[] nameSpriteCoin =
    {
        "ui_goods_props_2-0",
        "ui_goods_props_2-1",
        "ui_goods_props_2-2",
        "ui_goods_props_2-3"
    };

    /// <summary>
    /// Shown as the amount next to the coin icon. The text is displayed as is and not parsed.
    /// </summary>
    string[] desCoin =
    {
        " 40000",
        " 100000",
        " 630000",
        " 1600000"
    };

    string[] nameSpriteDiamon =
    {
        "diamond",
        "ui_goods_props_0-1",
        "ui_goods_props_0-2",
        "ui_goods_props_0-3"
    };

    /// <summary>
    /// Shown as the amount next to the diamond icon, at the same index as nameSpriteDiamon.
    /// </summary>
    string[] desDiamon =
    {
        " 60",
        " 350",
        " 800",
        " 1800"
    };


    string[] nameSpriteSupport =
    {
        "ui_goods_props_3-0",
        "ui_goods_props_3-1",
        "ui_goods_props_3-2",
        "ui_goods_props_3-3",
        "ui_goods_props_3-4",
        "ui_goods_props_3-5",
        "ui_goods_props_3-6",
        "gem_6",
        "gem_7",
        "gem_8",
    };
    string[] DesSupportVN =
    {
       "Tăng 2 lần máu tối đa trong 1 màn chơi",
       "Tăng 2 lần sát thương của anh hùng trong 1 màn chơi ",
       "Tăng 2 lần năng lượng tối đa trong 1 màn chơi ",
       "+5000 Kinh Nghiệm",
       "+16500 Kinh Nghiệm",
       "+40500 Kinh Nghiệm",
       "+88000 Kinh Nghiệm",
       "Tăng 0.5% hút máu và 3% né tránh",
       "Tăng 0.5% hút máu và 3% năng lượng",
       "Tăng 0.5% hút máu và 3% sát thương",
        
    };
    string[] DesSupportEN =
    {
        "Double health in a battle",
        " Double hero’s damage in a battle",
        "Double mana in a battle",
        "+5000 Exp",
       "+16500 Exp",
       "+40500 Exp",
       "+88000 Exp",
       "Increase 0.5% life steal and 3% dodge",
       " Increase 0.5% life steal and 3% mana",
       "Increase 0.5% life steal and 3% damage",
    };
    string[] nameSpriteJewel =
    {
        "JewelUP1",
        "JewelUP2",
        "JewelUP3",
        "JewelUP4",
        "JewelUP5",
        "JewelUP6",
        "JewelLastUP1",
        "JewelLastUP2",
        "JewelLastUP3",
        "JewelLastUP4",
        "JewelLastUP5",
        "JewelLastUP6"
    };
    string[] DesJewelVN =
    {
       "Cường hóa trang bị màu trắng",
       "Cường hóa trang bị màu xanh lá cây",
       "Cường hóa trang bị màu xanh da trời",
       "Cường hóa trang bị màu vàng",
       "Cường hóa trang bị màu tím",
       "Cường hóa trang bị màu đỏ",
       "Tiến hóa trang bị màu trắng",
       "Tiến hóa trang bị màu xanh lá cây",
       "Tiến hóa trang bị màu xanh da trời",
       "Tiến hóa trang bị màu vàng",
       "Tiến hóa trang bị màu tím",
       "Tiến hóa trang bị màu đỏ",
        
    };
    string[] DesJewelEN =
    {
       "Upgrade white equipment",
       "Upgrade green equipment",
       "Upgrade blue equipment",
       "Upgrade yellow equipment",
       "Upgrade purple equipment",
       "Upgrade red equipment",
       "Evolve white equipment",
       "Evolve green equipment",
       "Evolve blue equipment",
       "Evolve yellow equipment",
       "Evolve purple equipment",
       "Evolve red equipment",
    };
    // object

    public tk2dSpriteAnimator anim;
    public tk2dSprite spriteItem;
    public tk2dSprite spriteCoinAndGem;

    public tk2dTextMesh textMeshDes;
    public tk2dTextMesh textMeshName;
    public tk2dTextMesh textMeshQlt;

    public GameObject stPet;
    public GameObject stItem;

    /// <summary>
    /// Runs once before the first frame, so changing the fields later does not redraw the dialog.
    /// </summary>
    private void Start()
    {
        if (BigType == 0)
        {
            stPet.SetActive(true);
            stItem.SetActive(false);
            // The pet branch plays an animation and leaves spriteItem untouched.
            anim.Play(nameAnim[type]);
            if(Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshDes.text = desPetVN[type];
            }
            else
            {
                textMeshDes.text = desPetEN[type];
            }
            // With no currency icon the description starts at x -1. The coin and diamond cases
            // shift it to -0.68 to leave room for the icon.
            textMeshDes.gameObject.transform.localPosition = new Vector3(-1f, 0.33f, 0);
            // The currency icon is hidden for pets, support items and jewels.
            spriteCoinAndGem.gameObject.SetActive(false);
            textMeshName.text = namePet[type];
        }
        else
        {
            stItem.SetActive(true);
            stPet.SetActive(false);
            // Example: BigType 2 with type 1 sets sprite ui_goods_props_0-1, the diamond icon, the
            // text " 350" and the name Bag of golds.
            switch (BigType)
            {
                case 1:
                    spriteItem.SetSprite(nameSpriteCoin[type]);
                    spriteCoinAndGem.gameObject.SetActive(true);
                    spriteCoinAndGem.SetSprite("coin");
                    textMeshDes.text = desCoin[type];
                    textMeshDes.gameObject.transform.localPosition = new Vector3(-0.68f, 0.33f, 0);
                    textMeshName.text = nameCoin[type];
                    break;
                case 2:
                    spriteItem.SetSprite(nameSpriteDiamon[type]);
                    spriteCoinAndGem.gameObject.SetActive(true);
                    spriteCoinAndGem.SetSprite("diamond");
                    textMeshDes.text = desDiamon[type];
                    textMeshDes.gameObject.transform.localPosition = new Vector3(-0.68f, 0.33f, 0);
                    // Diamond rewards take their names from nameGold at the same index.
                    textMeshName.text = nameGold[type];
                    break;
                case 3:
                    spriteItem.SetSprite(nameSpriteSupport[type]);
                    spriteCoinAndGem.gameObject.SetActive(false);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMeshDes.text = DesSupportVN[type];
                    }
                    else
                    {
                        textMeshDes.text = DesSupportEN[type];
                    }
                    textMeshDes.gameObject.transform.localPosition = new Vector3(-1f, 0.33f, 0);
                    textMeshName.text = nameSupport[type];
                    break;
                case 4:
                    spriteItem.SetSprite(nameSpriteJewel[type]);
                    spriteCoinAndGem.gameObject.SetActive(false);
                    if (Application.systemLanguage == SystemLanguage.Vietnamese)
                    {
                        textMeshDes.text = DesJewelVN[type];
                    }
                    else
                    {
                        textMeshDes.text = DesJewelEN[type];
                    }
                    textMeshDes.gameObject.transform.localPosition = new Vector3(-1f, 0.33f, 0);
                    textMeshName.text = nameJewel[type];
                    break;
                default: break;
            }   
        }
        // Zero and negative values both hide the quantity label.
        if (indexBuy > 0)
        {
            textMeshQlt.gameObject.SetActive(true);
            if(indexBuy == 1)
            {
                textMeshQlt.text = "x5";
            }
            else
            {
                textMeshQlt.text = "x4";
            }
            // The label is committed only when shown; a hidden label keeps its old mesh.
            textMeshQlt.Commit();
        }
        else { textMeshQlt.gameObject.SetActive(false); }
        // Both texts are committed last, after every branch has set them.
        textMeshDes.Commit();
        textMeshName.Commit();
        
    }

    private void OnClickOk()
    {
        AudioController.Instance.SoundButtonAll();
        // The whole dialog object is removed, not just hidden.
        Destroy(this.gameObject);
    }
}
