/*
 * Drives the mission screen: it lists every mission, shows the selected one's goal, progress and
 * reward, and pays out the reward when it is claimed. Missions are identified by one index shared
 * by the target, reward, name and description tables, and by GameManager.progressMision and
 * GameManager.receiveMision. OnEnable resets the selection and draws the screen, and
 * OnclickMission changes the selection and redraws the detail panel. OnclickReceive marks the
 * mission as claimed and adds coins, experience and the gift to GameManager and the item or pet
 * bags. It then redraws the panel and updates the coin missions, whose progress is a high-water
 * mark of total coins.
 */
using UnityEngine;

public class MissionSystemController : MonoBehaviour
{
    /// <summary>
    /// Index of the selected mission, used for every table lookup in Settext and OnclickReceive;
    /// OnEnable sets it back to 0 each time the screen opens.
    /// </summary>
    int idbtn = 0;

    /// <summary>
    /// Target per mission index, compared with GameManager.progressMision at the same index.
    /// Entries 6 to 9 are the coin goals that CheckMissisonCoin keeps up to date.
    /// </summary>
    private int[] maxMission = { 10, 20, 30, 40, 50, 60, 50000, 100000, 500000, 1000000, 500, 2000, 8000, 15000, 40000, 
                                 10, 50, 200, 500, 1, 1, 1, 1, 1, 10, 50, 100, 200, 500, 50, 100, 300, 500
    };


    /// <summary>
    /// Diamond amounts, indexed by a reward's gift code minus TypeGift.Diamon5, so the lowest
    /// diamond code reads 5 and each higher code reads the next entry.
    /// </summary>
    private int[] numberDiamond = {5, 10, 25, 50, 100};

    /// <summary>
    /// One row per mission index: element 0 is the amount added to both coins and experience on
    /// claim, and element 1 is a TypeGift code that picks the extra gift shown in Settext and
    /// granted in OnclickReceive.
    /// </summary>
    private int[][] BonusType = {
        new int[]{2000, 0},new int[]{4000, 1},new int[]{6000, 2},new int[]{8000, 3},new int[]{10000, 23},new int[]{15000, 4},new int[]{4000, 20},
        new int[]{6000, 21},new int[]{8000, 23},new int[]{10000, 24},new int[]{2500, 5},new int[]{4000, 6},new int[]{6500, 7},new int[]{8000, 8},
        new int[]{10000, 9},new int[]{3000, 10},new int[]{5000, 11},new int[]{7000, 12},new int[]{10000, 13},new int[]{4000, 20},new int[]{6500, 21},
        new int[]{9000, 22},new int[]{12000, 23},new int[]{15000, 24},new int[]{4000, 14},new int[]{6500, 15},new int[]{9000, 16},new int[]{12000, 17},
        new int[]{15000, 18},new int[]{1000, 20},new int[]{5000, 21},new int[]{8000, 22},new int[]{10000, 23}
    };


    /// <summary>
    /// Mission titles, used when the system language is Vietnamese; every other language reads
    /// nameMissionEN at the same index.
    /// </summary>
    private string[] nameMissionVN = {"Khám Phá", "Sức Mạnh Mới", "Kỳ Diệu", "Chế Ngự", "Bùng Nổ", "Vô biên", "Tiền vốn", "Hũ tiền", "Giàu Có", "Triệu Phú",
                                    "Chiến Công Đầu", "Nhuốm Máu", "Anh Hùng", "Huyền Thoại", "Chiến Thần", "Thất Bại Đầu", "Chùn Bước", "Không Từ Bỏ", "Bất Tử",
                                    "Thứ Thách(1)", "Thứ Thách(2)", "Thứ Thách(3)", "Thứ Thách(4)", "Thứ Thách(5)", "Diệt Trùm(1)", "Diệt Trùm(2)", "Diệt Trùm(3)",
                                    "Diệt Trùm(4)", "Diệt Trùm(5)", "Liên kích(1)", "Liên kích(2)", "Liên kích(3)", "Liên kích(4)" };

