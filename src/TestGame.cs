/*
 * When isTest is set, Start overwrites many GameManager values with large fixed ones: currencies,
 * bottle counts, candy and slender counts, tutorial, player levels, stage key, jewel counts and
 * the VIP flag. Otherwise it does nothing.
 */
using UnityEngine;

public class TestGame : MonoBehaviour {
  
    public bool isTest;
    

	void Start () {
        if (isTest)
        {
            GameManager.totalCoin = 10000000;
            GameManager.totalDiamon = 1000000;
            GameManager.totalbottleMana = 10000000;
            GameManager.totalbottleHealth = 10000000;

            GameManager.numberCandy = 10000;
            GameManager.numberSlender = 10000;

            GameManager.Tutorial = 10;

            GameManager.lvBoy = 60;
            GameManager.lvGirl = 60;

            GameManager.key_stage = 60;

            // Every entry of numberJewelUP is set, whatever the array's length.
            for(int i = 0; i < GameManager.numberJewelUP.Length; i++)
            {
                GameManager.numberJewelUP[i] = 10000;
            }

            GameManager.isVIP = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
