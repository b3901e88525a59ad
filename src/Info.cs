/// <summary>
/// A plain data record with twenty public fields and no behaviour of its own. Most fields are int,
/// hp and crit are float, and name is a string. Create fills every field from its arguments in
/// declaration order. ItemController keeps one of these as its Information.
/// </summary>
public class Info
{
    public int levelUpgrade;
    public float hp;
    public int attackphy;
    public int armorphy;
    public float crit;
    public int mana;
    public int attackmagic;
    public int armormagic;
    public int dodge;
    public int coinCost;
    public int priceSell;
    public int levelWear;
    public int priceUpgrade;
    public int priceBuy;
    public string name;
    public int countBoxJewel;
    public int jewel1;
    public int jewel2;
    public int jewel3;
    public int jewel4;

    /// <summary>
    /// Copies each argument into the field of the same name without checking ranges. The twenty
    /// positional arguments must therefore match this order exactly, and swapping two int arguments
    /// still compiles.
    /// </summary>
    public static Info Create(int levelUpgrade, float hp, int attackphy, int armorphy, float crit, int mana, int attackmagic, int armormagic, int dodge,
        int coinCost, int priceSell, int levelWear, int priceUpgrade, int priceBuy, string name, int countBoxJewel, int jewel1, int jewel2, int jewel3, int jewel4)
    {
        Info info = new Info();
        info.levelUpgrade = levelUpgrade;
        info.hp = hp;
        info.attackphy = attackphy;
        info.armorphy = armorphy;
        info.crit = crit;
        info.mana = mana;
        info.attackmagic = attackmagic;
        info.armormagic = armormagic;
        info.dodge = dodge;
        info.coinCost = coinCost;
        info.priceSell = priceSell;
        info.levelWear = levelWear;
        info.priceUpgrade = priceUpgrade;
        info.priceBuy = priceBuy;
        info.name = name;
        info.countBoxJewel = countBoxJewel;
        info.jewel1 = jewel1;
        info.jewel2 = jewel2;
        info.jewel3 = jewel3;
        info.jewel4 = jewel4;
        return info;
    }
}
