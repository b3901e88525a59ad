/// <summary>
/// A plain class, not a MonoBehaviour, for one item: identifier, type and placement ints, an Info
/// record, and the item's current stat values. Create copies its fifteen arguments into the
/// same-named fields without any checks.
/// </summary>
public class ItemController
{
    public int ItemID;
    public int levelID;
    public int typeOfItem;
    public int typeCha;
    /// <summary>
    /// Holds the Info reference as given, null included. Items built from one shared Info therefore
    /// see each other's changes to it.
    /// </summary>
    public Info Information;
    public int isUse;
    public int posList;
    public float currentHP;
    public int currentAtkPhy;
    public int currentArmorPhy;
    public float currentCrit;
    public int currentMana;
    public int currentAtkmagic;
    public int currentArmormagic;
    public int currentDodge;

    public static ItemController Create(int ItemID, int levelID, int typeOfItem, int typeCha, Info Information, int isUse, int posList, float currentHP, int currentAtkPhy,
        int currentArmorPhy, float currentCrit, int currentMana, int currentAtkmagic, int currentArmormagic, int currentDodge)
    {
        ItemController item = new ItemController();
        item.ItemID = ItemID;
        item.levelID = levelID;
        item.typeOfItem = typeOfItem;
        item.typeCha = typeCha;
        item.Information = Information;
        item.isUse = isUse;
        item.posList = posList;
        item.currentHP = currentHP;
        item.currentAtkPhy = currentAtkPhy;
        item.currentArmorPhy = currentArmorPhy;
        item.currentCrit = currentCrit;
        item.currentMana = currentMana;
        item.currentAtkmagic = currentAtkmagic;
        item.currentArmormagic = currentArmormagic;
        item.currentDodge = currentDodge;
        return item;
    }
}
