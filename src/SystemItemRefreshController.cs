/*
 * Runs a shop popup that offers four random items. It scales the board in and shows a tutorial
 * pointer at tutorial stage 1. On the first opening it builds four items into
 * DataController.ItemRefresh. On later openings it redraws the buy and sold-out buttons from
 * GameManager.itemRefresh. Each item gets a random slot type, a level tier drawn from two
 * candidates set by the boy's level, and a random character side. Its stats come from the base
 * item, each jittered by a random percent. Paying 20000 coins rebuilds the four items and marks
 * every slot unsold.
 */
using DG.Tweening;
using UnityEngine;

public class SystemItemRefreshController : MonoBehaviour {
	int randomType;
	int randomLevelID;
	int randomTypeCha;
	public GameObject[] itemBN;
	ItemController itemGet;

	public GameObject board;
	public GameObject MenuShopCon;
	GameObject tu;

	float hp1 = 0;
	float atkPhy1 = 0;
	float armorPhy1 = 0;
	float crit1 = 0;
	float mana1 = 0;
	float atkmagic1 = 0;
	float armormagic1 = 0;
	float dodge1 = 0;

	public Transform btnBuy;
	public Transform btnClose;
	/// <summary>
	/// Holds the two candidate level tiers that checkLevelID fills and getLevelId picks from.
	/// </summary>
	int[] arraynumberRandom = new int[2];

	public GameObject[] _btnBuys;
	public GameObject[] _btnSoldOut;
	void Start ()
	{
		board.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		board.transform.DOScale (Vector3.one, 0.25f).SetEase (Ease.Linear).OnComplete (Tutorial);
		// Items are generated only once, while the counter is 0. Later openings reuse the stored
		// list and only restore which slots are sold.
		if (GameManager.checkItemRefresh == 0) {
			InstanceItemBonusSLL ();
			GameManager.checkItemRefresh++;
		} else {
			for (int i = 0; i < 4; i++) {
				if (GameManager.itemRefresh [i] == 0) {
					_btnBuys [i].SetActive (true);
					_btnSoldOut [i].SetActive (false);
				} else {
					_btnBuys [i].SetActive (false);
					_btnSoldOut [i].SetActive (true);
				}
				itemBN [i].GetComponent<ItemRefresh> ().SetInfo ();
			}
		}
	}
	/// <summary>
	/// Moves the pointer to the close button. It relies on tu, which is set only by Tutorial at
	/// stage 1.
	/// </summary>
	public void OnclickbuyArmor(){
		itemBN [0].GetComponent<ItemRefresh> ().OnclickBtnBuy ();
		tu.transform.position = btnClose.position;
	}
	void Tutorial ()
	{
		if (GameManager.Tutorial == 1) {
			tu = Instantiate (Resources.Load ("Tutorial")) as GameObject;
			// The pointer is parented to the buy button and set at z -5.
			tu.transform.parent = btnBuy;
			tu.transform.position = new Vector3 (btnBuy.position.x, btnBuy.position.y, -5f);
			tu.GetComponent<TutorialController> ()._target = gameObject;
		}
	}
	public void OnclickClose ()
	{
		AudioController.Instance.SoundButtonAll ();
		board.transform.DOScale (new Vector3 (0.1f, 0.1f, 0.1f), 0.25f).SetEase (Ease.Linear).OnComplete (Delete);
		if (GameManager.Tutorial == 2) {
			MenuShopCon.GetComponent<MenuShopController> ().tutorial3 ();
		}
	}
	void Delete ()
	{
		Destroy (gameObject);
	}

