/*
 * Sets the sprite of a dropped jewel once, in Start, from its typeJewel mode and the current
 * GameManager.stage. Modes 0 and 1 step up every ten stages. Mode 2 picks a random gem from a band
 * chosen by stage, and mode 3 picks an ingredient by exact stage. The chosen index is kept in
 * type.
 */
using UnityEngine;

public class JewelDrop : MonoBehaviour
{


    private string[] namejewelUP = new string[]
    {
        "JewelUP1",
        "JewelUP2",
        "JewelUP3",
        "JewelUP4",
        "JewelUP5"
    };
    private string[] namejewelUPMax = new string[]
    {
        "JewelLastUP1",
        "JewelLastUP2",
        "JewelLastUP3",
        "JewelLastUP4",
        "JewelLastUP5"
    };
    private string[] nameJewelCaft = new string[]
    {
        "gem_1",
        "gem_2", 
        "gem_3", 
        "gem_4", 
        "gem_5", 
        "gem_6", 
        "gem_7", 
        "gem_8"
    };
    // Name Ingredient
    private string[] nameIJewel = new string[] 
    {
        "IJewelRed",
        "IJewelBlue",
        "IJewelGreen",
        "IJewelGreen2",
        "IJewelPurple",
        "IJewelPurple2",
        "IJewelGray",
        "IJewelGray2"
    };

    public int typeJewel; // 0 = jewel up, 1 = jewel up max , 2 = jewel craft, 3 = ingredient
    public int type;
    public tk2dSprite spriteJewel;
    void Start()
    {
        switch (typeJewel)
        {
            // jewelup
            case 0:
                // Integer division groups stages by ten: stage 27 gives 2, which selects the third
                // name.
                type = GameManager.stage/10;
                spriteJewel.SetSprite(namejewelUP[type]);
                break;

            // jewelupMax
            case 1:
                type = GameManager.stage/10;
                spriteJewel.SetSprite(namejewelUPMax[type]);
                break;

            // Jewel Craft
            case 2:
                // Integer Random.Range excludes its upper bound, so each band yields two values:
                // stage 10 gives 0 or 1, stage 20 gives 2 or 3, and stage 30 or above gives 4 or
                // 5.
                if (GameManager.stage < 14)
                {
                    type = Random.Range(0, 2);
                }
                else if(GameManager.stage < 30)
                {
                    type = Random.Range(2, 4);
                }
                else
                {
                    type = Random.Range(4, 6);
                }

                spriteJewel.SetSprite(nameJewelCaft[type]);
                break;

            // ingredient
            case 3:
                // Only stages 50 to 55 assign type; at any other stage type keeps whatever value
                // it already holds.
                switch (GameManager.stage)
                {
                    case 50: type = Random.Range(0, 8); break;
                    case 51: type = Random.Range(0, 2); break;
                    case 52: if (Random.Range(0, 2) == 0) { type = 2; } else { type = 4; } break;
                    case 53: if (Random.Range(0, 2) == 0) { type = 3; } else { type = 5; } break;
                    case 54: type = Random.Range(6, 8); break;
                    case 55: type = Random.Range(0, 8); break;
                }
                spriteJewel.SetSprite(nameIJewel[type]);
                break;
        }
        
    }

}
