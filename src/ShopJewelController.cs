/*
 * Sells equipment jewels for coins. On Start the twelve descriptions are filled by system
 * language. A click takes the price for the button's IndexController index and raises one
 * GameManager counter. On success it shows the success dialog with BigType 4; on a shortfall it
 * calls ShopController.cgCoin.
 */
using UnityEngine;

public class ShopJewelController : MonoBehaviour
{
    /// <summary>
    /// Prices double within each half: 1000 to 32000 for indexes 0 to 5, and 20000 to 640000 for
    /// indexes 6 to 11.
    /// </summary>
    int[] price = { 1000,2000,4000,8000,16000,32000,20000,40000,80000,160000,320000,640000 };

    public tk2dTextMesh[] textMeshDes;

    public ShopController shopCon;

    /// <summary>
    /// Descriptions per button index: entries 0 to 5 are the "upgrade" jewels and entries 6 to 11
    /// the "evolve" jewels, each running from white to red.
    /// </summary>
    string[] DesSupportVN = {"Cường hóa trang bị màu trắng", "Cường hóa trang bị màu xanh lá cây", "Cường hóa trang bị màu xanh da trời", "Cường hóa trang bị màu vàng", "Cường hóa trang bị màu tím",
     "Cường hóa trang bị màu đỏ","Tiến hóa trang bị màu trắng", "Tiến hóa trang bị màu xanh lá cây", "Tiến hóa trang bị màu xanh da trời", "Tiến hóa trang bị màu vàng", "Tiến hóa trang bị màu tím",
     "Tiến hóa trang bị màu đỏ"
    };

    string[] DesSupportEN = {"Upgrade white equipment", "Upgrade green equipment", "Upgrade blue equipment", "Upgrade yellow equipment", "Upgrade purple equipment", "Upgrade red equipment",
     "Evolve white equipment", "Evolve green equipment", "Evolve blue equipment", "Evolve yellow equipment", "Evolve purple equipment", "Evolve red equipment"
    };

    /// <summary>
    /// Vietnamese text is used only when the system language is Vietnamese; every other language
    /// gets the English entry at the same index.
    /// </summary>
    void Start()
    {
        for(int i=0; i < textMeshDes.Length; i++)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshDes[i].text = DesSupportVN[i];
            }
            else
            {
                textMeshDes[i].text = DesSupportEN[i];
            }
            textMeshDes[i].Commit();
        }
    }

    void OnclickBuyItemSupport(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int type = uiitem.gameObject.GetComponent<IndexController>().index;

        if (GameManager.totalCoin >= price[type])
        {
            GameManager.totalCoin -= price[type];
            // Indexes 0 to 5 add one to numberJewelUP at the same position, and indexes 6 to 11
            // add one to numberJewelUPMax at index - 6. For example, index 8 raises
            // numberJewelUPMax[2].
            switch (type)
            {
                case 0:
                    GameManager.numberJewelUP[0]++;
                    break;
                case 1:
                    GameManager.numberJewelUP[1]++;
                    break;
                case 2:
                    GameManager.numberJewelUP[2]++;
                    break;
                case 3:
                    GameManager.numberJewelUP[3]++;
                    break;
                case 4:
                    GameManager.numberJewelUP[4]++;
                    break;
                case 5:
                    GameManager.numberJewelUP[5]++;
                    break;
                case 6:
                    GameManager.numberJewelUPMax[0]++;
                    break;
                case 7:
                    GameManager.numberJewelUPMax[1]++;
                    break;
                case 8:
                    GameManager.numberJewelUPMax[2]++;
                    break;
                case 9:
                    GameManager.numberJewelUPMax[3]++;
                    break;
                case 10:
                    GameManager.numberJewelUPMax[4]++;
                    break;
                case 11:
                    GameManager.numberJewelUPMax[5]++;
                    break;
            }
            // The early return keeps cgCoin from running after a successful purchase.
            Loadresource(type);
            return;
        }
        shopCon.cgCoin();
    }

    void Loadresource(int typeP)
    {
        GameObject boardMS = Instantiate(Resources.Load("MenuShop/DialogSuccess"), this.transform.position, Quaternion.identity) as GameObject;
        // BigType 4 and the jewel index tell the dialog which purchase to present.
        boardMS.GetComponent<DialogSuccessController>().BigType = 4;
        boardMS.GetComponent<DialogSuccessController>().type = typeP;
    }
}