	void InstanceItemBonusSLL ()
	{
		// Clearing first leaves exactly four entries once the loop below finishes.
		DataController.ItemRefresh.Clear ();
		for (int i = 0; i < 4; i++) {
			//0 = hp ;1 = atkphy , 2 = armorphy ; 3 ='crit ; 4 = mana ;5 = atkmagic ; 6 = armormagic;7 = dodge

			// 0 = Typehat ; 1 = typearmor ; 2 = typeweapon ; 3 = typeshoes ; 4 = typering

			//levelid  0 = sắt 1 = đồng , 2 = vàng , 3 = bạch kim , 4 = diamond

			// Job 0 = cho nam , 1 = cho nu

			if (GameManager.Tutorial > 1) {
				getType ();
				checkLevelID ();
				getLevelId ();
				getTypeCha ();
			} else {
				// During the tutorial (stage 1 or lower), the first item is fixed at type 2, level
				// 0 and side 0. Only the other three items are random.
				if (i == 0) {
					randomType = 2;
					randomLevelID = 0;
					randomTypeCha = 0;
				} else {
					getType ();
					// checkLevelID must run before getLevelId, because it fills the candidates
					// that getLevelId reads.
					checkLevelID ();
					getLevelId ();
					getTypeCha ();
				}
			}

			itemGet = DataController.GetInfoItemBytype (randomType, randomLevelID, randomTypeCha);
			// A random value from 0 to 2, passed into Info.Create after the item's name.
			int ramdonlv = UnityEngine.Random.Range (0, 3);

			hp1 = itemGet.Information.hp;
			atkPhy1 = itemGet.Information.attackphy;
			armorPhy1 = itemGet.Information.armorphy;
			crit1 = itemGet.Information.crit;
			mana1 = itemGet.Information.mana;
			atkmagic1 = itemGet.Information.attackmagic;
			armormagic1 = itemGet.Information.armormagic;
			dodge1 = itemGet.Information.dodge;

			// Fills the fields below with jittered copies of the base stats just read.
			ChangeItem ();
			Info _information = Info.Create (itemGet.Information.levelUpgrade, hptrust, atkPhytrust, armorPhytrust, crittrust, manatrust, atkMagictrust, armorMagictrust, dodgetrust, itemGet.Information.coinCost, itemGet.Information.priceSell, itemGet.Information.levelWear, itemGet.Information.priceUpgrade, itemGet.Information.priceBuy, itemGet.Information.name, ramdonlv, itemGet.Information.jewel1, itemGet.Information.jewel2, itemGet.Information.jewel3, itemGet.Information.jewel4);
			ItemController _data = ItemController.Create (i, randomLevelID, randomType, randomTypeCha, _information, 0, DataController.ItemBags.Count, 
				itemGet.currentHP, itemGet.currentAtkPhy, itemGet.currentArmorPhy, itemGet.currentCrit, itemGet.currentMana, itemGet.currentAtkmagic, itemGet.currentArmormagic, itemGet.currentDodge);
			
			DataController.ItemRefresh.Add (_data);
		}
		for (int i = 0; i < 4; i++) {
			itemBN [i].GetComponent<ItemRefresh> ().SetInfo ();
		}
	}



	/// <summary>
	/// Jittered stats written by ChangeItem and read right after it in InstanceItemBonusSLL.
	/// </summary>
	float hptrust;
	int atkPhytrust;
	int armorPhytrust;
	float crittrust;
	int manatrust;
	int atkMagictrust;
	int armorMagictrust;
	int dodgetrust;

