/*
 * Displays one offer in the refreshed-item shop and handles its purchase. SetInfo must run first:
 * it looks up the offer by indexBuy through DataController, copies its stats into fields, tints
 * the name by level, then fills the stat labels and icons. OnclickBtnBuy reads those cached fields
 * to choose the currency and price, and deducts the price from the GameManager totals. It then
 * appends a new ItemController built from the same data to DataController.ItemBags, marks the slot
 * in GameManager.itemRefresh as bought and asks SystemItemRefreshController to redraw.
 */
using UnityEngine;
using DG.Tweening;

public class ItemRefresh : MonoBehaviour {

    /// <summary>
    /// Slot index of this offer, used both for the DataController lookup and as the index into
    /// GameManager.itemRefresh when the purchase is recorded.
    /// </summary>
    public int indexBuy;
    // PropertiesItem
    private int levelID;
    /// <summary>
    /// Item category 0 to 4, matching the weapon, head, armor, ring and necklace cases, which picks
    /// both the label layout in Settext and the sprite table in SetImage.
    /// </summary>
    private int type;
    private int typeCha; // type == 0 Boy , type == 1 Girl
    private float hp;
    private int atkPhy;
    private int armorPhy;
    private float crit;
    private int mana;
    private int atkmagic;
    private int armormagic;
    private int dodge;
    private int priceBuy;

    private int numberBoxJewel;
    private GameObject InfoInUse;

    private ItemController Items;
    public SystemItemRefreshController itemRefresh;

    // icon
    public tk2dSprite spriteItem;
    public tk2dSprite spriteCoinAndDiamond;

    public tk2dTextMesh textmeshName;
    public tk2dTextMesh[] textMeshInfo;
    public tk2dTextMesh[] textMeshInfoTrust;
    public tk2dTextMesh textMeshPrice;

    private ItemController item;

