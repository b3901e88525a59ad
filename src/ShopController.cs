/*
 * Hosts the shop window: it grows the board in from one tenth scale when it starts and shrinks it
 * back before destroying itself on close. It switches between shop tabs by index, opening first on
 * GameManager.idShop. The sub-shops call cgCoin and cgDiamond to reach MenuShopController.
 */
using UnityEngine;
using DG.Tweening;

public class ShopController : MonoBehaviour
{
    public GameObject MenuShopCon;

    public GameObject board;
    public GameObject[] systemShopAll;
    public GameObject[] btnOn;
    public GameObject[] btnOFF;

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // A 0.25 second linear DOTween scale from 0.1 to full size.
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        SetBtnShop(GameManager.idShop);
    }

    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // Destroy runs from OnComplete, so the object is removed only after the shrink tween
        // finishes.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }

    void Delete()
    {
        Destroy(this.gameObject);
    }

    void OnclickBtnShop(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int type = uiitem.gameObject.GetComponent<IndexController>().index;
        SetBtnShop(type);
    }

    /// <summary>
    /// Activates the "on" button and panel for the matching index and the "off" button for every
    /// other one. An index outside the range leaves every panel hidden. btnOn and btnOFF need at
    /// least as many entries as systemShopAll.
    /// </summary>
    void SetBtnShop(int idShop)
    {
        for(int i=0; i<systemShopAll.Length; i++)
        {
            if(i== idShop)
            {
                btnOn[i].SetActive(true);
                btnOFF[i].SetActive(false);
                systemShopAll[i].SetActive(true);
            }
            else
            {
                btnOn[i].SetActive(false);
                btnOFF[i].SetActive(true);
                systemShopAll[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Forwards to MenuShopController on MenuShopCon; both helpers assume that object carries that
    /// component.
    /// </summary>
    public void cgCoin()
    {
        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
    }

    public void cgDiamond()
    {
        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextDiamond();
    }
}
