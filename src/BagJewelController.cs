/*
 * Runs the gem screen for a chosen bag item. The bag is listed a page at a time, one item per
 * BoxItem slot, and InstanceItem picks the item whose four sockets are shown. SetDialog then
 * sockets a gem from GameManager.JewelCraft into that item, takes one out, or spends a stat jewel
 * on the boy or girl chosen by the tab buttons. Every change ends in Refresh, which redraws the
 * counters, the selected item, the sockets and the locks, then asks the MenuShopController to
 * update its hero text. Until an item is chosen, Items is null and socket actions only show notice
 * 0.
 */
using UnityEngine;

public class BagJewelController : MonoBehaviour
{
    public GameObject MenuShopCon;
    public bool isBoy = true;
    public int ItemID = -1;
    /// <summary>
    /// The page number starts at 1.
    /// </summary>
    int countPage = 1;
    /// <summary>
    /// This holds the chosen bag item, or null when none is chosen. The sockets and locks are all
    /// read from it.
    /// </summary>
    ItemController Items;

    // object
    public GameObject Item;
    public GameObject[] BoxItem;
    public ItemCraft itemSelect;
    public JewelController[] jewels;
    public JewelEquiped[] jewelEquiped;
    public GameObject[] lockBox;
    public JewelIncreaseController[] jewelIncrease;
    public GameObject[] btnBoyandGirlON;
    public GameObject[] btnBoyandGirlOFF;

    void Start()
    {
        // Socket views are numbered 0 to 3 before the first Refresh draws them.
        for (int i = 0; i < jewelEquiped.Length; i++)
            jewelEquiped[i].idBox = i;
        // The screen opens on the boy tab, index 0.
        Setbtn(0);
        ShowItems();
        Refresh();
    }

    void ShowItems()
    {
        for (int i = 0; i < BoxItem.Length; i++)
        {
            if (BoxItem[i].transform.childCount > 0)
                Destroy(BoxItem[i].transform.GetChild(0).gameObject);
            // This is the index into the bag list. For example, with 8 slots, page 2, slot 3 gives
            // index 11.
            int j = (countPage - 1) * BoxItem.Length + i;
            if (j < DataController.ItemBags.Count)
            {
                GameObject item = Instantiate(Item, BoxItem[i].transform.position, Quaternion.identity) as GameObject;
                // The copy is made at the slot's world position, then parented to the slot with
                // its scale reset to 1.
                item.transform.parent = BoxItem[i].transform;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.GetComponent<ItemCraft>().BagJewel = gameObject;
                item.GetComponent<ItemCraft>().SetInfo(DataController.ItemBags[j].ItemID);
            }
        }
    }

    void Refresh()
    {
        for (int i = 0; i < jewels.Length; i++)
            jewels[i].SetData(i);
        for (int i = 0; i < jewelIncrease.Length; i++)
            jewelIncrease[i].SetData(i);
        // The selected-item view is hidden while nothing is chosen.
        itemSelect.gameObject.SetActive(Items != null);
        if (Items != null)
            itemSelect.SetInfo(ItemID);
        int[] box = GetJewels();
        for (int i = 0; i < jewelEquiped.Length; i++)
        {
            // Socket i is locked when there is no item or when i is at or past countBoxJewel. For
            // example, countBoxJewel 2 locks sockets 2 and 3.
            lockBox[i].SetActive(Items == null || i >= Items.Information.countBoxJewel);
            // In the socket values, -1 means empty.
            jewelEquiped[i].gameObject.SetActive(box[i] != -1);
            if (box[i] != -1)
                jewelEquiped[i].SetInfo(box[i]);
        }
        MenuShopCon.GetComponent<MenuShopController>().setTextInfoBoyGirl();
    }

    /// <summary>
    /// The order matches the box numbers in SetJewel. With no item, all four sockets read as empty.
    /// </summary>
    int[] GetJewels()
    {
        if (Items == null)
            return new int[] { -1, -1, -1, -1 };
        return new int[] { Items.Information.jewel1, Items.Information.jewel2, Items.Information.jewel3, Items.Information.jewel4 };
    }

