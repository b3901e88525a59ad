/*
 * Sells health and mana bottle points and sets the automatic recovery percentage. Indexes 0 to 5
 * cost coins and 6 and 7 cost diamonds; each successful purchase adds points to
 * GameManager.totalbottleHealth or totalbottleMana. The board scales in on Start and shrinks
 * before being destroyed on close, as in ShopController.
 */
using UnityEngine;
using DG.Tweening;

public class ShopHealthManaController : MonoBehaviour
{
    /// <summary>
    /// Price per button index: entries 0 to 5 are in coins and 6 and 7 in diamonds; the switches
    /// below give what each one grants.
    /// </summary>
    int[] price = { 450,900,4500,7500,25000,35000,100,150 };
    public GameObject MenuShopCon;

    public GameObject board;
    public tk2dTextMesh textMeshMana;
    public tk2dTextMesh textMeshHealth;
    public tk2dTextMesh textMeshPercent;

    public tk2dUIScrollbar scroll;

    void Start()
    {

        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);

        // The stored percentage sets the scrollbar, and SettextPercent then writes the rounded
        // value back. For example, 37 becomes 0.37 and is shown as "37%".
        scroll.Value = GameManager.percentRecover/100.0f;
        SettextHealthAndMana();
        SettextPercent();
    }

    void SettextPercent()
    {
        // Rounds the scrollbar position to a whole percent, so 0.374 is stored as 37.
        GameManager.percentRecover = Mathf.RoundToInt(scroll.Value * 100);
        textMeshPercent.text = Mathf.RoundToInt(scroll.Value*100)+"%";
        textMeshPercent.Commit();
    }

    void SettextHealthAndMana()
    {
        textMeshHealth.text = GameManager.totalbottleHealth + "";
        textMeshHealth.Commit();
        textMeshMana.text = GameManager.totalbottleMana + "";
        textMeshMana.Commit();
    }


    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }

    void Delete()
    {
        Destroy(this.gameObject);
    }

    void OnclickBuy(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int type = uiitem.gameObject.GetComponent<IndexController>().index;
        // Indexes below 6 are paid in coins. Health and mana alternate: even indexes add health
        // and odd ones add mana, in amounts of 600, 6000 and 36000.
        if(type<6)
        {
            if(GameManager.totalCoin>=price[type])
            {
                GameManager.totalCoin -= price[type];
                switch (type)
                {
                    case 0:
                        GameManager.totalbottleHealth += 600;
                        break;
                    case 1:
                        GameManager.totalbottleMana += 600;
                        break;
                    case 2:
                        GameManager.totalbottleHealth += 6000;
                        break;
                    case 3:
                        GameManager.totalbottleMana += 6000;
                        break;
                    case 4:
                        GameManager.totalbottleHealth += 36000;
                        break;
                    case 5:
                        GameManager.totalbottleMana += 36000;
                        break;
                }
            }
            else
            {
                // A shortfall only calls ChangeColortextCoin; the balance is left untouched.
                MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
            }
        }
        else
        {
            // Both diamond packs grant 300000 points, to health for index 6 and to mana for index
            // 7.
            if(GameManager.totalDiamon >= price[type])
            {
                GameManager.totalDiamon -= price[type];
                switch (type)
                {
                    case 6:
                        GameManager.totalbottleHealth += 300000;
                        break;
                    case 7:
                        GameManager.totalbottleMana += 300000;
                        break;
                }
            }
            else
            {
                MenuShopCon.GetComponent<MenuShopController>().ChangeColortextDiamond();
            }
        }

        // Runs on success and on failure alike, so the labels always match the current totals.
        SettextHealthAndMana();
    }

}
