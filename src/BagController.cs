/*
 * Drives the inventory screen for two playable characters. It lays out unequipped pets and items
 * in a 20-cell grid, one page at a time, and shows the selected character's equipped gear in slots
 * 0–6. It also recomputes that character's combat stats. Equipping and unequipping go through
 * InstanceItem/InstancePet and their Close counterparts, which write slot state into GameManager
 * arrays and the isUse flags of DataController.ItemBags/PetBags. The grid is rebuilt from those
 * flags, so they must be updated before re-laying, and AfterWearItem rebuilds grid, checkbox and
 * stats in one call. isBoy and countPageItem are the state every layout and stat method branches
 * on; OnEnable resets both and Setbtn switches character.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagController:MonoBehaviour {
    /// <summary>
    /// Selects which character's arrays (indexItemBoy/wearBoy or the Girl variants) every equip,
    /// checkbox and stat method touches. It is set only by OnEnable and Setbtn.
    /// </summary>
    public bool isBoy=true;
    /// <summary>
    /// Equipment cells of the character panel. Indexes 0–5 hold items by typeOfItem and index 6
    /// holds the pet, so at least seven entries are needed.
    /// </summary>
    public GameObject[] BG_item;
    /// <summary>
    /// Grid cells for one bag page. Layout code fills at most 20 of them, pets first and then
    /// items, and keeps one child per cell.
    /// </summary>
    public GameObject[] BoxRight;
    public GameObject Item;
    public GameObject ItemInUse;
    public GameObject Pet;
    public GameObject PetInUse;
    /// <summary>
    /// Indexed in parallel with BoyandGirl in Setbtn, entry 0 for the boy and 1 for the girl. These
    /// four arrays therefore need at least as many entries as BoyandGirl.
    /// </summary>
    public GameObject[] btnBoyandGirlON;
    public GameObject[] btnBoyandGirlOFF;
    public GameObject[] BoyandGirl;
    public GameObject[] BoyandGirlMax;
    public GameObject systemClothes;
    public GameObject systemClothesMax;
    /// <summary>
    /// Tutorial pointer instance. Each tutorial method overwrites this reference, and OnclickClose
    /// or tua destroys whichever one it holds.
    /// </summary>
    private GameObject tu;
    private GameObject itemNotUse;
    public Transform btnClose;
    private ItemController itemAll;
    public MenuShopController MenuShopCon;
    /// <summary>
    /// Filled by index from the five-entry sprite name arrays in Setbtn, so it may hold at most
    /// five sprites.
    /// </summary>
    public tk2dSprite[] spriteItemmax;
    /// <summary>
    /// Stat labels in the order HP, physical attack, physical armor, crit, mana, magic attack,
    /// magic armor, dodge; eight of them are written.
    /// </summary>
    public tk2dTextMesh[] TexhMeshInfoPlayer;
    public tk2dTextMesh textMeshLevel;
    public tk2dClippedSprite clipExp;

    /// <summary>
    /// Sets the clip rect's x to -1 plus the experience fraction, so the bar slides in from the
    /// left. With Exp 30 and maxExp 120, x becomes -0.75 and a quarter of the bar is visible.
    /// maxExp is indexed by level minus one, so lvBoy must be at least 1. At level 100 or above the
    /// bar is shown full at x 0. Only the boy's level and experience are read.
    /// </summary>
    private void SetExp() {
        if(GameManager.lvBoy < 100) {
            clipExp.ClipRect = new Rect(-1f+(float)GameManager.Exp/GameManager.maxExp[GameManager.lvBoy-1],
                0f,1f,1f);
        } else {
            clipExp.ClipRect = new Rect(0f,0f,1f,1f);
        }
    }
    public tk2dTextMesh textMeshpage;
    /// <summary>
    /// Tracks which clothing panel is in view: false shows systemClothes, true shows
    /// systemClothesMax.
    /// </summary>
    private bool isMaxClothes=false;
    private int attackPhy;
    private int armorPhy;
    private int mana;
    private int attackmagic;
    private int armormagic;
    private int dodge;
    private int crratkPhy;
    private int crrarmorPhy;
    private int crrmana;
    private int crratkmagic;
    private int crrarmormagic;
    private int crrdodge;
    /// <summary>
    /// Percent bonuses gathered from jewels socketed in worn items and from the worn pet. Each is
    /// applied as stat*percent/100 on top of the base stat.
    /// </summary>
    private int IncreaseatkPhy;
    private int IncreasearmorPhy;
    private int Increasemana;
    private int Increaseatkmagic;
    private int Increasearmormagic;
    private int Increasedodge;
    /// <summary>
    /// 1-based current bag page; maxPageItem is the page count computed in SetTextPage.
    /// </summary>
    private int countPageItem;
    private int maxPageItem;
    /// <summary>
    /// Running cursor into the grid shared by the layout methods; each of them resets it before
    /// use.
    /// </summary>
    private int count;
    private float hp;
    private float crit;
    private float crrHp;
    private float crrCrit;
    private float Increasehp;
    private float lifeSteal;
    private float IncreaseCrit;
    /// <summary>
    /// Jewel codes of the four sockets of the item being summed. -1 matches no case in the bonus
    /// switch, so an empty socket adds nothing.
    /// </summary>
    private int[] ItemJewel=new int[] { -1,-1,-1,-1 };
    /// <summary>
    /// Sprite names for the five preview icons, chosen per character in Setbtn.
    /// </summary>
    private string[] namespriteBoyMax=new string[] { "Sword_7","BHead_7","BArmor_7","BRing_7","BNecklace_7" };
    private string[] namespriteGirlMax=new string[] { "Staff_7","GHead_7","GArmor_7","GRing_7","GNecklace_7" };
    /// <summary>
    /// Filled by SortPosition to find where the current page starts in ItemBags and PetBags.
    /// </summary>
    private int countItemInUse;
    private int countPetInUse;
    private int countPetNotUse;
    private InfoPet infoP;
    public GameObject checkBox;
    public GameObject check;
    /// <summary>
    /// Sorts ItemBags with Sort3 and renumbers posList so each entry's posList equals its list
    /// index. It then resets to the boy on page 1, builds the grid, shows the boy's gear and stats,
    /// orders the grid, and updates the page text and experience bar.
    /// </summary>
    private void OnEnable() {
        DataController.ItemBags.Sort(new Sort3());
        for(int i=0;i<DataController.ItemBags.Count;i++) {
            DataController.ItemBags[i].posList=i;
        }
        isBoy=true;
        countPageItem=1;
        // CheckInstanceItem must run before SapXep, because SapXep only reorders objects already
        // registered in GameManager.ListPets and ListAllItem.
        CheckInstanceItem(0);
        Setbtn(0);
        SapXep(); //sap xep thu tu trong Bag
        SetTextPage();
        SetExp();
        // Tutorial step 3 places a pointer over the girl's inactive button.
        if(GameManager.Tutorial==3) {
            tutorialGirl();
        }
    }


    /// <summary>
    /// Loads the Tutorial prefab from Resources, parents it to the bag, and places it over
    /// btnBoyandGirlOFF[1] at z -5. It then sets the prefab's _target to this bag object.
    /// </summary>
    public void tutorialGirl() {
        tu=Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent=this.transform;
        tu.transform.position=new Vector3(btnBoyandGirlOFF[1].transform.position.x,btnBoyandGirlOFF[1].transform.position.y,-5f);
        tu.GetComponent<TutorialController>()._target=this.gameObject;
    }
    /// <summary>
    /// Same as tutorialGirl, but the pointer sits over the close button.
    /// </summary>
    public void tutorialCloseBag() {
        tu=Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent=this.transform;
        tu.transform.position=new Vector3(btnClose.position.x,btnClose.position.y,-5f);
        tu.GetComponent<TutorialController>()._target=this.gameObject;
    }
    /// <summary>
    /// Counts every unequipped item and pet across all pages and rounds the page count up in blocks
    /// of 20. 0 entries gives (0-1)/20+1 = 1, because C# integer division truncates toward zero; 20
    /// entries give 1 page and 21 give 2. The label reads like "2 / 3".
    /// </summary>
    private void SetTextPage() {
        int j=0;
        for(int i=0;i<DataController.ItemBags.Count;i++) {
            if(DataController.ItemBags[i].isUse==0) j++;
        }
        for(int i=0;i<DataController.PetBags.Count;i++) {
            if(DataController.PetBags[i].isUse==0) j++;
        }
        maxPageItem=(j-1)/20+1;
        textMeshpage.text=countPageItem.ToString()+" / "+maxPageItem.ToString();
        textMeshpage.Commit();
    }
    /// <summary>
    /// Builds the first page of the grid. Pets with isUse 0 fill cells from 0, then unequipped
    /// items follow, stopping once 20 cells are used. Each new object is registered in
    /// GameManager.ListPets or ListAllItem so SapXep can reorder it.
    /// </summary>
    private void CheckInstanceItem(int isBoyGirl)
    {
        count=0;
        //xoa tat ca pet va item con sot lai
        GameManager.ListAllItem.Clear();
        GameManager.ListPets.Clear();
        for(int i=0;i<BoxRight.Length;i++) {
            if(BoxRight[i].transform.childCount>0) {
                Destroy(BoxRight[i].transform.GetChild(0).gameObject);
            }
        }
        //muc dich check pet
        for(int j=0;j<DataController.PetBags.Count;j++) {
            if(DataController.PetBags[j].isUse==0&&count<20) {
                GameObject item=Instantiate(Pet,BoxRight[count].transform.position,Quaternion.identity)as GameObject;
                item.transform.parent=BoxRight[count].transform;
                item.GetComponent<InfoPetController>().SetData(DataController.PetBags[j].petID);
                // Assigning transform.parent keeps world scale, so localScale is reset to match
                // the cell's own scale.
                item.transform.localScale=new Vector3(1f,1f,1f);
                GameManager.ListPets.Add(item);
                count++;
            }
        }
        //hien thi nhung item chua su dung
        for(int j=0;j<DataController.ItemBags.Count;j++) {
            if(DataController.ItemBags[j].isUse==0&&count<20) {
                GameObject item=Instantiate(Item,BoxRight[count].transform.position,Quaternion.identity)as GameObject;
                item.transform.parent=BoxRight[count].transform;
                item.GetComponent<InfoItemController>().SetData(DataController.ItemBags[j].ItemID);
                item.transform.localScale=new Vector3(1f,1f,1f);
                GameManager.ListAllItem.Add(item);
                count++;
            }
        }
    }
    //hien thi nhung item, pet da su dung
    private void CheckInstanceItemUse(int isBoyGirl) {
        for(int i=0;i<BG_item.Length;i++) {
            if(BG_item[i].transform.childCount>0) {
                Destroy(BG_item[i].transform.GetChild(0).gameObject);
            }
        }
        //xem da su dung ko? chuan bi cho viec mac de
        for(int j=0;j<DataController.PetBags.Count;j++) {
            if(DataController.PetBags[j].isUse==1
                &&DataController.PetBags[j].typeCha==isBoyGirl) {
                GameObject item=Instantiate(PetInUse)as GameObject;
                item.GetComponent<PetInUse>().SetInfo(DataController.PetBags[j].petID);
                // Every matching pet is parented to BG_item[6], the pet cell.
                item.transform.parent=BG_item[6].transform;
                item.transform.position=BG_item[6].transform.position;
                item.transform.localScale=new Vector3(1f,1f,1f);
            }
        }
        if(isBoyGirl==0) {
            for(int i=0;i<6;i++) {
                // -1 marks an empty slot in the indexItem arrays.
                if(GameManager.indexItemBoy[i]!=-1) {
                    GameObject item1=Instantiate(ItemInUse)as GameObject;
                    item1.GetComponent<ItemInUse>().SetInfo(GameManager.indexItemBoy[i]);
                    item1.transform.parent=BG_item[i].transform;
                    item1.transform.position=BG_item[i].transform.position;
                    item1.transform.localScale=new Vector3(1f,1f,1f);
                }
            }
        }
        else {
            for(int i=0;i<6;i++) {
                if(GameManager.indexItemGirl[i]!=-1) {
                    GameObject item1=Instantiate(ItemInUse)as GameObject;
                    item1.GetComponent<ItemInUse>().SetInfo(GameManager.indexItemGirl[i]);
                    item1.transform.parent=BG_item[i].transform;
                    item1.transform.position=BG_item[i].transform.position;
                    item1.transform.localScale=new Vector3(1f,1f,1f);
                }
            }
        }

    }
    //close bag
    public void OnclickClose() {
        // Hides the bag. At tutorial step 4 it hands the tutorial on to the shop menu, and any
        // pointer still held in tu is removed.
        AudioController.Instance.SoundButtonAll();
        this.gameObject.SetActive(false);
        if(GameManager.Tutorial==4)
            MenuShopCon.tutorial4();
        if(tu!=null)
            Destroy(tu);
    }


    //tra trang bi len nguoi
    public void InstanceItem(int id) {
        // Equips item id on the current character. A fresh ItemInUse object reads the item's slot
        // type, level and bag position through SetInfo. It replaces whatever sat in
        // BG_item[typeOfItem], and those three values go into the character's indexItem, wear and
        // IndexPostInList arrays before the model is redressed. Example: an item of type 2 lands
        // in cell 2 and overwrites indexItemBoy[2].
        GameObject item=Instantiate(ItemInUse)as GameObject;
        item.GetComponent<ItemInUse>().SetInfo(id);
        int typeOfItem=item.GetComponent<ItemInUse>().typeOfItem;
        int levelID=item.GetComponent<ItemInUse>().levelID;
        int PosInlist=item.GetComponent<ItemInUse>().posInList;
        if(BG_item[typeOfItem].transform.childCount>0) {
            Destroy(BG_item[typeOfItem].transform.GetChild(0).gameObject);
        }
        item.transform.position=BG_item[typeOfItem].transform.position;
        item.transform.parent=BG_item[typeOfItem].transform;
        if(isBoy) {
            GameManager.indexItemBoy[typeOfItem]=id;
            GameManager.wearBoy[typeOfItem]=levelID;
            GameManager.IndexPostInListBoy[typeOfItem]=PosInlist;
            BoyandGirl[0].GetComponent<EquipmentController>().ChangeClothesBoy();
        }
        else {
            GameManager.indexItemGirl[typeOfItem]=id;
            GameManager.wearGirl[typeOfItem]=levelID;
            GameManager.IndexPostInListGirl[typeOfItem]=PosInlist;
            BoyandGirl[1].GetComponent<EquipmentController>().ChangeClothesGirl();
        }
    }
    //xuat trang bi khoi nguoi
    public void InstanceItemClose(int id,int types) {
        // Unequips slot types. A throwaway InfoItemController object built from id supplies the
        // item's type and bag position. Slot types is reset to -1 in all three arrays, and the bag
        // entry at PosInList is flagged isUse 0 so the grid shows it again. For an item of type 5,
        // the fashion flag is switched off and the checkbox refreshed.
        GameObject item1=Instantiate(Item)as GameObject;
        item1.GetComponent<InfoItemController>().SetData(id);
        int typeOfItem=item1.GetComponent<InfoItemController>().typeOfItem;
        if(isBoy) {
            GameManager.indexItemBoy[types]=-1;
            GameManager.wearBoy[types]=-1;
            GameManager.IndexPostInListBoy[types]=-1;
            if(typeOfItem==5) {
                GameManager.isClotheTTBoy=false;
                checkBoxTTClothes();
            }
            BoyandGirl[0].GetComponent<EquipmentController>().ChangeClothesBoy();
        }
        else {
            GameManager.indexItemGirl[types]=-1;
            GameManager.wearGirl[types]=-1;
            GameManager.IndexPostInListGirl[types]=-1;
            if(typeOfItem==5) {
                GameManager.isClotheTTGirl=false;
                checkBoxTTClothes();
            }
            BoyandGirl[1].GetComponent<EquipmentController>().ChangeClothesGirl();
        }
        DataController.ItemBags[item1.GetComponent<InfoItemController>().PosInList].isUse=0;
        // The temporary object only served to read data, so it is destroyed right away.
        Destroy(item1);
    }
    public void CheckIsUse(int id) {
        // Marks the bag entry of item id as not in use without touching any slot arrays. A
        // temporary item object is used only to look up its PosInList.
        GameObject item1=Instantiate(Item)as GameObject;
        item1.GetComponent<InfoItemController>().SetData(id);
        DataController.ItemBags[item1.GetComponent<InfoItemController>().PosInList].isUse=0;
        Destroy(item1);
    }
    public void InstancePet(int id) {
        // Equips pet id into slot 6 of the current character, replacing any pet shown there. It
        // records id, level and bag position in the slot-6 entries of the character's arrays; no
        // redress call follows, unlike InstanceItem.
        GameObject item=Instantiate(PetInUse)as GameObject;
        item.GetComponent<PetInUse>().SetInfo(id);
        int levelID=item.GetComponent<PetInUse>().levelID;
        int PosInlist=item.GetComponent<PetInUse>().PosInList;
        if(BG_item[6].transform.childCount>0) {
            Destroy(BG_item[6].transform.GetChild(0).gameObject);
        }
        item.transform.position=BG_item[6].transform.position;
        item.transform.parent=BG_item[6].transform;
        if(isBoy) {
            GameManager.indexItemBoy[6]=id;
            GameManager.wearBoy[6]=levelID;
            GameManager.IndexPostInListBoy[6]=PosInlist;
        }
        else {
            GameManager.indexItemGirl[6]=id;
            GameManager.IndexPostInListGirl[6]=PosInlist;
            GameManager.wearGirl[6]=levelID;
        }
    }
    public void InstancePetClose(int id,int types) {
        // Clears slot 6 in the current character's indexItem and wear arrays. It then flags the
        // pet's PetBags entry as not in use, found through a temporary InfoPetController.
        GameObject item1=Instantiate(Pet)as GameObject;
        item1.GetComponent<InfoPetController>().SetData(id);
        if(isBoy) {
            GameManager.indexItemBoy[6]=-1;
            GameManager.wearBoy[6]=-1;
        }
        else {
            GameManager.indexItemGirl[6]=-1;
            GameManager.wearGirl[6]=-1;
        }

        DataController.PetBags[item1.GetComponent<InfoPetController>().PosInList].isUse=0;
        Destroy(item1);
    }

    /// <summary>
    /// Reorders what is already in the grid. Pets sorted by Sort2 fill cells from 0, and items
    /// sorted by Sort take the following cells, each moved to its cell's origin. No objects are
    /// created or destroyed, so ListPets plus ListAllItem must fit in BoxRight.
    /// </summary>
    public void SapXep()
    {
        //sap xep thu tu hien thi cua Pet
        GameManager.ListPets.Sort(new Sort2());

        count=0;
        for(int i=0;i<GameManager.ListPets.Count;i++) {
            GameManager.ListPets[i].transform.parent=BoxRight[count].transform;
            GameManager.ListPets[i].transform.localPosition=Vector3.zero;
            count++;
        }
        //sap xep thu tu hien thi cua Item
        GameManager.ListAllItem.Sort(new Sort());

        for(int i=0;i<GameManager.ListAllItem.Count;i++) {
            GameManager.ListAllItem[i].transform.parent=BoxRight[count].transform;
            GameManager.ListAllItem[i].transform.localPosition=Vector3.zero;
            count++;
        }
    }
    /// <summary>
    /// Re-sorts ItemBags and renumbers posList in both bags to match list positions, then redraws
    /// the current page. PetBags keeps its order; only its numbers change.
    /// </summary>
    public void SortLayer()
    {
        DataController.ItemBags.Sort(new Sort3());
        //thay doi thu tu posList cua cac item Pet vi nhung item vua them vao bag
        for(int i=0;i<DataController.ItemBags.Count;i++) {
            DataController.ItemBags[i].posList=i;
        }
        for(int i=0;i<DataController.PetBags.Count;i++) {
            DataController.PetBags[i].posList=i;
        }
        //hien thi ra
        SortPosition();
    }
    /// <summary>
    /// Rebuilds the grid for page countPageItem. It counts equipped items among ItemBags indexes
    /// below 20*(page-1), and equipped and unequipped pets among PetBags indexes below the same
    /// bound. The pet scan starts at (page-1)*20 plus the equipped pets, and the item scan starts
    /// at UseItemshow. Cells fill until count reaches 20*page. On page 1 every counter stays 0 and
    /// both scans start at 0.
    /// </summary>
    public void SortPosition() {
        countItemInUse=0;
        countPetInUse=0;
        countPetNotUse=0;
        for(int i=0;i<DataController.ItemBags.Count;i++) {
            // j starts at page-1, the largest bound; if i fails that test, every smaller j fails
            // too. So this counts equipped items with index below 20*(page-1): on page 3, an
            // equipped item at index 35 counts and one at 40 does not.
            for(int j=countPageItem-1;j>0;j--) {
                if(j>0&&i<20*j&&DataController.ItemBags[i].isUse==1) {
                    countItemInUse++;
                    break;
                }
            }
        }
        for(int i=0;i<DataController.PetBags.Count;i++) {
            if(countPageItem>1&&i<20*(countPageItem-1)) {
                if(DataController.PetBags[i].isUse==1)
                    countPetInUse++;
                else
                    countPetNotUse++;
            }
        }
        count=(countPageItem-1)*20;
        // Example: page 2 with 3 equipped items and 5 unequipped pets among the first 20 entries
        // gives 20+3-5 = 18 as the first ItemBags index scanned.
        int UseItemshow=count+countItemInUse-countPetNotUse;
        //reset lai 
        GameManager.ListAllItem.Clear();
        GameManager.ListPets.Clear();
        for(int i=0;i<BoxRight.Length;i++) {
            if(BoxRight[i].transform.childCount>0) {
                Destroy(BoxRight[i].transform.GetChild(0).gameObject);
            }
        }
        //---hien thi lai
        for(int j=count+countPetInUse;j<DataController.PetBags.Count;j++) {
            if(DataController.PetBags[j].isUse==0&&count<20*countPageItem) {
                GameObject item=Instantiate(Pet,BoxRight[count-(countPageItem-1)*20].transform.position,Quaternion.identity)as GameObject;
                item.transform.parent=BoxRight[count-(countPageItem-1)*20].transform;
                item.GetComponent<InfoPetController>().SetData(DataController.PetBags[j].petID);
                item.transform.localScale=new Vector3(1f,1f,1f);
                GameManager.ListPets.Add(item);
                count++;
            }
        }
        for(int j=UseItemshow;j<DataController.ItemBags.Count;j++) {
            if(DataController.ItemBags[j].isUse==0&&count<20*countPageItem) {
                GameObject item=Instantiate(Item,BoxRight[count-(countPageItem-1)*20].transform.position,Quaternion.identity)as GameObject;
                item.transform.parent=BoxRight[count-(countPageItem-1)*20].transform;
                item.GetComponent<InfoItemController>().SetData(DataController.ItemBags[j].ItemID);
                item.transform.localScale=new Vector3(1f,1f,1f);
                GameManager.ListAllItem.Add(item);
                count++;
            }
        }
        // SapXep then re-sorts this page's objects, and SetTextPage recomputes maxPageItem.
        SapXep();
        SetTextPage();
    }
    //setText CHi so chinh
    public void setTextInfoPlayer() {
        hp=0;attackPhy=0;armorPhy=0;crit=0;mana=0;attackmagic=0;armormagic=0;dodge=0;
        IncreaseatkPhy=0;Increasehp=0;IncreasearmorPhy=0;Increasemana=0;Increaseatkmagic=0;
        Increasearmormagic=0;Increasedodge=0;IncreaseCrit=0;lifeSteal=0;
        for(int i=0;i<4;i++) {
            ItemJewel[i]=-1;
        }
        if(isBoy) {
            for(int i=0;i<6;i++) {
                if(GameManager.indexItemBoy[i]!=-1) {
                    itemAll=DataController.GetListItemByID(GameManager.indexItemBoy[i]);
                    hp+=itemAll.Information.hp;
                    attackPhy+=itemAll.Information.attackphy;
                    armorPhy+=itemAll.Information.armorphy;
                    crit+=itemAll.Information.crit;
                    mana+=itemAll.Information.mana;
                    attackmagic+=itemAll.Information.attackmagic;
                    armormagic+=itemAll.Information.armormagic;
                    dodge+=itemAll.Information.dodge;
                    // The sockets are overwritten for each worn item, so only the current item's
                    // jewels are read, while the Increase totals keep adding up across items.
                    ItemJewel[0]=itemAll.Information.jewel1;
                    ItemJewel[1]=itemAll.Information.jewel2;
                    ItemJewel[2]=itemAll.Information.jewel3;
                    ItemJewel[3]=itemAll.Information.jewel4;
                    for(int j=0;j<4;j++) {
                        // Codes 0–2, 3–5 and 6–8 give +1, +2 and +3 percent to dodge, mana or both
                        // attacks respectively. Codes 6–8 also add 0.5 life steal. Example: an
                        // item with jewels 2 and 5 adds 3 percent to both attacks.
                        switch(ItemJewel[j]) {
                            case 0:
                                Increasedodge+=1;
                            break;
                            case 1:
                                Increasemana+=1;
                            break;
                            case 2:
                                IncreaseatkPhy+=1;Increaseatkmagic+=1;
                            break;
                            case 3:
                                Increasedodge+=2;
                            break;
                            case 4:
                                Increasemana+=2;
                            break;
                            case 5:
                                IncreaseatkPhy+=2;Increaseatkmagic+=2;
                            break;
                            case 6:
                                Increasedodge+=3;lifeSteal+=.5f;
                            break;
                            case 7:
                                Increasemana+=3;lifeSteal+=.5f;
                            break;
                            case 8:
                                IncreaseatkPhy+=3;Increaseatkmagic+=3;lifeSteal+=.5f;
                            break;
                        }
                    }
                }
            }
            // The worn pet supplies the only armor, HP and crit percent bonuses: 15 at levelID 0
            // and 20 at any other level. Pet types not listed add nothing.
            if(GameManager.indexItemBoy[6]!=-1) {
                infoP=DataController.GetPetsByID(GameManager.indexItemBoy[6]);
                switch(infoP.typePet) {
                    case (int)TypeBonusStat.Increase_Defense:
                        if(infoP.levelID==0) {
                            IncreasearmorPhy=15;Increasearmormagic=15;
                        } else {
                            IncreasearmorPhy=20;Increasearmormagic=20;
                        }
                    break;
                    case (int)TypeBonusStat.Increase_Health:
                        if(infoP.levelID==0) Increasehp=15; 
                        else Increasehp=20;
                    break;
                    case (int)TypeBonusStat.Increase_CriticalStrike:
                        if(infoP.levelID==0) {
                            IncreaseCrit=15;
                        } else {
                            IncreaseCrit=20;
                        }
                        break;
                }

            }
            // Boy HP base is 600 plus 120 per level above 1, plus 50 per IJewelBoy[0] and 150 per
            // IJewelBoy[8]. Once skill 0 is learned it gains another 600 plus 200 per skill level.
            // Example: level 3, no gear or jewels, skill level 1 gives 600+240+600+200 = 1640.
            if(GameManager.levelSkillBoy[0]>0) {
                crrHp=(int)hp+(GameManager.lvBoy-1)*120+600+GameManager.IJewelBoy[0]*50+GameManager.IJewelBoy[8]*150+600+GameManager.levelSkillBoy[0]*200;
            } else {
                crrHp=(int)hp+(GameManager.lvBoy-1)*120+600+GameManager.IJewelBoy[0]*50+GameManager.IJewelBoy[8]*150;
            }

            // Each base stat is item total plus (level-1) times a growth rate plus a start value,
            // plus IJewel counts. The count at index k uses a small multiplier and the count at
            // k+8 uses three times it, e.g. 5 and 15 at indexes 2 and 10 for physical attack.
            crratkPhy=attackPhy+(GameManager.lvBoy-1)*24+120+GameManager.IJewelBoy[2]*5+GameManager.IJewelBoy[10]*15;
            crrarmorPhy=armorPhy+(GameManager.lvBoy-1)*9+52+GameManager.IJewelBoy[3]*2+GameManager.IJewelBoy[11]*6;
            crrmana=mana+(GameManager.lvBoy-1)*15+150+GameManager.IJewelBoy[1]*50+GameManager.IJewelBoy[9]*150;
            crratkmagic=attackmagic+(GameManager.lvBoy-1)*8+44+GameManager.IJewelBoy[4]*5+GameManager.IJewelBoy[12]*15;
            crrarmormagic=armormagic+(GameManager.lvBoy-1)*3+19+GameManager.IJewelBoy[5]*2+GameManager.IJewelBoy[13]*6;
            // Learning skill 2 adds a flat 150 plus 10 per skill level to crit.
            if(GameManager.levelSkillBoy[2]>0)
                crrCrit=crit+10+GameManager.IJewelBoy[6]*2+GameManager.IJewelBoy[14]*6+150+GameManager.levelSkillBoy[2]*10;
            else
                crrCrit=crit+10+GameManager.IJewelBoy[6]*2+GameManager.IJewelBoy[14]*6;
            crrdodge=dodge+6+GameManager.IJewelBoy[7]+GameManager.IJewelBoy[15]*3;

            // Int stats use integer division, so fractions are dropped: attack 120 with 3 percent
            // becomes 120+360/100 = 123. Crit, HP and dodge cast their increments to int.
            crratkPhy+=crratkPhy*IncreaseatkPhy/100;
            crratkmagic+=crratkmagic*Increaseatkmagic/100;
            crrarmormagic+=crrarmormagic*Increasearmormagic/100;
            crrarmorPhy+=crrarmorPhy*IncreasearmorPhy/100;
            crrCrit+=(int)(crrCrit*IncreaseCrit/100);
            crrHp+=(int)(crrHp*Increasehp/100);
            crrdodge+=(int)(crrdodge*Increasedodge/100);
            crrmana+=crrmana*Increasemana/100;

            // Only the boy's GameManager stats are written here; the girl's keep their last
            // computed values until she is selected.
            GameManager.HpBoy=crrHp;GameManager.ManaBoy=crrmana;GameManager.AtkPhyBoy=crratkPhy;GameManager.DefPhyBoy=crrarmorPhy;
            GameManager.AtkMGBoy=crratkmagic;GameManager.DefMGBoy=crrarmormagic;GameManager.DodgeBoy=crrdodge;GameManager.CritBoy=crrCrit;
            GameManager.BonusLifestealBoy=lifeSteal;
        } else {
            for(int i=0;i<6;i++) {
                if(GameManager.indexItemGirl[i]!=-1) {
                    itemAll=DataController.GetListItemByID(GameManager.indexItemGirl[i]);
                    hp+=itemAll.Information.hp;
                    attackPhy+=itemAll.Information.attackphy;
                    armorPhy+=itemAll.Information.armorphy;
                    crit+=itemAll.Information.crit;
                    mana+=itemAll.Information.mana;
                    attackmagic+=itemAll.Information.attackmagic;
                    armormagic+=itemAll.Information.armormagic;
                    dodge+=itemAll.Information.dodge;
                    ItemJewel[0]=itemAll.Information.jewel1;
                    ItemJewel[1]=itemAll.Information.jewel2;
                    ItemJewel[2]=itemAll.Information.jewel3;
                    ItemJewel[3]=itemAll.Information.jewel4;
                    for(int j=0;j<4;j++) {
                        switch(ItemJewel[j]) {
                            case 0:
                                Increasedodge+=1;
                                break;
                            case 1:
                                Increasemana+=1;
                                break;
                            case 2:
                                IncreaseatkPhy+=1;Increaseatkmagic+=1;
                                break;
                            case 3:
                                Increasedodge+=2;
                                break;
                            case 4:
                                Increasemana+=2;
                                break;
                            case 5:
                                IncreaseatkPhy+=2;Increaseatkmagic+=2;
                                break;
                            case 6:
                                Increasedodge+=3;lifeSteal+=.5f;
                                break;
                            case 7:
                                Increasemana+=3;lifeSteal+=.5f;
                                break;
                            case 8:
                                IncreaseatkPhy+=3;Increaseatkmagic+=3;lifeSteal+=.5f;
                                break;
                        }
                    }
                }
            }
            if(GameManager.indexItemGirl[6]!=-1) {
                infoP=DataController.GetPetsByID(GameManager.indexItemGirl[6]);
                switch(infoP.typePet) {
                    case (int)TypeBonusStat.Increase_Defense:
                        if(infoP.levelID==0) {
                            IncreasearmorPhy=15;Increasearmormagic=15;
                        } else {
                            IncreasearmorPhy=20;Increasearmormagic=20;
                        }
                        break;
                    case (int)TypeBonusStat.Increase_Health:
                        if(infoP.levelID==0) Increasehp=15; 
                        else Increasehp=20;
                        break;
                    case (int)TypeBonusStat.Increase_CriticalStrike:
                        if(infoP.levelID==0) {
                            IncreaseCrit=15;
                        } else {
                            IncreaseCrit=20;
                        }
                        break;
                }
            }
            // The girl follows the same structure, with her own growth and start values and no
            // skill terms.
            crrHp=(int)hp+(GameManager.lvGirl-1)*120+600+GameManager.IJewelGirl[0]*50+GameManager.IJewelGirl[8]*150;
            crratkPhy=attackPhy+(GameManager.lvGirl-1)*5+46+GameManager.IJewelGirl[2]*5+GameManager.IJewelGirl[10]*15;
            crrarmorPhy=armorPhy+(GameManager.lvGirl-1)*2+18+GameManager.IJewelGirl[3]*2+GameManager.IJewelGirl[11]*6;
            crrmana=mana+(GameManager.lvGirl-1)*36+180+GameManager.IJewelGirl[1]*50+GameManager.IJewelGirl[9]*150;
            crratkmagic=attackmagic+(GameManager.lvGirl-1)*29+142+GameManager.IJewelGirl[4]*5+GameManager.IJewelGirl[12]*15;
            crrarmormagic=armormagic+(GameManager.lvGirl-1)*12+55+GameManager.IJewelGirl[5]*2+GameManager.IJewelGirl[13]*6;
            crrCrit=crit+6+GameManager.IJewelGirl[6]*2+GameManager.IJewelGirl[14]*6;
            crrdodge=dodge+10+GameManager.IJewelGirl[7]+GameManager.IJewelGirl[15]*3;
            crratkPhy+=crratkPhy*IncreaseatkPhy/100;
            crratkmagic+=crratkmagic*Increaseatkmagic/100;
            crrarmormagic+=crrarmormagic*Increasearmormagic/100;
            crrarmorPhy+=crrarmorPhy*IncreasearmorPhy/100;
            crrCrit+=(int)(crrCrit*IncreaseCrit/100);
            crrHp+=(int)(crrHp*Increasehp/100);
            crrdodge+=(int)(crrdodge*Increasedodge/100);
            crrmana+=crrmana*Increasemana/100;
            GameManager.HpGirl=crrHp;GameManager.ManaGirl=crrmana;GameManager.AtkPhyGirl=crratkPhy;GameManager.DefPhyGirl=crrarmorPhy;
            GameManager.AtkMGGirl=crratkmagic;GameManager.DefMGGirl=crrarmormagic;GameManager.DodgeGirl=crrdodge;GameManager.CritGirl=crrCrit;
            GameManager.BonusLifestealGirl=lifeSteal;
        }

        // Labels show the post-bonus values of the character just computed, and Commit makes the
        // tk2d meshes rebuild.
        TexhMeshInfoPlayer[0].text=crrHp.ToString();
        TexhMeshInfoPlayer[1].text=crratkPhy.ToString();
        TexhMeshInfoPlayer[2].text=crrarmorPhy.ToString();
        TexhMeshInfoPlayer[3].text=crrCrit.ToString();
        TexhMeshInfoPlayer[4].text=crrmana.ToString();
        TexhMeshInfoPlayer[5].text=crratkmagic.ToString();
        TexhMeshInfoPlayer[6].text=crrarmormagic.ToString();
        TexhMeshInfoPlayer[7].text=crrdodge.ToString();
        for(int i=0;i<TexhMeshInfoPlayer.Length;i++) {
            TexhMeshInfoPlayer[i].Commit();
        }

    }

    /// <summary>
    /// Reads the character index (0 boy, 1 girl) from the IndexController on the pressed button and
    /// switches to that character.
    /// </summary>
    private void OnclickbtnBoyAndGirl(tk2dUIItem uiitem) {
        AudioController.Instance.SoundButtonAll();
        int index=uiitem.gameObject.GetComponent<IndexController>().index;
        Setbtn(index);
    }
    /// <summary>
    /// Shows character a's model, preview and active button and hides the others. It then sets
    /// isBoy and rebuilds equipped cells, preview icons and level text. checkBoxTTClothes and
    /// setTextInfoPlayer come last because both branch on isBoy. Any a other than 0 is treated as
    /// the girl.
    /// </summary>
    public void Setbtn(int a) {
        for(int i=0;i<BoyandGirl.Length;i++) {
            if(i==a) {
                BoyandGirl[i].SetActive(true);
                BoyandGirlMax[i].SetActive(true);
                btnBoyandGirlON[i].SetActive(true);
                btnBoyandGirlOFF[i].SetActive(false);
            }
            else {
                BoyandGirl[i].SetActive(false);
                BoyandGirlMax[i].SetActive(false);
                btnBoyandGirlON[i].SetActive(false);
                btnBoyandGirlOFF[i].SetActive(true);
            }
        }

        if(a==0) {
            isBoy=true;
            CheckInstanceItemUse(0);
            for(int i=0;i<spriteItemmax.Length;i++) {
                spriteItemmax[i].SetSprite(namespriteBoyMax[i]);
            }
            textMeshLevel.text="Lv."+GameManager.lvBoy.ToString();
            textMeshLevel.Commit();
        }
        else {
            isBoy=false;
            CheckInstanceItemUse(1);
            for(int i=0;i<spriteItemmax.Length;i++) {
                spriteItemmax[i].SetSprite(namespriteGirlMax[i]);
            }
            textMeshLevel.text="Lv."+GameManager.lvGirl.ToString();
            textMeshLevel.Commit();
        }
        checkBoxTTClothes();
        setTextInfoPlayer(); //chi so chinh
        tua();
    }
    /// <summary>
    /// When tutorial step 3 and TutorialNoSave 2 both hold, it advances the tutorial through the
    /// object tagged itemNotUse and removes the pointer. That object must exist then, since
    /// FindGameObjectWithTag returns null when none is active.
    /// </summary>
    public void tua() {
        if(GameManager.Tutorial==3&&GameManager.TutorialNoSave==2) {
            itemNotUse=GameObject.FindGameObjectWithTag("itemNotUse");
            itemNotUse.GetComponent<InfoItemController>().Tu3();
            if(tu!=null)
                Destroy(tu);
        }
    }
    /// <summary>
    /// Toggles between the two clothing panels by moving the shown one to its parent's origin and
    /// parking the other 10 units to the left.
    /// </summary>
    private void OnclickShowMaxClothes() {
        AudioController.Instance.SoundButtonAll();
        if(isMaxClothes) {
            isMaxClothes=false;
            systemClothes.transform.localPosition=Vector3.zero;
            systemClothesMax.transform.localPosition=new Vector3(-10f,0f,0f);
        }
        else {
            isMaxClothes=true;
            systemClothesMax.transform.localPosition=Vector3.zero;
            systemClothes.transform.localPosition=new Vector3(-10f,0f,0f);
        }
    }
    //show quan ao thoi trang
    private void OnclickShowTTClothes()
    {
        AudioController.Instance.SoundButtonAll();
        if(isBoy) {
            if(GameManager.isClotheTTBoy) {
                GameManager.isClotheTTBoy=false;
            }
            else {
                GameManager.isClotheTTBoy=true;
            }
            checkBoxTTClothes();
            BoyandGirl[0].GetComponent<EquipmentController>().ChangeClothesBoy();
        }
        else {
            if(GameManager.isClotheTTGirl) {
                GameManager.isClotheTTGirl=false;
            }
            else {
                GameManager.isClotheTTGirl=true;
            }
            checkBoxTTClothes();
            BoyandGirl[1].GetComponent<EquipmentController>().ChangeClothesGirl();
        }

    }
    /// <summary>
    /// Page changes stay between page 1 and the maxPageItem from the last SetTextPage, and each
    /// change rebuilds the grid through SortPosition.
    /// </summary>
    private void OnclickBtnNextPage() {
        AudioController.Instance.SoundButtonAll();
        if(countPageItem<maxPageItem) {
            countPageItem++;
            SortPosition();
        }
    }
    private void OnclickBackPage() {
        AudioController.Instance.SoundButtonAll();
        if(countPageItem>1) {
            countPageItem--;
            SortPosition();
        }
    }

    /// <summary>
    /// The checkbox appears only while slot 5 is worn (wear value not -1), and its check mark
    /// mirrors the character's fashion flag.
    /// </summary>
    private void checkBoxTTClothes() {
        if(isBoy) {
            if(GameManager.wearBoy[5]!=-1) {
                checkBox.SetActive(true);
                if(GameManager.isClotheTTBoy) {
                    check.SetActive(true);
                } else {
                    check.SetActive(false);
                }
            } else {
                checkBox.SetActive(false);
            }
        } else {
            if(GameManager.wearGirl[5]!=-1) {
                checkBox.SetActive(true);
                if(GameManager.isClotheTTGirl) {
                    check.SetActive(true);
                } else {
                    check.SetActive(false);
                }
            } else {
                checkBox.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Refreshes after an equip change in this order: the grid from the isUse flags, then the
    /// checkbox from slot 5, then the stats from the slot arrays.
    /// </summary>
    public void AfterWearItem() {
        SortPosition();
        checkBoxTTClothes();
        setTextInfoPlayer();
    }
    /// <summary>
    /// Orders pet objects by typePet ascending, then levelID ascending, then PetID descending.
    /// </summary>
    private class Sort2:IComparer<GameObject> {
        int IComparer<GameObject>.Compare(GameObject arg1,GameObject arg2) {
            InfoPetController a=arg1.GetComponent<InfoPetController>();
            InfoPetController b=arg2.GetComponent<InfoPetController>();
            int ca=a.typePet; int cb=b.typePet;
            if(ca==cb) {
                int la=a.levelID;int lb=b.levelID;
                if(la==lb) {
                    int ia=a.PetID;int ib=b.PetID;
                    // With typePet and level equal, both inner comparisons are 0 and
                    // 0.CompareTo(0) is 0. This reduces to ib.CompareTo(ia).CompareTo(0), the sign
                    // of ib minus ia.
                    return ib.CompareTo(ia)
                            .CompareTo(
                                 la.CompareTo(lb)
                                .CompareTo(cb.CompareTo(ca)));
                }
                return la.CompareTo(lb);
            }
            return ca.CompareTo(cb);
        }
    }
    /// <summary>
    /// Orders item objects by typeOfItem ascending, then typeCha descending, then levelID
    /// descending, then ItemID ascending.
    /// </summary>
    private class Sort:IComparer<GameObject> {
        int IComparer<GameObject>.Compare(GameObject arg1,GameObject arg2) {
            InfoItemController a=arg1.GetComponent<InfoItemController>();
            InfoItemController b=arg2.GetComponent<InfoItemController>();
            int ca=a.typeOfItem; int cb=b.typeOfItem;
            if(ca==cb) {
                int ta=a.typeCha;int tb=b.typeCha;
                if(ta==tb) {
                    int la=a.levelID;int lb=b.levelID;
                    if(la==lb) {
                        int ia=a.ItemID;int ib=b.ItemID;
                        // With all outer keys equal, every nested CompareTo collapses to 0,
                        // leaving ia.CompareTo(ib).CompareTo(0), the sign of ia minus ib.
                        return ia.CompareTo(ib)
                            .CompareTo(
                                 lb.CompareTo(la)
                                .CompareTo(
                                    tb.CompareTo(ta)
                                            .CompareTo(cb.CompareTo(ca))));
                    }
                    // Here ta equals tb, so tb.CompareTo(ta) is 0, and 0.CompareTo(x) returns the
                    // opposite sign of x; higher levels therefore come first.
                    return tb.CompareTo(ta).CompareTo(la.CompareTo(lb));
                }
                // The types match, so cb.CompareTo(ca) is 0 and this yields the sign of
                // tb.CompareTo(ta); higher typeCha comes first.
                return tb.CompareTo(ta).CompareTo(cb.CompareTo(ca));
            }
            return ca.CompareTo(cb);
        }
    }
    /// <summary>
    /// Uses the same key order as Sort, applied to the ItemController records of
    /// DataController.ItemBags instead of grid objects.
    /// </summary>
    private class Sort3:IComparer<ItemController> {
        int IComparer<ItemController>.Compare(ItemController arg1,ItemController arg2) {
            ItemController a=arg1;
            ItemController b=arg2;
            int ca=a.typeOfItem; int cb=b.typeOfItem;
            if(ca==cb) {
                int ta=a.typeCha;int tb=b.typeCha;
                if(ta==tb) {
                    int la=a.levelID;int lb=b.levelID;
                    if(la==lb) {
                        int ia=a.ItemID;int ib=b.ItemID;
                        return ia.CompareTo(ib)
                            .CompareTo(
                                 lb.CompareTo(la)
                                .CompareTo(
                                    tb.CompareTo(ta)
                                            .CompareTo(cb.CompareTo(ca))));
                    }
                    return tb.CompareTo(ta).CompareTo(la.CompareTo(lb));
                }
                return tb.CompareTo(ta).CompareTo(cb.CompareTo(ca));
            }
            return ca.CompareTo(cb);
        }
        
    }
}