    /// <summary>
    /// Goal descriptions for the mission header, chosen by language the same way as the titles.
    /// </summary>
    private string[] nameprogressVN = {"Hai chiến bình đạt cấp 10.", "Hai chiến binh đạt cấp 20.", "Hai chiến binh đạt cấp 30.", "Hai chiến binh đạt cấp 40.",
                                       "Hai chiến binh đạt cấp 50.", "Hai chiến binh đạt cấp 60.", "Có 50000 vàng.", "Có 100000 vàng.", "Có 500000 vàng.",
                                       "Có 1000000 vàng.", "Giết 500 con quái.", "Giết 2000 con quái.", "Giết 8000 con quái.", "Giết 15000 con quái.",
                                       "Giết 40000 con quái.", "Thất bại 10 lần.", "Thất bại 50 lần.", "Thất bại 200 lần.", "Thất bại 500 lần.",
                                       "Hoàn thành các màn chơi của Khu Rừng Bí Hiểm.", "Hoàn thành các màn chơi của Khu Rừng Ma.", "Hoàn thành các màn chơi của Núi Tuyết.",
                                       "Hoàn thành các màn chơi của Núi Lửa.", "Hoàn thành các màn chơi của Núi Đá", "Tiêu diệt 10 Boss", "Tiêu diệt 50 Boss",
                                       "Tiêu diệt 100 Boss", "Tiêu diệt 200 Boss", "Tiêu diệt 500 Boss", "Đạt 50 liên kích", "Đạt 100 liên kích",
                                       "Đạt 300 liên kích", "Đạt 500 liên kích"};

    private string[] nameMissionEN = {"Discover the Power", "New Power", "Wonderful Power", "Explosive Power", "Conquer Yourself", "Unlimited Power",
                                    "Seed Money", "Piece of Money", "The Rich", "Mega Millionaire", "First Blood", "Blood-stained", "Unstoppable", "Become Legendary",
                                    "Epic Heroes", "First Failures", "Mother of Success", "Never Give Up", "Hero Never Die", "Hardship(1)", "Hardship(2)", "Hardship(3)",
                                    "Hardship(4)", "Hardship(5)", "Kill Commanders(1)", "Kill Commanders(2)", "Kill Commanders(3)", "Kill Commanders(4)", "Kill Commanders(5)",
                                    "Combo(1)", "Combo(2)", "Combo(3)", "Combo(4)" };

    private string[] nameprogressEN = {"2 heroes reach level 10.", "2 heroes reach level 20.", "2 heroes reach level 30.", "2 heroes reach level 40.", "2 heroes reach level 50.",
                                       "2 heroes reach level 60.", "Have 50000 coin.", "Have 100000 coin.", "Have 500000 coin.", "Have 1000000 coin.",
                                       "Kill 500 enemies.", "Kill 2000 enemies.", "Kill 8000 enemies.", "Kill 15000 enemies.", "Kill 40000 enemies.",
                                       "Fail 10 times.", "Fail 50 times.", "Fail 200 times.", "Fail 500 times.",
                                       "Complete all stage of Forest.", "Complete all stage of Evil.", "Complete all stage of Freeze.",
                                       "Complete all stage of Volcano.", "Complete all stage of Mountain", "Kill 10 Bosses", "Kill 50 Bosses",
                                       "Kill 100 Bosses", "Kill 200 Bosses", "Kill 500 Bosses", "Make 50 Combos", "Make 100 Combos:",
                                       "Make 300 Combos", "Make 500 Combos"
    };

    public tk2dTextMesh textMeshNameMission;
    public tk2dTextMesh texteshOrderMission;
    public tk2dTextMesh texteshprogressMission;
    public tk2dTextMesh textMeshBonusDiamond;

    public tk2dTextMesh textMeshExp;
    public tk2dTextMesh textMeshCoin;

    /// <summary>
    /// The length of this array bounds the loops in SetPointRed, SettextMission and Settext, so
    /// pointRed, received and the GameManager mission arrays need at least as many entries.
    /// </summary>
    public tk2dTextMesh[] textMeshNameAllMission;
    public GameObject[] btnMission;

    public GameObject btnReceive;
    public GameObject[] received;
    public GameObject[] pointRed;

    public GameObject bonusDiamond;
    public GameObject bonusPet;
    public GameObject[] BonusItem;

    public tk2dSprite[] spriteItem;
    public tk2dTextMesh[] textMeshNumberbonus;

