/*
 * Chooses the art names for the hero's three visible slots (weapon, head, armor) from the
 * GameManager wear arrays and sprite tables. At Start it uses the boy tables when typeCha is 0 and
 * the girl tables otherwise. The ChangeLast methods set a fixed "_7" look instead.
 */
using UnityEngine;

public class EquipmentController : MonoBehaviour
{
    public int typeCha = 0;
    // art worn per visible slot: 0 weapon, 1 head, 2 armor ("default" = bare)
    public string[] look = { "default", "default", "default" };

    void Start()
    {
        if (typeCha == 0)
            ChangeClothesBoy();
        else
            ChangeClothesGirl();
    }

    public void ChangeClothesBoy()
    {
        Dress(GameManager.wearBoy, GameManager.isClotheTTBoy, GameManager.namespriteWeaponBoy, GameManager.namespriteHeadBoy, GameManager.namespriteArmorBoy, GameManager.namespriteTTBoy);
    }

    public void ChangeClothesGirl()
    {
        Dress(GameManager.wearGirl, GameManager.isClotheTTGirl, GameManager.namespriteWeaponGirl, GameManager.namespriteHeadGirl, GameManager.namespriteArmorGirl, GameManager.namespriteTTGirl);
    }

    public void ChangeLastClothesBoy()
    {
        look = new string[] { "Sword_7", "BHead_7", "BArmor_7" };
    }

    public void ChangeLastClothesGirl()
    {
        look = new string[] { "Staff_7", "GHead_7", "GArmor_7" };
    }

    void Dress(int[] wear, bool isTT, string[] weapon, string[] head, string[] armor, string[] clothesTT)
    {
        // When the TT flag is on and slot 5 holds an item, head and armor both show that TT sprite
        // while the weapon stays. An index of -1 gives "default". For example, wear[0] = 2 picks
        // weapon[2], which is "Sword_3" for the boy.
        bool fashion = isTT && wear[5] != -1;
        look = new string[]
        {
            wear[0] == -1 ? "default" : weapon[wear[0]],
            fashion ? clothesTT[wear[5]] : wear[1] == -1 ? "default" : head[wear[1]],
            fashion ? clothesTT[wear[5]] : wear[2] == -1 ? "default" : armor[wear[2]]
        };
    }
}
