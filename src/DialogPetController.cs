/*
 * Shows a detail dialog for one pet from the bag and applies the player's choices to shared game
 * data. GetInfo loads the pet record from DataController into local fields. SetButton and SetImage
 * then pick the buttons, layout, animation and texts from those fields. The click handlers change
 * the record, the currencies and the equip flags in DataController.PetBags and GameManager, ask
 * the BagController to refresh, and move the dialog away. GetInfo must run before any handler,
 * because the handlers use the record and the fields it fills.
 */
using System.Collections.Generic;
using UnityEngine;




public class DialogPetController : MonoBehaviour
{
    private int IDinUse = 0;
    /// <summary>
    /// Index into DataController.PetBags of the pet already equipped. It is read from GameManager
    /// only when equipping replaces an existing pet.
    /// </summary>
    public int postInListUse = 0;
    /// <summary>
    /// A value of 0 shows Equip and Sell, and any other value shows Unequip. It also decides which
    /// icon component is refreshed after an upgrade.
    /// </summary>
    public int typeClick = 0;
    public int ItemID = 0;
    /// <summary>
    /// 0 is the base pet; SetImage treats any other value as upgraded.
    /// </summary>
    public int levelID = 0;
    /// <summary>
    /// Indexes every six-entry pet array in this class, so it must be 0 to 5.
    /// </summary>
    public int typePet = 0;
    public int typeCha = 0;
    /// <summary>
    /// 0 means auto has not been bought yet, which keeps the auto purchase panel visible.
    /// </summary>
    public int isAuto = 0;
    public int priceSell = 0;
    /// <summary>
    /// Index of this pet's own entry in DataController.PetBags, used when equipping.
    /// </summary>
    public int numberinList = 0;

    /// <summary>
    /// Record loaded by GetInfo. Upgrade and auto purchases write to it directly, and selling
    /// removes this same object from PetBags.
    /// </summary>
    InfoPet Pets;


    /// <summary>
    /// The pet arrays are parallel and indexed by typePet; the UP arrays hold the upgraded variant
    /// of each entry.
    /// </summary>
    string[] nameSpritePet =
    {
        "Pet1",
        "Pet2",
        "Pet3",
        "Pet4",
        "Pet5",
        "Pet6"
    };


    string[] nameSpritePetUP =
    {
        "Pet1UP",
        "Pet2UP",
        "Pet3UP",
        "Pet4UP",
        "Pet5UP",
        "Pet6UP"
    };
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
   /// The VN arrays are used when the system language is Vietnamese; every other language uses the
   /// EN arrays.
   /// </summary>
   string[] desPetVN =
   {
        "Tăng 15% thủ ",
        "Tăng 15% máu",
        "Tăng 15% choáng quái vật",
        "Tăng 15% chí mạng",
        "Tăng 15% tỉ lệ đóng băng quái vật",
        "Tăng 15% tỉ lệ dính độc quái vật"
    };

   string[] desPetUPVN =
   {
        "Tăng 20% thủ",
        "Tăng 20% máu",
        "Tăng 20% choáng",
        "Tăng 20% chí mạng",
        "Tăng 20% đóng băng",
        "Tăng 20% dính độc"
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

   string[] desPetUPEN =
   {
        "Increase 20% defense",
        "Increase 20% health",
        "Increase 20% stun rate",
        "Increase 20% critical chance",
        "Increase 20% chance to freeze",
        "Increase 20% chance to poison"
    };
    // object
    public BagController systemBag;
    public GameObject BagUpgrade;
    public tk2dSpriteAnimator animPet;
    public tk2dSpriteAnimator animPet1;
    public tk2dSpriteAnimator animPet1UP;
    public tk2dTextMesh textMeshName;
    public tk2dTextMesh textMeshDes;

    public GameObject IconItem;
    public GameObject BtnEquip;
    public GameObject BtnUnequip;
    public GameObject systemSell;
    public GameObject systemAuto;
    public GameObject btnUpgrade;
    /// <summary>
    /// Copied from systemBag.isBoy in GetInfo. It chooses the boy or girl slot arrays when
    /// equipping.
    /// </summary>
    public bool isB = false;

    public void GetInfo(int id)
    {
        // Fields are copied so the handlers can use them without reloading. isB is captured here,
        // so a later change in the bag is not seen until GetInfo runs again.
        Pets = DataController.GetPetsByID(id);
        ItemID = Pets.petID;
        levelID = Pets.levelID;
        typePet = Pets.typePet;
        typeCha = Pets.typeCha;
        isAuto = Pets.isAuto;
        isB = systemBag.isBoy;
        SetButton();

        SetImage();
    }

    void SetButton()
    {
        if(typeClick == 0)
        {
            BtnEquip.SetActive(true);
            BtnUnequip.SetActive(false);
            systemSell.SetActive(true);
        }
        else
        {
            BtnEquip.SetActive(false);
            BtnUnequip.SetActive(true);
            systemSell.SetActive(false);
        }
    }

    public void SetImage()
    {
        // Base pets show the upgrade button at x 1.2 beside Equip/Unequip at x -1.2. Upgraded pets
        // hide it and centre those buttons at x 0.
        if(levelID == 0)
        {
            btnUpgrade.SetActive(true);
            btnUpgrade.transform.localPosition = new Vector3(1.2f, -1.1f, 0f) ;
            BtnEquip.transform.localPosition = new Vector3(-1.2f, -1.1f, 0f);
            BtnUnequip.transform.localPosition = new Vector3(-1.2f, -1.1f, 0f);
            animPet.Play(nameSpritePet[typePet]);
            if(Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshDes.text = desPetVN[typePet];
            }
            else
            {
                textMeshDes.text = desPetEN[typePet];
            }
        }
        else
        {
            btnUpgrade.SetActive(false);
            BtnEquip.transform.localPosition = new Vector3(0f, -1.1f, 0f);
            BtnUnequip.transform.localPosition = new Vector3(0f, -1.1f, 0f);
            animPet.Play(nameSpritePetUP[typePet]);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                textMeshDes.text = desPetUPVN[typePet];
            }
            else
            {
                textMeshDes.text = desPetUPEN[typePet];
            }
        }
        // Commit makes tk2d rebuild the text mesh after its text changes.
        textMeshDes.Commit();
        textMeshName.text = namePet[typePet];
        textMeshName.Commit();
        // The auto panel stays visible only while isAuto is 0.
        if (isAuto == 0)
        {
            systemAuto.SetActive(true);
        }
        else systemAuto.SetActive(false);
    }