    /// <summary>
    /// Every later step reads the fields cached here, and they stay at their defaults until this
    /// runs, so SetImage and OnclickBtnBuy depend on it having been called.
    /// </summary>
    public void SetInfo()
    {
        // set info
        Items = DataController.GetInfoItemRefreshBytype(indexBuy);
        levelID = Items.levelID;
        type = Items.typeOfItem;
        typeCha = Items.typeCha;
        hp = Items.Information.hp;
        atkPhy = Items.Information.attackphy;
        armorPhy = Items.Information.armorphy;
        crit = Items.Information.crit;
        mana = Items.Information.mana;
        atkmagic = Items.Information.attackmagic;
        armormagic = Items.Information.armormagic;
        dodge = Items.Information.dodge;
        priceBuy = Items.Information.priceBuy;

        // set color

        switch (levelID)
        {
            // A levelID outside 0 to 5 matches no case and leaves the name's previous colour in
            // place.
            case 0: textmeshName.color = new Color(1, 1, 1, 1); break; // normal
            case 1: textmeshName.color = new Color(0.48f, 1, 0.43f, 1); break; // green
            case 2: textmeshName.color = new Color(0, 0.95f, 1, 1); break; // blue
            case 3: textmeshName.color = new Color(1, 1, 0, 1); break; // yellow
            case 4: textmeshName.color = new Color(1, 0, 1, 1); break; // pink
            case 5: textmeshName.color = new Color(1, 0, 0, 1); break; // red
        }

        // Labels come first, then icons; both read only the fields set above.
        Settext();
        SetImage();
    }
    private void Settext()
    {
        textmeshName.text = Items.Information.name;
        textmeshName.Commit();
      
        textMeshPrice.text = priceBuy.ToString();
        textMeshPrice.Commit();

        switch (type)
        {
            // weapon
            case 0:
                // Each case writes textMeshInfoTrust by the same indices as textMeshInfo, so both
                // arrays need at least five elements for the ring and necklace layouts.
                ShowTextMesh(2);
                textMeshInfo[0].text = "Ph Atk:";
                textMeshInfo[1].text = "Magic Atk:";
                textMeshInfoTrust[0].text = atkPhy.ToString();
                textMeshInfoTrust[1].text = atkmagic.ToString();
                break;

            // head
            case 1:
                ShowTextMesh(4);
                textMeshInfo[0].text = "Health:";
                textMeshInfo[1].text = "Mana:";
                textMeshInfo[2].text = "Ph Def:";
                textMeshInfo[3].text = "Magic Def:";
                textMeshInfoTrust[0].text = hp.ToString();
                textMeshInfoTrust[1].text = mana.ToString();
                textMeshInfoTrust[2].text = armorPhy.ToString();
                textMeshInfoTrust[3].text = armormagic.ToString();
                break;

            // armor
            case 2:
                ShowTextMesh(4);
                textMeshInfo[0].text = "Ph Atk:";
                textMeshInfo[1].text = "Magic Atk:";
                textMeshInfo[2].text = "Ph Def:";
                textMeshInfo[3].text = "Magic Def:";
                textMeshInfoTrust[0].text = atkPhy.ToString();
                textMeshInfoTrust[1].text = atkmagic.ToString();
                textMeshInfoTrust[2].text = armorPhy.ToString();
                textMeshInfoTrust[3].text = armormagic.ToString();
                break;

            // ring
            case 3:
                ShowTextMesh(5);
                textMeshInfo[0].text = "Health:";
                textMeshInfo[1].text = "Mana:";
                textMeshInfo[2].text = "Ph Atk:";
                textMeshInfo[3].text = "Magic Atk:";
                textMeshInfo[4].text = "Crit:";
                textMeshInfoTrust[0].text = hp.ToString();
                textMeshInfoTrust[1].text = mana.ToString();
                textMeshInfoTrust[2].text = atkPhy.ToString();
                textMeshInfoTrust[3].text = atkmagic.ToString();
                textMeshInfoTrust[4].text = crit.ToString();
                break;

            // necklace
            case 4:
                ShowTextMesh(5);
                textMeshInfo[0].text = "Health:";
                textMeshInfo[1].text = "Mana:";
                textMeshInfo[2].text = "Ph Atk:";
                textMeshInfo[3].text = "Magic Atk:";
                textMeshInfo[4].text = "Dodge:";
                textMeshInfoTrust[0].text = hp.ToString();
                textMeshInfoTrust[1].text = mana.ToString();
                textMeshInfoTrust[2].text = atkPhy.ToString();
                textMeshInfoTrust[3].text = atkmagic.ToString();
                textMeshInfoTrust[4].text = dodge.ToString();
                break;
        }
    }
    /// <summary>
    /// Shows the first count labels and hides the rest; with five labels and count 2, indices 0 and
    /// 1 show and 2 to 4 hide. A count at or above the array length shows every label. Only
    /// textMeshInfo objects are toggled.
    /// </summary>
    private void ShowTextMesh(int count)
    {
        for(int i = 0; i < textMeshInfo.Length; i++)
        {
            if (i < count)
            {
                textMeshInfo[i].gameObject.SetActive(true);
            }
            else
            {
                textMeshInfo[i].gameObject.SetActive(false);
            }
        }
    }
    
