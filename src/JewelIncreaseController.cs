/*
 * Shows one ingredient type with its owned count from GameManager.numberJewelIncrease. On click it
 * opens the bag's jewel dialog for that type in mode 2. SetData sets the type, the count label and
 * the sprite.
 */
using UnityEngine;

public class JewelIncreaseController : MonoBehaviour
{
    /// <summary>
    /// The eight names repeat, so type and type + 8 show the same sprite; 3 and 11 both use
    /// IJewelGreen2, while their counts are read from separate entries.
    /// </summary>
    private string[] nameJewel = new string[]
{
        "IJewelRed",
        "IJewelBlue",
        "IJewelGreen",
        "IJewelGreen2",
        "IJewelPurple",
        "IJewelPurple2",
        "IJewelGray",
        "IJewelGray2",
        "IJewelRed",
        "IJewelBlue",
        "IJewelGreen",
        "IJewelGreen2",
        "IJewelPurple",
        "IJewelPurple2",
        "IJewelGray",
        "IJewelGray2"

};

    public GameObject bagjewel;
    public int typeJewel; 
    public int number; 
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshNumberjewel;

    public void SetData(int type)
    {
        typeJewel = type;

        number = GameManager.numberJewelIncrease[type];

        textMeshNumberjewel.text = "X" + number.ToString();
        textMeshNumberjewel.Commit();
        SetImage();

    }
    private void SetImage()
    {
        spriteItem.SetSprite(nameJewel[typeJewel]);
    }
    private void OnclickJewel()
    {
        AudioController.Instance.SoundButtonAll();
        bagjewel.GetComponent<BagJewelController>().SetDialog(typeJewel, 2, 0);
    }
}