    private void OnTap()
    {
        // The dialog is moved to (0, 10, -1) instead of being destroyed, so the object and its
        // fields stay alive.
        transform.position = new Vector3(0, 10, -1);
    }

    public void OnclickEquip()
    {
        AudioController.Instance.SoundButtonAll();
        // Slot 6 of the per-character index array is read here. -1 means the slot is empty, so no
        // other entry needs clearing.
        if (isB)
        {
            if(GameManager.indexItemBoy[6] == -1)
            {
                DataController.PetBags[numberinList].isUse = 1;
                DataController.PetBags[numberinList].typeCha = 0;
                Destroy(IconItem);
                systemBag.InstancePet(ItemID);
            }
            else
            {
                // The old pet's flag is cleared before this pet is marked. If both indexes are the
                // same, the entry still ends at 1.
                postInListUse = GameManager.IndexPostInListBoy[6];

                DataController.PetBags[postInListUse].isUse = 0;
                DataController.PetBags[numberinList].isUse = 1;
                // typeCha records which character wears the pet: 0 for the boy here, 1 for the
                // girl below.
                DataController.PetBags[numberinList].typeCha = 0;
                Destroy(IconItem);

                systemBag.InstancePet(ItemID);
            }
            // The bag refresh runs after the icon is destroyed and the new pet is instanced.
            systemBag.AfterWearItem();
            OnTap();
        }
        else
        {
            if(GameManager.indexItemGirl[6] == - 1)
            {
                DataController.PetBags[numberinList].isUse = 1;
                DataController.PetBags[numberinList].typeCha = 1;
                Destroy(IconItem);

                systemBag.InstancePet(ItemID);
            }
            else
            {
                postInListUse = GameManager.IndexPostInListGirl[6];

                DataController.PetBags[postInListUse].isUse = 0;
                DataController.PetBags[numberinList].isUse = 1;
                DataController.PetBags[numberinList].typeCha = 1;
                Destroy(IconItem);

                systemBag.InstancePet(ItemID);
            }
            systemBag.AfterWearItem();
            OnTap();
        }
    }

    private void OnclickUnEquip()
    {
        AudioController.Instance.SoundButtonAll();
            // InstancePetClose receives both the pet ID and its type.
            systemBag.InstancePetClose(ItemID, typePet);
            Destroy(IconItem);

        systemBag.AfterWearItem();

        OnTap();
    }

    private void OnclickSell()
    {
        AudioController.Instance.SoundButtonAll();
        // A fixed 10000 coins are credited; priceSell is not read.
        GameManager.totalCoin += 10000;
        // The object loaded in GetInfo is the one removed, so GetInfo must have run first.
        DataController.PetBags.Remove(Pets);
        Destroy(IconItem);
        systemBag.SortLayer();

        OnTap();
    }

    private void OnclickUpgrade()
    {
        // Fills the comparison panel with the base and upgraded animations before showing it.
        animPet1.Play(nameSpritePet[typePet]);
        animPet1UP.Play(nameSpritePetUP[typePet]);
        BagUpgrade.SetActive(true);
    }

    private void OnclickUpgradePet()
    {
        AudioController.Instance.SoundButtonAll();
        // The upgrade costs 200 diamonds. With fewer, nothing happens and the panel stays open.
        if(GameManager.totalDiamon >= 200)
        {
            BagUpgrade.SetActive(false);
            GameManager.totalDiamon -= 200;

            levelID = 1;
            // Both the local field and the shared record are set: SetImage reads the field, and
            // the record keeps the level in PetBags data.
            Pets.levelID = 1;

            SetImage();

            // The icon's component type follows typeClick: InfoPetController for 0 and PetInUse
            // otherwise, matching the buttons chosen in SetButton.
            if(typeClick == 0)
            {
                IconItem.GetComponent<InfoPetController>().SetAgain();
            }
            else
            {
                IconItem.GetComponent<PetInUse>().SetAgain();
            }
        }
    }
    
    private void OnclickCloseBag()
    {
        BagUpgrade.SetActive(false);
    }

    private void OnclickUpAuto()
    {
        AudioController.Instance.SoundButtonAll();
        // Auto costs 50 diamonds, and once bought SetImage hides the auto panel. With fewer
        // diamonds nothing changes.
        if (GameManager.totalDiamon >= 50)
        {
            GameManager.totalDiamon -= 50;
            isAuto = 1;
            Pets.isAuto = 1;
            SetImage();
        }
    }
}