    /// <summary>
    /// Resets the selection to the first mission, fills the list titles, draws the selected mission
    /// and then refreshes the red markers.
    /// </summary>
    private void OnEnable()
    {
        idbtn = 0;
        SettextMission();
        SetMission();
        SetPointRed();
    }


    /// <summary>
    /// The clicked button's IndexController index becomes the selected mission, and SetMission
    /// redraws the buttons and the detail panel.
    /// </summary>
    void OnclickMission(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        idbtn = uiitem.gameObject.GetComponent<IndexController>().index;
        SetMission();
    }

    /// <summary>
    /// A red marker shows only for a mission whose progress has reached its target and that has not
    /// been claimed (receive count 0). Every other mission has its marker turned off.
    /// </summary>
    void SetPointRed()
    {
        for (int i = 0; i < textMeshNameAllMission.Length; i++)
        {
            if (GameManager.progressMision[i] >= maxMission[i])
            {
                if (GameManager.receiveMision[i] == 0)
                {
                    pointRed[i].SetActive(true);
                }
                else
                {
                    pointRed[i].SetActive(false);
                }
            }
            else
            {
                pointRed[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The selected button gets its collider disabled so it cannot be clicked again, and it gets
    /// the selected sprite. All other buttons are re-enabled with the unselected sprite before the
    /// detail text is redrawn.
    /// </summary>
    void SetMission()
    {
        for(int i=0; i<btnMission.Length; i++)
        {
            if(i==idbtn)
            {
                btnMission[i].GetComponent<BoxCollider>().enabled = false;
                btnMission[i].GetComponent<tk2dSprite>().SetSprite("ui_taskScene_btUI_itemTitle");
            }
            else
            {
                btnMission[i].GetComponent<BoxCollider>().enabled = true;
                btnMission[i].GetComponent<tk2dSprite>().SetSprite("ui_taskScene_btUI_itemTitleNoSel");
            }
        }

        Settext();
    }

    /// <summary>
    /// Writes each list title once per enable. The language is checked inside the loop, so every
    /// entry comes from the same table.
    /// </summary>
    void SettextMission()
    {
        for(int i=0; i< textMeshNameAllMission.Length; i++)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshNameAllMission[i].text = nameMissionVN[i];
            }
            else
            {
                textMeshNameAllMission[i].text = nameMissionEN[i];
            }
            textMeshNameAllMission[i].Commit();
        }
    }

    /// <summary>
    /// Shows the first numberbonus of three fixed reward slots and hides the rest. For example, (2,
    /// 20) shows slots 0 and 1 labelled "x20"; (0, 0) hides all three. The loop always runs three
    /// times, so BonusItem and textMeshNumberbonus need at least three entries.
    /// </summary>
    void SetBonusMission(int numberbonus, int numbertext)
    {
        for(int i=0; i<3; i++)
        {
            if(i< numberbonus)
            {
                BonusItem[i].SetActive(true);
            }
            else
            {
                BonusItem[i].SetActive(false);
            }
            // Every label is set, including those in hidden slots, so a slot shown later never
            // keeps an old count.
            textMeshNumberbonus[i].text = "x" + numbertext.ToString();
            textMeshNumberbonus[i].Commit();
        }
    }

    /// <summary>
    /// Rebuilds the detail panel for idbtn: the title in upper case, the goal text, the coin and
    /// experience amount, the gift display, the progress text, the claim button and the claimed
    /// markers for every mission.
    /// </summary>
    void Settext()
    {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMeshNameMission.text = nameMissionVN[idbtn].ToUpper();
            texteshOrderMission.text = nameprogressVN[idbtn];
        }
        else
        {
            textMeshNameMission.text = nameMissionEN[idbtn].ToUpper();
            texteshOrderMission.text = nameprogressEN[idbtn];
        }
        textMeshNameMission.Commit();
        texteshOrderMission.Commit();

        // Both labels show BonusType element 0, because OnclickReceive adds that same amount to
        // coins and to experience.
        textMeshExp.text = BonusType[idbtn][0] + "";
        textMeshExp.Commit();
        textMeshCoin.text = BonusType[idbtn][0]+"";
        textMeshCoin.Commit();

        // The pet marker is toggled by its own test, apart from the diamond and item branches
        // below.
        if( BonusType[idbtn][1]==(int)TypeGift.Pet)
        {
            bonusPet.SetActive(true);
        }
        else
        {
            bonusPet.SetActive(false);
        }

        // Any code at or above Diamon5 counts as a diamond reward: the item slots are hidden and
        // the amount comes from numberDiamond. For example, a code of Diamon5 + 2 displays 25.
        if (BonusType[idbtn][1]>=(int)TypeGift.Diamon5)
        {
            bonusDiamond.SetActive(true);
            SetBonusMission(0, 0);
            textMeshBonusDiamond.text = numberDiamond[BonusType[idbtn][1]-(int)TypeGift.Diamon5]+"";
            textMeshBonusDiamond.Commit();
        }
        else
        {
            bonusDiamond.SetActive(false);
            // Each case sets how many item slots show, the count label and the sprites for those
            // slots. A code with no case leaves the slots and sprites as the previous mission set
            // them.
            switch (BonusType[idbtn][1])
            {
                case (int)TypeGift.Sword:
                    SetBonusMission(2, 1);
                    spriteItem[0].SetSprite("Sword_2");
                    spriteItem[1].SetSprite("Staff_2");
                    break;

                case (int)TypeGift.Elixir:
                    SetBonusMission(3, 1);
                    spriteItem[0].SetSprite("ui_goods_props_3-0");
                    spriteItem[1].SetSprite("ui_goods_props_3-1");
                    spriteItem[2].SetSprite("ui_goods_props_3-2");
                    break;
                case (int)TypeGift.Helmet:
                    SetBonusMission(2, 1);
                    spriteItem[0].SetSprite("BHead_3");
                    spriteItem[1].SetSprite("GHead_3");
                    break;
                case (int)TypeGift.Bead:
                    // The "x20" label matches the 20 slender and 20 candy that OnclickReceive
                    // grants for a Bead reward.
                    SetBonusMission(2, 20);
                    spriteItem[0].SetSprite("slender");
                    spriteItem[1].SetSprite("candy");
                    break;
                case (int)TypeGift.Pet:
                    SetBonusMission(0, 0);
                    break;
                case (int)TypeGift.KeoNho:
                    SetBonusMission(2, 1);
                    spriteItem[0].SetSprite("ui_drugScene_0");
                    spriteItem[1].SetSprite("ui_drugScene_1");
                    break;
                case (int)TypeGift.KeoLon:
                    SetBonusMission(2, 3);
                    spriteItem[0].SetSprite("ui_drugScene_0");
                    spriteItem[1].SetSprite("ui_drugScene_1");
                    break;
                case (int)TypeGift.XuTho:
                    SetBonusMission(2, 1);
                    spriteItem[0].SetSprite("ui_drugScene_2");
                    spriteItem[1].SetSprite("ui_drugScene_3");
                    break;
                case (int)TypeGift.Vo:
                    SetBonusMission(2, 1);
                    spriteItem[0].SetSprite("ui_drugScene_4");
                    spriteItem[1].SetSprite("ui_drugScene_5");
                    break;
                case (int)TypeGift.xuDong:
                    SetBonusMission(2, 3);
                    spriteItem[0].SetSprite("ui_drugScene_4");
                    spriteItem[1].SetSprite("ui_drugScene_5");
                    break;
                case (int)TypeGift.BinhTraNho:
                    SetBonusMission(1, 3);
                    spriteItem[0].SetSprite("ui_drugScene_0");
                    break;
                case (int)TypeGift.BinhTraLon:
                    SetBonusMission(1, 1);
                    spriteItem[0].SetSprite("ui_drugScene_2");
                    break;
                case (int)TypeGift.TraXuTho:
                    SetBonusMission(1, 2);
                    spriteItem[0].SetSprite("ui_drugScene_4");
                    break;
                case (int)TypeGift.TraChai:
                    SetBonusMission(1, 3);
                    spriteItem[0].SetSprite("ui_drugScene_4");
                    break;
                case (int)TypeGift.NgucUPthuong:
                    SetBonusMission(1, 4);
                    spriteItem[0].SetSprite("JewelLastUP1");
                    break;
                case (int)TypeGift.NgucUPmauxanh:
                    SetBonusMission(1, 4);
                    spriteItem[0].SetSprite("JewelLastUP2");
                    break;
                case (int)TypeGift.NgucUPxanhduong:
                    SetBonusMission(1, 4);
                    spriteItem[0].SetSprite("JewelLastUP3");
                    break;
                case (int)TypeGift.NgucUPvang:
                    SetBonusMission(1, 4);
                    spriteItem[0].SetSprite("JewelLastUP4");
                    break;
                case (int)TypeGift.NgucUPtim:
                    SetBonusMission(1, 4);
                    spriteItem[0].SetSprite("JewelLastUP5");
                    break;
            }

        }


        // Progress above the target is shown clamped, so a coin total of 120000 against a 100000
        // target reads "100000/100000". The claim button appears only when the target is met and
        // the receive count is still 0.
        if (GameManager.progressMision[idbtn] >= maxMission[idbtn])
        {
            texteshprogressMission.text = maxMission[idbtn] + "/" + maxMission[idbtn];
            texteshprogressMission.ToString();
            if (GameManager.receiveMision[idbtn] == 0 )
            {
                btnReceive.SetActive(true);
            }
            else
            {
                btnReceive.SetActive(false);
            }
        }
        else
        {
            texteshprogressMission.text = GameManager.progressMision[idbtn] + "/" + maxMission[idbtn] ;
            texteshprogressMission.ToString();
            btnReceive.SetActive(false);
        }

        // Claimed markers follow GameManager.receiveMision for every mission, not just the
        // selected one, so a claim made here shows up in the list straight away.
        for(int i=0; i< textMeshNameAllMission.Length; i++)
        {
            if (GameManager.receiveMision[i] ==0)
            {
                received[i].SetActive(false);
            }
            else
            {
                received[i].SetActive(true);
            }
            
        }
    }

    /// <summary>
    /// Claims the selected mission. This is reached only through the claim button, which Settext
    /// shows only when the target is met and the mission is unclaimed.
    /// </summary>
    void OnclickReceive()
    {
        AudioController.Instance.SoundButtonAll();
        // A nonzero receive count is what Settext and SetPointRed read as "claimed", so this hides
        // the button and the red marker on the next redraw.
        GameManager.receiveMision[idbtn]++;

        // The same amount goes to coins and, through CheckLevelBoyGirl, to experience, which can
        // raise both hero levels.
        GameManager.totalCoin += BonusType[idbtn][0];
        CheckLevelBoyGirl(BonusType[idbtn][0]);

        int type = BonusType[idbtn][1];

        switch (type)
        {
            case (int)TypeGift.Sword:
                AddItemToList(0, 1, 0);
                AddItemToList(0, 1, 1);
                break;
            case (int)TypeGift.Elixir:
                // The Elixir gift adds one to every support item counter, matching the three "x1"
                // slots shown for it.
                for (int i=0;i<GameManager.itemSupport.Length;i++)
                {
                    GameManager.itemSupport[i]++;
                }
                break;
            case (int)TypeGift.Helmet:
                AddItemToList(1, 2, 0);
                AddItemToList(1, 2, 1);
                break;
            case (int)TypeGift.Bead:
                GameManager.numberSlender += 20;
                GameManager.numberCandy += 20;
                break;
            case (int)TypeGift.Pet:
                AddPet(0);
                break;
            case (int)TypeGift.KeoNho:
                GameManager.totalbottleMana += 600;
                GameManager.totalbottleHealth += 600;
                break;
            case (int)TypeGift.KeoLon:
                GameManager.totalbottleMana += 1800; 
                GameManager.totalbottleHealth += 1800;
                break;
            case (int)TypeGift.XuTho:
                GameManager.totalbottleMana += 6000;
                GameManager.totalbottleHealth += 6000;
                break;
            case (int)TypeGift.Vo:
                GameManager.totalbottleMana += 36000;
                GameManager.totalbottleHealth += 36000;
                break;
            case (int)TypeGift.xuDong:
                GameManager.totalbottleMana += 108000;
                GameManager.totalbottleHealth += 108000;
                break;
            case (int)TypeGift.BinhTraNho:
                GameManager.totalbottleHealth += 1800;
                break;
            case (int)TypeGift.BinhTraLon:
                GameManager.totalbottleHealth += 12000;
                break;
            case (int)TypeGift.TraXuTho:
                GameManager.totalbottleHealth += 72000;
                break;
            case (int)TypeGift.TraChai:
                GameManager.totalbottleHealth += 108000;
                break;
            case (int)TypeGift.NgucUPthuong:
                GameManager.numberJewelUPMax[0]+=4;
                break;
            case (int)TypeGift.NgucUPmauxanh:
                GameManager.numberJewelUPMax[1] += 4;
                break;
            case (int)TypeGift.NgucUPxanhduong:
                GameManager.numberJewelUPMax[2] += 4;
                break;
            case (int)TypeGift.NgucUPvang:
                GameManager.numberJewelUPMax[3] += 4;
                break;
            case (int)TypeGift.NgucUPtim:
                GameManager.numberJewelUPMax[4] += 4;
                break;
            case (int)TypeGift.Diamon5:
                GameManager.totalDiamon += 5;
                break;
            case (int)TypeGift.Diamon10:
                GameManager.totalDiamon += 10;
                break;
            case (int)TypeGift.Diamon25:
                GameManager.totalDiamon += 25;
                break;
            case (int)TypeGift.Diamon50:
                GameManager.totalDiamon += 50;
                break;
            case (int)TypeGift.Diamon100:
                GameManager.totalDiamon += 100;
                break;
        }

        // Settext and SetPointRed redraw the panel first. CheckMissisonCoin then lifts the coin
        // missions using the coins just added, and the second SetPointRed marks any coin mission
        // this reward pushed over its target. For example, 40000 coins plus a 15000 reward reaches
        // 55000, which meets the 50000 goal.
        Settext();
        SetPointRed();
        CheckMissisonCoin();
        SetPointRed();
    }

    /// <summary>
    /// Raises each coin mission's progress to the current coin total when the total is higher.
    /// Progress never goes down, so spending coins later keeps a reached goal reached.
    /// </summary>
    void CheckMissisonCoin()
    {
        for(int i = 6; i < 10; i++)
        {
            if( GameManager.totalCoin> GameManager.progressMision[i])
            {
                GameManager.progressMision[i] = GameManager.totalCoin;
            }
            
        }
    }

    /// <summary>
    /// Adds the experience, then applies every level-up it now pays for.
    /// </summary>
    void CheckLevelBoyGirl(int EXP)
    {
        GameManager.Exp += EXP;
        SetLevelBoyGirl();
    }

    /// <summary>
    /// Recursive level-up. While experience covers maxExp[lvBoy - 1] and lvBoy is below 100, the
    /// cost is subtracted and both levels rise by one. For example, with lvBoy at 5, maxExp[4] =
    /// 1000, maxExp[5] = 1200 and Exp = 2500, this gives Exp 1500 at level 6, then Exp 300 at level
    /// 7, and stops once the next cost exceeds 300.
    /// </summary>
    void SetLevelBoyGirl()
    {
        if (GameManager.Exp >= GameManager.maxExp[GameManager.lvBoy - 1] && GameManager.lvBoy < 100)
        {
            GameManager.Exp -= GameManager.maxExp[GameManager.lvBoy - 1];
            GameManager.lvBoy++;
            GameManager.lvGirl++;
            // Reaching level 100 discards any leftover experience.
            if (GameManager.lvBoy == 100)
            {
                GameManager.Exp = 0;
            }
            SetLevelBoyGirl();
        }
    }

    /// <summary>
    /// Base item template fetched by AddItemToList; its stats are copied into the scratch fields
    /// below.
    /// </summary>
    private ItemController item;





  
    /// <summary>
    /// Base stats copied from the template in AddItemToList. ChangeItem reads them, so they must be
    /// filled before it runs.
    /// </summary>
    private float hp1;
    private float atkPhy1;

    private float armorPhy1;
    private float crit1;
    private float mana1;
    private float atkmagic1;
    private float armormagic1;
    private float dodge1;

    /// <summary>
    /// Randomized stats written by ChangeItem and passed to Info.Create. The float fields also hold
    /// whole-number values, because each result is cast to int first.
    /// </summary>
    private float hptrust;
    private int atkPhytrust;
    private int armorPhytrust;
    private float crittrust;
    private int manatrust;
    private int atkMagictrust;
    private int armorMagictrust;
    private int dodgetrust;

    /// <summary>
    /// Creates one equipment item in the bag from the DataController template for the given type,
    /// level and typeCha. Its stats are each varied by ChangeItem, and it gets a random
    /// intelligence value from 0 to 2, because the int overload of Random.Range excludes its
    /// maximum.
    /// </summary>
    public void AddItemToList(int type, int levelID, int typeCha)
    {
        // The counter is raised before ItemController.Create uses it as the item id, so the first
        // item made gets id CountList + 1 relative to the old value.
        GameManager.CountList++;
        item = DataController.GetInfoItemBytype(type, levelID, typeCha);
        //trust inteligence
        int intelgence = Random.Range(0, 3);

        hp1 = item.Information.hp;
        atkPhy1 = item.Information.attackphy;
        armorPhy1 = item.Information.armorphy;
        crit1 = item.Information.crit;
        mana1 = item.Information.mana;
        atkmagic1 = item.Information.attackmagic;
        armormagic1 = item.Information.armormagic;
        dodge1 = item.Information.dodge;

        ChangeItem();
        // Only the eight combat stats are randomized. Upgrade level, prices, wear level, name and
        // jewel slots are copied unchanged from the template.
        Info EquipmentInbag = Info.Create(item.Information.levelUpgrade, hptrust, atkPhytrust, armorPhytrust, crittrust, manatrust, atkMagictrust, armorMagictrust
            , dodgetrust, item.Information.coinCost, item.Information.priceSell, item.Information.levelWear, item.Information.priceUpgrade
            , item.Information.priceBuy, item.Information.name, intelgence, item.Information.jewel1, item.Information.jewel2, item.Information.jewel3, item.Information.jewel4);
        // ItemBags.Count is read before Add, so the value passed is the list position the new item
        // is about to take.
        ItemController item1 = ItemController.Create(GameManager.CountList, levelID, type, typeCha, EquipmentInbag, 0, DataController.ItemBags.Count, item.currentHP, item.currentAtkPhy, item.currentArmorPhy, item.currentCrit, item.currentMana, item.currentAtkmagic, item.currentArmormagic, item.currentDodge);
        DataController.ItemBags.Add(item1);

    }

    /// <summary>
    /// Each stat becomes base + (int)(base * r / 100) with an integer r from -15 to 14. For
    /// example, hp 200 with r = -10 gives 180. Casting toward zero means a small stat can stay the
    /// same: crit 7 with r = 14 adds (int)0.98 = 0.
    /// </summary>
    void ChangeItem()
    {
        hptrust = (int)(hp1 + (int)(hp1 * Random.Range(-15, 15) / 100f));

        atkPhytrust = (int)(atkPhy1 + (int)(atkPhy1 * Random.Range(-15, 15) / 100f));

        armorPhytrust = (int)(armorPhy1 + (int)(armorPhy1 * Random.Range(-15, 15) / 100f));
        crittrust = (int)(crit1 + (int)(crit1 * Random.Range(-15, 15) / 100f));
        manatrust = (int)(mana1 + (int)(mana1 * Random.Range(-15, 15) / 100f));
        atkMagictrust = (int)(atkmagic1 + (int)(atkmagic1 * Random.Range(-15, 15) / 100f));
        armorMagictrust = (int)(armormagic1 + (int)(armormagic1 * Random.Range(-15, 15) / 100f));
        dodgetrust = (int)(dodge1 + (int)(dodge1 * Random.Range(-15, 15) / 100f));
    }


    /// <summary>
    /// Adds one pet of type typeP to the pet bag. Unlike CountList in AddItemToList, CountListPet
    /// is used as the id before it is incremented, and PetBags.Count is read before Add as the new
    /// entry's position.
    /// </summary>
    public void AddPet(int typeP)
    {
        InfoPet InforPetInBag = InfoPet.Create(GameManager.CountListPet, 0, typeP, 0, DataController.PetBags.Count, 0, 0);
        GameManager.CountListPet++;
        DataController.PetBags.Add(InforPetInBag);
    }
}
