/*
 * Starts an in-app purchase for one of four diamond packs chosen by the button's IndexController
 * index, then opens the success dialog with BigType 2 for that index.
 */
using UnityEngine;

public class ShopDiamonController : MonoBehaviour
{
    public ShopController shopCon;
    void OnclickBuyDiamon(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int type = uiitem.gameObject.GetComponent<IndexController>().index;
        switch (type)
        {
            case 0:
                InappController.Buy("com.privirex.soulwarriors.pay.gold.60");
                break;
            case 1:
                InappController.Buy("com.privirex.soulwarriors.pay.gold.350");
                break;
            case 2:
                InappController.Buy("com.privirex.soulwarriors.pay.gold.800");
                break;
            case 3:
                InappController.Buy("com.privirex.soulwarriors.pay.gold.1800");
                break;
        }
        // Runs right after the switch for every index, including one that matched no case, so the
        // dialog is created as soon as Buy returns.
        Loadresource(type);

    }

    void Loadresource(int typeP)
    {
        GameObject boardMS = Instantiate(Resources.Load("MenuShop/DialogSuccess"), this.transform.position, Quaternion.identity) as GameObject;
        boardMS.GetComponent<DialogSuccessController>().BigType = 2;
        boardMS.GetComponent<DialogSuccessController>().type = typeP;
    }
}