    public void SetImage()
    {
        // type boy
        if (typeCha == 0)
        {
            // typeCha 0 uses the boy sprite tables and any other value the girl tables; levelID
            // indexes the chosen table, so it must lie within that table's length.
            switch (type)
            {
                // weapon
                case 0: spriteItem.SetSprite(GameManager.namespriteWeaponBoy[levelID]); break;

                // head
                case 1: spriteItem.SetSprite(GameManager.namespriteHeadBoy[levelID]); break;

                // Armor
                case 2: spriteItem.SetSprite(GameManager.namespriteArmorBoy[levelID]); break;

                // Ring
                case 3: spriteItem.SetSprite(GameManager.namespriteRingBoy[levelID]); break;

                // Necklace
                case 4: spriteItem.SetSprite(GameManager.namespriteNecklaceBoy[levelID]); break;
            }
        }
        // Girl
        else
        {
            switch (type)
            {
                // weapon
                case 0: spriteItem.SetSprite(GameManager.namespriteWeaponGirl[levelID]); break;

                // head
                case 1: spriteItem.SetSprite(GameManager.namespriteHeadGirl[levelID]); break;

                // Armor
                case 2: spriteItem.SetSprite(GameManager.namespriteArmorGirl[levelID]); break;

                // Ring
                case 3: spriteItem.SetSprite(GameManager.namespriteRingGirl[levelID]); break;

                // Necklace
                case 4: spriteItem.SetSprite(GameManager.namespriteNecklaceGirl[levelID]); break;
            }
        }

        // The same threshold of 4 decides the currency in OnclickBtnBuy, so the icon shown here
        // matches the currency actually charged.
        if (levelID >= 4)
        {
            spriteCoinAndDiamond.SetSprite("diamond");
        }
        else
        {
            spriteCoinAndDiamond.SetSprite("coin");
        }
    }
    /// <summary>
    /// Charges whichever currency SetImage showed. With enough balance it deducts priceBuy, adds
    /// the item, flags the slot and refreshes; otherwise it only calls ChangeDiamond or ChangeCoin
    /// on the controller. Example: totalCoin 500 and priceBuy 300 at level 2 leaves 200.
    /// </summary>
    public void OnclickBtnBuy()
    {
        AudioController.Instance.SoundButtonAll();
        // buy by diamond
        if(levelID >= 4)
        {
            if (GameManager.totalDiamon >= priceBuy)
            {
                GameManager.totalDiamon -= priceBuy;
                // add item;
                AddItemToList(indexBuy);
                // Marks this slot as bought; MenuController resets these flags to 0 when the day
                // changes.
                GameManager.itemRefresh[indexBuy] = 1;

                // Redraws after both the balance and the flag have changed, so the shop shows the
                // purchase.
                itemRefresh.RefreshUI();
            }
            else
            {
                itemRefresh.ChangeDiamond();
            }
            
        }
        else
        {
            if (GameManager.totalCoin >= priceBuy)
            {
                GameManager.totalCoin -= priceBuy;
                // add item;
                AddItemToList(indexBuy);
                GameManager.itemRefresh[indexBuy] = 1;
                itemRefresh.RefreshUI();
            }
            else
            {
                itemRefresh.ChangeCoin();
               
            }
        }
        
    }
    // add item to list
    public void AddItemToList(int id)
    {
        // The counter is incremented before use, so the new item receives the next number as
        // ItemController.Create's first argument.
        GameManager.CountList++;
        // Looks the offer up again by id instead of reusing Items, so this works for any id even
        // if SetInfo was not called for it.
        item = DataController.GetInfoItemRefreshBytype(id);

        // Builds a new Info from each field of the offer's Information rather than passing that
        // object through.
        Info info = Info.Create(item.Information.levelUpgrade,
          item.Information.hp,
          item.Information.attackphy,
          item.Information.armorphy,
          item.Information.crit,
          item.Information.mana,
          item.Information.attackmagic,
          item.Information.armormagic,
          item.Information.dodge,
          item.Information.coinCost,
          item.Information.priceSell,
          item.Information.levelWear,
          item.Information.priceUpgrade,
          item.Information.priceBuy,
          item.Information.name,
          item.Information.countBoxJewel,
           item.Information.jewel1,
           item.Information.jewel2,
           item.Information.jewel3,
           item.Information.jewel4);

        // DataController.ItemBags.Count is read before the Add below, so it equals the index the
        // new entry will occupy, e.g. 7 when the bag already holds seven items.
        ItemController itemController = ItemController.Create(
            GameManager.CountList,
            item.levelID,
            item.typeOfItem,
            item.typeCha,
            info,
            0,
            DataController.ItemBags.Count,
            item.currentHP,
            item.currentAtkPhy,
            item.currentArmorPhy,
            item.currentCrit,
            item.currentMana,
            item.currentAtkmagic,
            item.currentArmormagic,
            item.currentDodge);

        DataController.ItemBags.Add(itemController);
    }
}