	void ChangeItem ()
	{
		float percent;
		// The integer Random.Range excludes its maximum, so the percent runs from -15 to 14. Both
		// the base and its offset are truncated separately. For example, hp 55 with percent 7
		// gives 55 + (int)3.85, which is 58. Hp 200 with percent -15 gives 170.
		percent = Random.Range (-15, 15);
		hptrust = (int)(hp1) + (int)((hp1) * percent / 100);
		percent = Random.Range (-15, 15);
		atkPhytrust = (int)(atkPhy1) + (int)((atkPhy1) * percent / 100);
		percent = Random.Range (-15, 15);
		armorPhytrust = (int)(armorPhy1) + (int)((armorPhy1) * percent / 100);
		percent = Random.Range (-15, 15);
		crittrust = (int)(crit1) + (int)((crit1) * percent / 100);
		percent = Random.Range (-15, 15);
		manatrust = (int)(mana1) + (int)((mana1) * percent / 100);
		percent = Random.Range (-15, 15);
		atkMagictrust = (int)(atkmagic1) + (int)((atkmagic1) * percent / 100);
		percent = Random.Range (-15, 15);
		armorMagictrust = (int)(armormagic1) + (int)((armormagic1) * percent / 100);
		percent = Random.Range (-15, 15);
		dodgetrust = (int)(dodge1) + (int)((dodge1) * percent / 100);

	}

	void Onclickrefresh ()
	{
		AudioController.Instance.SoundButtonAll ();
		// A refresh costs 20000 coins. Without enough coins, only the coin text color changes.
		if (GameManager.totalCoin >= 20000) {
			GameManager.totalCoin -= 20000;
			InstanceItemBonusSLL ();
			// Resets every sold flag, so all four new items can be bought again.
			for (int i = 0; i < GameManager.itemRefresh.Length; i++) {
				GameManager.itemRefresh [i] = 0;
			}
			RefreshUI ();
		} else {
			MenuShopCon.GetComponent<MenuShopController> ().ChangeColortextCoin ();
		}
	}

	public void RefreshUI(){
		for (int i = 0; i < 4; i++) {
			if (GameManager.itemRefresh [i] == 0) {
				_btnBuys [i].SetActive (true);
				_btnSoldOut [i].SetActive (false);
			} else {
				_btnBuys [i].SetActive (false);
				_btnSoldOut [i].SetActive (true);
			}
		}
	}

	void getType ()
	{
		randomType = Random.Range (0, 5);
	}

	void getLevelId ()
	{
		// Rolls 0 to 4 out of 0 to 9, an even chance between the two candidate tiers.
		if (Random.Range (0, 10) < 5) {
			randomLevelID = arraynumberRandom [0];
		} else {
			randomLevelID = arraynumberRandom [1];
		}
	}

	void getTypeCha ()
	{
		if (Random.Range (0, 10) < 5) {
			randomTypeCha = 0;
		} else {
			randomTypeCha = 1;
		}
	}

	void checkLevelID ()
	{
		// Tiers by boy level: below 20 gives 0 or 1, 20 to 34 gives 1 or 2, 35 to 49 gives 2 or 3,
		// and 50 to 64 gives 3 or 4. Level 65 to 79 always gives 4. Level 80 and above gives 4 or
		// 5.
		if (GameManager.lvBoy < 20) {
			arraynumberRandom [0] = 0;
			arraynumberRandom [1] = 1;
		} else if (GameManager.lvBoy >= 20 && GameManager.lvBoy < 35) {
			arraynumberRandom [0] = 1;
			arraynumberRandom [1] = 2;
		} else if (GameManager.lvBoy >= 35 && GameManager.lvBoy < 50) {
			arraynumberRandom [0] = 2;
			arraynumberRandom [1] = 3;
		} else if (GameManager.lvBoy >= 50 && GameManager.lvBoy < 65) {
			arraynumberRandom [0] = 3;
			arraynumberRandom [1] = 4;
		} else if (GameManager.lvBoy >= 65 && GameManager.lvBoy < 80) {
			arraynumberRandom [0] = 4;
			arraynumberRandom [1] = 4;
		} else if (GameManager.lvBoy >= 80) {
			arraynumberRandom [0] = 4;
			arraynumberRandom [1] = 5;
		}

	}

	public void ChangeCoin(){
		MenuShopCon.GetComponent<MenuShopController> ().ChangeColortextCoin ();
	}
	public void ChangeDiamond(){
		MenuShopCon.GetComponent<MenuShopController> ().ChangeColortextDiamond ();
	}
}
