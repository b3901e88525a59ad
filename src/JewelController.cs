/*
 * Shows one craft-gem type with its owned count from GameManager.JewelCraft, and on click opens
 * the bag's jewel dialog for that type. SetData must run first, since both the sprite and the
 * click use typeJewel.
 */
using UnityEngine;

public class JewelController : MonoBehaviour
{
    private string[] nameJewel = new string[] 
    { 
        "gem_0","gem_1", "gem_2", "gem_3", "gem_4", "gem_5", "gem_6", "gem_7", "gem_8"
    
    };


    public GameObject bagjewel;
    public int typeJewel;
    private int Increase;
    public int number; // จำนวนหิน;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshNumberjewel;

    public void SetData(int type)
    {
        typeJewel = type;

        number = GameManager.JewelCraft[type];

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
        // Mode 0 and index 0 are fixed for this gem list.
        bagjewel.GetComponent<BagJewelController>().SetDialog(typeJewel, 0, 0);
    }
}
