/*
 * Exchanges diamonds for coins in the shop. A button's IndexController index picks one of four
 * packs. When the player has enough diamonds the price is deducted, the coins are added, a success
 * dialog is created and the coin missions are brought up to the new total. Otherwise
 * ShopController is asked to flag the diamond amount.
 */
using UnityEngine;


public class ShopChangeCoinController : MonoBehaviour
{
    /// <summary>
    /// Diamond cost per pack index; the coins granted for each index are in the switch below.
    /// </summary>
    int[] price = { 50, 100, 600, 1500 };

    public ShopController shopCon;

    void OnclickBuyCoin(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int type = uiitem.gameObject.GetComponent<IndexController>().index;

        // The check uses >=, so spending exactly the whole balance is allowed. On failure nothing
        // is deducted, and only cgDiamond runs.
        if (GameManager.totalDiamon >= price[type])
        {
            GameManager.totalDiamon -= price[type];
            switch (type)
            {
                case 0:
                    GameManager.totalCoin += 40000;
                    break;
                case 1:
                    GameManager.totalCoin += 100000;
                    break;
                case 2:
                    GameManager.totalCoin += 630000;
                    break;
                case 3:
                    GameManager.totalCoin += 1600000;
                    break;
            }
            Loadresource(type);
            // Keeps the coin missions' high-water progress current even while the mission screen
            // is closed.
            CheckMissisonCoin();
            return;
        }
        shopCon.cgDiamond();
    }

    void CheckMissisonCoin()
    {
        for (int i = 6; i < 10; i++)
        {
            if (GameManager.totalCoin > GameManager.progressMision[i])
            {
                GameManager.progressMision[i] = GameManager.totalCoin;
            }

        }
    }

    void Loadresource(int typeP)
    {
        GameObject boardMS = Instantiate(Resources.Load("MenuShop/DialogSuccess"), this.transform.position, Quaternion.identity) as GameObject;
        // BigType 1 together with the pack index tells the dialog which purchase to present.
        boardMS.GetComponent<DialogSuccessController>().BigType = 1;
        boardMS.GetComponent<DialogSuccessController>().type = typeP;
    }
}
