/*
 * Shows a gem that is already socketed. SetInfo sets its type and sprite, and a click plays the
 * button sound and opens the bag's jewel dialog in mode 1, passing idBox as the third argument.
 */
using UnityEngine;

public class JewelEquiped : MonoBehaviour
{
    private string[] nameJewel = new string[]
    {
        "gem_0","gem_1", "gem_2", "gem_3", "gem_4", "gem_5", "gem_6", "gem_7", "gem_8"

    };

    public GameObject bagjewel;
    public int typeJewel;
    public int idBox;
    private int Increase;

    public tk2dSprite spriteItem;
    private void OnclickJewel()
    {
        AudioController.Instance.SoundButtonAll();
        bagjewel.GetComponent<BagJewelController>().SetDialog(typeJewel, 1, idBox);
    }
    public void SetInfo(int type)
    {
        typeJewel = type;
        spriteItem.SetSprite(nameJewel[typeJewel]);
    }
}