    void SetJewel(int box, int type)
    {
        // Box numbers outside 0 to 3 change nothing.
        switch (box)
        {
            case 0: Items.Information.jewel1 = type; break;
            case 1: Items.Information.jewel2 = type; break;
            case 2: Items.Information.jewel3 = type; break;
            case 3: Items.Information.jewel4 = type; break;
        }
    }

    public void InstanceItem(int itemId)
    {
        // An unknown id leaves Items null and ItemID at -1.
        Items = DataController.GetListItemByID(itemId);
        ItemID = Items == null ? -1 : itemId;
        Refresh();
    }

    // kind 0: socket gem typeJewel, 1: take the gem out of socket idBox, 2: use a stat jewel on the hero
    public void SetDialog(int typeJewel, int kind, int idBox)
    {
        // Kind 2 does not need a chosen item. It moves one jewel from numberJewelIncrease to
        // IJewelBoy or IJewelGirl, whichever the tab selects. With a count of 0 it does nothing
        // and shows no notice.
        if (kind == 2)
        {
            if (GameManager.numberJewelIncrease[typeJewel] > 0)
            {
                GameManager.numberJewelIncrease[typeJewel]--;
                if (isBoy)
                    GameManager.IJewelBoy[typeJewel]++;
                else
                    GameManager.IJewelGirl[typeJewel]++;
                ShowNotifice(3);
            }
        }
        else if (Items == null)
        {
            ShowNotifice(0);
        }
        else if (kind == 1)
        {
            // Taking a gem out returns it to the JewelCraft stock. An empty socket is left as it
            // is.
            if (GetJewels()[idBox] != -1)
            {
                GameManager.JewelCraft[GetJewels()[idBox]]++;
                SetJewel(idBox, -1);
            }
        }
        else if (GameManager.JewelCraft[typeJewel] > 0)
        {
            // The lowest empty socket is used, even if it is past the unlocked ones. For example,
            // countBoxJewel 2 with sockets {3, 5, -1, -1} gives free = 2, which fails and shows
            // notice 1. The same case with countBoxJewel 4 would show notice 2. With no gems of
            // the chosen type in stock, nothing happens.
            int free = System.Array.IndexOf(GetJewels(), -1);
            if (free == -1 || free >= Items.Information.countBoxJewel)
            {
                ShowNotifice(Items.Information.countBoxJewel < 4 ? 1 : 2);
            }
            else
            {
                GameManager.JewelCraft[typeJewel]--;
                SetJewel(free, typeJewel);
                ShowNotifice(3);
            }
        }
        Refresh();
    }

    void ShowNotifice(int type)
    {
        GameObject notifice = Instantiate(Resources.Load("Notifice")) as GameObject;
        notifice.transform.parent = transform;
        // The notice is parented here and placed at local (0, -2, -3).
        notifice.transform.localPosition = new Vector3(0, -2, -3);
        notifice.GetComponent<NotificeController>().type = type;
    }

    private void OnclickbtnBoyAndGirl(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        // The button's IndexController index picks the tab: 0 is the boy, and any other value is
        // the girl.
        Setbtn(uiitem.gameObject.GetComponent<IndexController>().index);
    }

    void Setbtn(int a)
    {
        isBoy = a == 0;
        for (int i = 0; i < btnBoyandGirlON.Length; i++)
        {
            // The ON and OFF arrays are walked with the same index, so OFF must be at least as
            // long as ON.
            btnBoyandGirlON[i].SetActive(i == a);
            btnBoyandGirlOFF[i].SetActive(i != a);
        }
    }

    private void OnclickBtnNextPage()
    {
        AudioController.Instance.SoundButtonAll();
        // The page moves on only if items lie past the current page. With 8 slots and 16 items,
        // page 2 stays, because 2 × 8 is not below 16.
        if (countPage * BoxItem.Length < DataController.ItemBags.Count)
        {
            countPage++;
            ShowItems();
        }
    }

    private void OnclickBackPage()
    {
        AudioController.Instance.SoundButtonAll();
        // The page never goes below 1.
        if (countPage > 1)
        {
            countPage--;
            ShowItems();
        }
    }

    private void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        Destroy(gameObject);
    }
}
