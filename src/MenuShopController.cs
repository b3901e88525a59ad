/*
 * Drives the shop menu screen. On Start it updates the mission progress counters in GameManager
 * from the boy's level, the coin total and the stage reached, places the stage-unlock effect, and
 * computes both characters' final stats. It then spawns a tutorial pointer for the current
 * tutorial step and shows or hides the VIP button. Each frame it refreshes the coin and diamond
 * texts and the mission red dot. Button handlers instantiate panel prefabs from Resources under
 * pointMid and give them this GameObject, so they can call back into methods such as SetVIP, the
 * colour flashes, AddItemToList and AddPet.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class MenuShopController : MonoBehaviour
{
	public Transform[] posEffect;

	public GameObject _ptcStageUnlock;

	public Transform pointMid;

	public tk2dTextMesh textMeshcoin;

	public tk2dTextMesh textMeshDiamond;

	public GameObject bag;

	public GameObject gift;

	public GameObject btnVIP;

	public GameObject pointRed;

	/// <summary>
	/// Pointer spawned by the tutorial methods. SetBtnLower and OnclickBag destroy it when the
	/// player opens a panel, and null means none is showing.
	/// </summary>
	private GameObject tu;

	public Transform Map1;

	public Transform btnBag;

	public Transform btnItem;

	public Transform btnSkill;

	public GameObject Gift;

	/// <summary>
	/// Per-index targets for GameManager.progressMision. Update treats a mission as claimable when
	/// its progress reaches the entry here and receiveMision at the same index is still 0. Entries
	/// 19 to 23 are 1, which Start meets by setting their progress to 1 at stage milestones.
	/// </summary>
	private int[] maxOfMax = new int[]
	{
		10,
		20,
		30,
		40,
		50,
		60,
		50000,
		100000,
		500000,
		1000000,
		500,
		2000,
		8000,
		15000,
		40000,
		10,
		50,
		200,
		500,
		1,
		1,
		1,
		1,
		1,
		10,
		50,
		100,
		200,
		500,
		50,
		100,
		300,
		500
	};

	/// <summary>
	/// Targets for progressMisionDaily, checked against receiveMisionDaily in the same way. Update
	/// walks the daily arrays using this array's length.
	/// </summary>
	private int[] maxOfMaxDaily = new int[]
	{
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		20,
		5,
		5,
		5,
		5,
		5,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100,
		100
	};

	/// <summary>
	/// Template item fetched by AddItemToList and read only within that call.
	/// </summary>
	private ItemController item;

	/// <summary>
	/// Running totals of equipped item stats. setTextInfoBoyGirl sums them for one character and
	/// zeroes them before the other character's pass.
	/// </summary>
	private int attackPhy;

	private int armorPhy;

	private int mana;

	private int attackmagic;

	private int armormagic;

	private int dodge;

	/// <summary>
	/// Working values for a character's final stats. They are built from base, level and jewel
	/// terms, raised by the Increase percentages, then copied into GameManager.
	/// </summary>
	private int crratkPhy;

	private int crrarmorPhy;

	private int crrmana;

	private int crratkmagic;

	private int crrarmormagic;

	private int crrdodge;

	/// <summary>
	/// Percent bonuses: jewels socketed in items add to them, and an equipped pet assigns them.
	/// </summary>
	private int IncreaseatkPhy;

	private int IncreasearmorPhy;

	private int Increasemana;

	private int Increaseatkmagic;

	private int Increasearmormagic;

	private int Increasedodge;

	private int countPageItem;

	private int maxPageItem;

	/// <summary>
	/// Four jewel slot values of the item currently being read. -1 means empty and matches no case
	/// in the bonus switch.
	/// </summary>
	private int[] ItemJewel = new int[4]
	{
		-1,
		-1,
		-1,
		-1
	};

	private float hp;

	private float crit;

	private float crrHp;

	private float crrCrit;

	private float Increasehp;

	private float IncreaseCrit;

	/// <summary>
	/// Grows by 0.5 for each jewel of kind 6, 7 or 8, and is published as the character's bonus
	/// lifesteal.
	/// </summary>
	private float lifeSteal;

	private ItemController itemAllGirl;

	private ItemController itemAllBoy;

	private InfoPet infoPB;

	private InfoPet infoPG;

	private void Start()
	{
		// Restores normal time scale so tweens and WaitForSeconds on this screen run at real
		// speed.
		Time.timeScale = 1f;
		GameManager.TutorialNoSave = 0;
		// Entries 6 to 9 keep the highest coin total seen. They only rise, so spending coins never
		// lowers this progress.
		for (int i = 6; i < 10; i++)
		{
			if (GameManager.totalCoin > GameManager.progressMision[i])
			{
				GameManager.progressMision[i] = GameManager.totalCoin;
			}
		}
		// Entries 0 to 5 are overwritten with the boy's current level, so they follow it up or
		// down.
		for (int j = 0; j < 6; j++)
		{
			GameManager.progressMision[j] = GameManager.lvBoy;
		}

        // Moves the unlock effect 0.6 above the first marker whose stage is not yet reached. With
        // key_stage 10, k=0 (10<9) and k=1 (10<10) fail and k=2 (10<11) is chosen. If no marker
        // qualifies, the effect keeps its scene position.
        for (int k = 0; k < posEffect.Length; k++)
        {
            if (GameManager.key_stage < k + 9)
            {
                _ptcStageUnlock.transform.position = new Vector3(posEffect[k].position.x, posEffect[k].position.y + 0.6f, 0f);
                break;
            }
        }
		// Each passed block of ten stages marks one milestone entry. These entries are only set
		// here, never cleared.
		if (GameManager.key_stage > 9)
		{
			GameManager.progressMision[19] = 1;
		}
		if (GameManager.key_stage > 19)
		{
			GameManager.progressMision[20] = 1;
		}
		if (GameManager.key_stage > 29)
		{
			GameManager.progressMision[21] = 1;
		}
		if (GameManager.key_stage > 39)
		{
			GameManager.progressMision[22] = 1;
		}
		if (GameManager.key_stage > 49)
		{
			GameManager.progressMision[23] = 1;
		}
		// Recomputes both characters' stats and publishes them to GameManager each time this
		// screen starts.
		setTextInfoBoyGirl();
		// Tutorial steps 0 and 5 point at the map, 1 at the item button, 2 and 3 at the bag, and 4
		// at the skill button. Any other value spawns no pointer.
		if (GameManager.Tutorial == 0)
		{
			tutorial1();
		}
		else if (GameManager.Tutorial == 1)
		{
			tutorial2();
		}
		else if (GameManager.Tutorial == 2)
		{
			tutorial3();
		}
		else if (GameManager.Tutorial == 3)
		{
			tutorial3();
		}
		else if (GameManager.Tutorial == 4)
		{
			tutorial4();
		}
		else if (GameManager.Tutorial == 5)
		{
			tutorial1();
		}
		SetVIP();
	}

	private void OnEnable()
	{
		// The gift button shows only if either ad source has a video ready when this object is
		// enabled; it is not rechecked later.
		if ((AdsVideoController.rewardBasedVideo != null && AdsVideoController.rewardBasedVideo.IsLoaded()) || Advertisement.IsReady())
		{
			Gift.SetActive(true);
		}
		else
		{
			Gift.SetActive(false);
		}
	}

	/// <summary>
	/// Spawns the Tutorial prefab under pointMid, one unit above the map at z -5, and sets this
	/// object as its target. tutorial2 to tutorial4 do the same over other buttons, without the
	/// vertical offset.
	/// </summary>
	public void tutorial1()
	{
		tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
		tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(Map1.position.x, Map1.position.y + 1f, -5f);
		tu.GetComponent<TutorialController>()._target = base.gameObject;
	}

	private void tutorial2()
	{
		tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
		tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnItem.position.x, btnItem.position.y, -5f);
		tu.GetComponent<TutorialController>()._target = base.gameObject;
	}

	public void tutorial3()
	{
		tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
		tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnBag.position.x, btnBag.position.y, -5f);
		tu.GetComponent<TutorialController>()._target = base.gameObject;
	}

	public void tutorial4()
	{
		tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
		tu.transform.parent = pointMid;
		tu.transform.position = new Vector3(btnSkill.position.x, btnSkill.position.y, -5f);
		tu.GetComponent<TutorialController>()._target = base.gameObject;
	}

	public void OnclickMap1()
	{
		AudioController.Instance.SoundButtonAll();
		// Stores map index 0 in GameManager, then loads the stage selection scene.
		GameManager.idMap = 0;
		SceneManager.LoadScene("SelectStage");
	}

	private void Update()
	{
		// Scans both mission tables every frame, and each scan stops at its first hit. The red dot
		// shows if any normal or daily mission has reached its target but has not been received.
		bool rewardWaiting = false;
		for (int i = 0; i < maxOfMax.Length; i++)
		{
			if (GameManager.receiveMision[i] == 0 && GameManager.progressMision[i] >= maxOfMax[i])
			{
				rewardWaiting = true;
				break;
			}
		}
		for (int j = 0; j < maxOfMaxDaily.Length; j++)
		{
			if (GameManager.receiveMisionDaily[j] == 0 && GameManager.progressMisionDaily[j] >= maxOfMaxDaily[j])
			{
				rewardWaiting = true;
				break;
			}
		}
		if (rewardWaiting)
		{
			pointRed.SetActive(true);
		}
		else
		{
			pointRed.SetActive(false);
		}
		// Rewriting the texts every frame means balances changed by any panel appear at once.
		textMeshcoin.text = GameManager.totalCoin.ToString();
		textMeshDiamond.text = GameManager.totalDiamon.ToString();
	}

	private void OnclickBtnLower(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		// The button's IndexController index picks which MenuShop prefab to open.
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		SetBtnLower(index);
	}

	/// <summary>
	/// Instantiates the Resources prefab MenuShop/&lt;id&gt; centred under pointMid. Ids 0, 2, 3, 4
	/// and 6 get this object as MenuShopCon on their own controller type; other ids are only
	/// placed. Any tutorial pointer is destroyed afterwards.
	/// </summary>
	public void SetBtnLower(int id)
	{
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("MenuShop/" + id)) as GameObject;
		if (id == 0)
		{
			panel.GetComponent<SkillController>().MenuShopCon = base.gameObject;
		}
		else if (id == 2)
		{
			panel.GetComponent<ShopHealthManaController>().MenuShopCon = base.gameObject;
		}
		else if (id == 3)
		{
			// Prefab 3 is also opened by OnclickAddCoin and OnclickAddDiamond. Each of the three
			// sets a different GameManager.idShop (0, 1, 2) before instantiating it.
			GameManager.idShop = 0;
			panel.GetComponent<ShopController>().MenuShopCon = base.gameObject;
		}
		else if (id == 4)
		{
			panel.GetComponent<SystemItemRefreshController>().MenuShopCon = base.gameObject;
		}
		else if (id == 6)
		{
			panel.GetComponent<BagJewelController>().MenuShopCon = base.gameObject;
		}
		panel.transform.parent = pointMid;
		panel.transform.localPosition = Vector3.zero;
		if (tu != null)
		{
			UnityEngine.Object.Destroy(tu);
		}
	}

	public void OnclickBag()
	{
		AudioController.Instance.SoundButtonAll();
		// Shows the bag object already in the scene instead of loading a prefab, and clears any
		// tutorial pointer.
		bag.SetActive(true);
		if (tu != null)
		{
			UnityEngine.Object.Destroy(tu);
		}
	}

	private void Onclickback()
	{
		AudioController.Instance.SoundButtonAll();
		SceneManager.LoadScene("Menu");
	}

	private void OnclickVIP()
	{
		AudioController.Instance.SoundButtonAll();
		// The VIP panel's ShopSpecialController receives this object as MenuShopCon.
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("MenuShop/SystemVIP")) as GameObject;
		panel.GetComponent<ShopSpecialController>().MenuShopCon = base.gameObject;
		panel.transform.parent = pointMid;
		panel.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Public so it can be called again whenever GameManager.isVIP changes; the button is hidden
	/// while isVIP is true.
	/// </summary>
	public void SetVIP()
	{
		if (GameManager.isVIP)
		{
			btnVIP.SetActive(false);
		}
		else
		{
			btnVIP.SetActive(true);
		}
	}

	private void OnclickGift()
	{
		AudioController.Instance.SoundButtonAll();
		// Opens the gift panel from Resources, then hides the gift object.
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("MenuShop/SystemGift")) as GameObject;
		panel.transform.parent = pointMid;
		panel.transform.localPosition = Vector3.zero;
		gift.SetActive(false);
	}

	private void OnclickRate()
	{
		AudioController.Instance.SoundButtonAll();
		UniRate.Instance.RateIfNetworkAvailable();
		// Sets rate to 1 after requesting the rating prompt, whether or not a network was
		// available.
		GameManager.rate = 1;
	}

	private void OnClickRank()
	{
		AudioController.Instance.SoundButtonAll();
	}

	/// <summary>
	/// Appends a new bag item copied from the template for this type, level and isBoy. CountList is
	/// incremented first, so the new item's id is the updated count. Its index argument is
	/// ItemBags.Count before the add. levelStar is 0, 1 or 2, because Random.Range with ints
	/// excludes the upper bound.
	/// </summary>
	public void AddItemToList(int type, int levelID, int isBoy)
	{
		GameManager.CountList++;
		item = DataController.GetInfoItemBytype(type, levelID, isBoy);
		int levelStar = UnityEngine.Random.Range(0, 3);
		Info info = Info.Create(item.Information.levelUpgrade, item.Information.hp, item.Information.attackphy, item.Information.armorphy, item.Information.crit, item.Information.mana, item.Information.attackmagic, item.Information.armormagic, item.Information.dodge, item.Information.coinCost, item.Information.priceSell, item.Information.levelWear, item.Information.priceUpgrade, item.Information.priceBuy, item.Information.name, levelStar, item.Information.jewel1, item.Information.jewel2, item.Information.jewel3, item.Information.jewel4);
		ItemController bagItem = ItemController.Create(GameManager.CountList, levelID, type, isBoy, info, 0, DataController.ItemBags.Count, item.currentHP, item.currentAtkPhy, item.currentArmorPhy, item.currentCrit, item.currentMana, item.currentAtkmagic, item.currentArmormagic, item.currentDodge);
		DataController.ItemBags.Add(bagItem);
	}

	public void AddPet(int typeP)
	{
		// Uses the current CountListPet as the pet's id, then increments the counter.
		// PetBags.Count is read before the add.
		InfoPet pet = InfoPet.Create(GameManager.CountListPet, 0, typeP, 0, DataController.PetBags.Count, 0, 0);
		GameManager.CountListPet++;
		DataController.PetBags.Add(pet);
	}

	public void ChangeColortextCoin()
	{
		StartCoroutine(ChangeCoin());
	}

	public void ChangeColortextDiamond()
	{
		StartCoroutine(ChangeDiamond());
	}

	/// <summary>
	/// Flashes the coin text red for 0.25 seconds, then sets it white. Overlapping calls still end
	/// white.
	/// </summary>
	private IEnumerator ChangeCoin()
	{
		textMeshcoin.color = new Color(1f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.25f);
		textMeshcoin.color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// The same flash for the diamond text.
	/// </summary>
	private IEnumerator ChangeDiamond()
	{
		textMeshDiamond.color = new Color(1f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.25f);
		textMeshDiamond.color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Computes each character's final stats in two passes, boy then girl, and writes them into
	/// GameManager. Each pass sums the stats of six equipment slots and adds jewel percent bonuses,
	/// with slot 6 holding the pet. It then builds base-plus-level-plus-jewel values and applies
	/// the percentages.
	/// </summary>
	public void setTextInfoBoyGirl()
	{
		for (int i = 0; i < 6; i++)
		{
			// -1 marks an empty equipment slot.
			if (GameManager.indexItemBoy[i] == -1)
			{
				continue;
			}
			itemAllBoy = DataController.GetListItemByID(GameManager.indexItemBoy[i]);
			hp += itemAllBoy.Information.hp;
			attackPhy += itemAllBoy.Information.attackphy;
			armorPhy += itemAllBoy.Information.armorphy;
			crit += itemAllBoy.Information.crit;
			mana += itemAllBoy.Information.mana;
			attackmagic += itemAllBoy.Information.attackmagic;
			armormagic += itemAllBoy.Information.armormagic;
			dodge += itemAllBoy.Information.dodge;
			ItemJewel[0] = itemAllBoy.Information.jewel1;
			ItemJewel[1] = itemAllBoy.Information.jewel2;
			ItemJewel[2] = itemAllBoy.Information.jewel3;
			ItemJewel[3] = itemAllBoy.Information.jewel4;
			// Jewel kinds add percent points: kinds 0 to 2 give 1, kinds 3 to 5 give 2, and kinds
			// 6 to 8 give 3 plus 0.5 lifesteal. Kinds 2, 5 and 8 raise both attack types.
			for (int j = 0; j < 4; j++)
			{
				switch (ItemJewel[j])
				{
				case 0:
					Increasedodge++;
					break;
				case 1:
					Increasemana++;
					break;
				case 2:
					IncreaseatkPhy++;
					Increaseatkmagic++;
					break;
				case 3:
					Increasedodge += 2;
					break;
				case 4:
					Increasemana += 2;
					break;
				case 5:
					IncreaseatkPhy += 2;
					Increaseatkmagic += 2;
					break;
				case 6:
					Increasedodge += 3;
					lifeSteal += 0.5f;
					break;
				case 7:
					Increasemana += 3;
					lifeSteal += 0.5f;
					break;
				case 8:
					IncreaseatkPhy += 3;
					Increaseatkmagic += 3;
					lifeSteal += 0.5f;
					break;
				}
			}
		}
		// Slot 6 holds a pet id. Its bonus is assigned to defense, health or crit percentages,
		// which jewels never touch: 15 at levelID 0 and 20 at any other level.
		if (GameManager.indexItemBoy[6] != -1)
		{
			infoPB = DataController.GetPetsByID(GameManager.indexItemBoy[6]);
			switch (infoPB.typePet)
			{
			case (int)TypeBonusStat.Increase_Defense:
				if (infoPB.levelID == 0)
				{
					IncreasearmorPhy = 15;
					Increasearmormagic = 15;
				}
				else
				{
					IncreasearmorPhy = 20;
					Increasearmormagic = 20;
				}
				break;
			case (int)TypeBonusStat.Increase_Health:
				if (infoPB.levelID == 0)
				{
					Increasehp = 15f;
				}
				else
				{
					Increasehp = 20f;
				}
				break;
			case (int)TypeBonusStat.Increase_CriticalStrike:
				if (infoPB.levelID == 0)
				{
					IncreaseCrit = 15f;
				}
				else
				{
					IncreaseCrit = 20f;
				}
				break;
			}
		}
		// With skill 0 learned, HP gets an extra 600 plus 200 per skill level. Example: lvBoy 1,
		// no items or jewels, skill level 2 gives 0 + 0 + 600 + 600 + 400 = 1600. Without the
		// skill it is 600.
		if (GameManager.levelSkillBoy[0] > 0)
		{
			crrHp = (int)hp + (GameManager.lvBoy - 1) * 120 + 600 + GameManager.IJewelBoy[0] * 50 + GameManager.IJewelBoy[8] * 150 + 600 + GameManager.levelSkillBoy[0] * 200;
		}
		else
		{
			crrHp = (int)hp + (GameManager.lvBoy - 1) * 120 + 600 + GameManager.IJewelBoy[0] * 50 + GameManager.IJewelBoy[8] * 150;
		}
		crratkPhy = attackPhy + (GameManager.lvBoy - 1) * 24 + 120 + GameManager.IJewelBoy[2] * 5 + GameManager.IJewelBoy[10] * 15;
		crrarmorPhy = armorPhy + (GameManager.lvBoy - 1) * 9 + 52 + GameManager.IJewelBoy[3] * 2 + GameManager.IJewelBoy[11] * 6;
		crrmana = mana + (GameManager.lvBoy - 1) * 15 + 150 + GameManager.IJewelBoy[1] * 50 + GameManager.IJewelBoy[9] * 150;
		crratkmagic = attackmagic + (GameManager.lvBoy - 1) * 8 + 44 + GameManager.IJewelBoy[4] * 5 + GameManager.IJewelBoy[12] * 15;
		crrarmormagic = armormagic + (GameManager.lvBoy - 1) * 3 + 19 + GameManager.IJewelBoy[5] * 2 + GameManager.IJewelBoy[13] * 6;
		// With skill 2 learned, crit gets 150 plus 10 per skill level on top of the base 10.
		if (GameManager.levelSkillBoy[2] > 0)
		{
			crrCrit = crit + 10f + GameManager.IJewelBoy[6] * 2f + GameManager.IJewelBoy[14] * 6f + 150f + GameManager.levelSkillBoy[2] * 10;
		}
		else
		{
			crrCrit = crit + 10f + GameManager.IJewelBoy[6] * 2f + GameManager.IJewelBoy[14] * 6f;
		}
		crrdodge = dodge + 6 + GameManager.IJewelBoy[7] + GameManager.IJewelBoy[15] * 3;
		// Percentages apply after all flat terms. Int fields truncate: attack 120 at 2% adds
		// 120*2/100 = 2, giving 122. Float results are cast to int before adding, so 600 HP at 15%
		// adds 90.
		crratkPhy += crratkPhy * IncreaseatkPhy / 100;
		crratkmagic += crratkmagic * Increaseatkmagic / 100;
		crrarmormagic += crrarmormagic * Increasearmormagic / 100;
		crrarmorPhy += crrarmorPhy * IncreasearmorPhy / 100;
		crrCrit += (int)(crrCrit * IncreaseCrit / 100f);
		crrHp += (int)(crrHp * Increasehp / 100f);
		crrdodge += (int)(crrdodge * Increasedodge / 100f);
		crrmana += crrmana * Increasemana / 100;
		GameManager.HpBoy = crrHp;
		GameManager.ManaBoy = crrmana;
		GameManager.AtkPhyBoy = crratkPhy;
		GameManager.DefPhyBoy = crrarmorPhy;
		GameManager.AtkMGBoy = crratkmagic;
		GameManager.DefMGBoy = crrarmormagic;
		GameManager.DodgeBoy = crrdodge;
		GameManager.CritBoy = crrCrit;
		GameManager.BonusLifestealBoy = lifeSteal;
		// Totals, bonuses and lifesteal are zeroed here so the girl pass does not start with the
		// boy's sums.
		hp = 0f;
		attackPhy = 0;
		armorPhy = 0;
		crit = 0f;
		mana = 0;
		attackmagic = 0;
		armormagic = 0;
		dodge = 0;
		IncreaseatkPhy = 0;
		Increasehp = 0f;
		IncreaseCrit = 0f;
		IncreasearmorPhy = 0;
		Increasemana = 0;
		Increaseatkmagic = 0;
		Increasearmormagic = 0;
		Increasedodge = 0;
		lifeSteal = 0f;
		for (int k = 0; k < 4; k++)
		{
			ItemJewel[k] = -1;
		}
		// The girl pass mirrors the boy's, using her own slots, jewel counts and pet.
		for (int l = 0; l < 6; l++)
		{
			if (GameManager.indexItemGirl[l] == -1)
			{
				continue;
			}
			itemAllGirl = DataController.GetListItemByID(GameManager.indexItemGirl[l]);
			hp += itemAllGirl.Information.hp;
			attackPhy += itemAllGirl.Information.attackphy;
			armorPhy += itemAllGirl.Information.armorphy;
			crit += itemAllGirl.Information.crit;
			mana += itemAllGirl.Information.mana;
			attackmagic += itemAllGirl.Information.attackmagic;
			armormagic += itemAllGirl.Information.armormagic;
			dodge += itemAllGirl.Information.dodge;
			ItemJewel[0] = itemAllGirl.Information.jewel1;
			ItemJewel[1] = itemAllGirl.Information.jewel2;
			ItemJewel[2] = itemAllGirl.Information.jewel3;
			ItemJewel[3] = itemAllGirl.Information.jewel4;
			for (int m = 0; m < 4; m++)
			{
				switch (ItemJewel[m])
				{
				case 0:
					Increasedodge++;
					break;
				case 1:
					Increasemana++;
					break;
				case 2:
					IncreaseatkPhy++;
					Increaseatkmagic++;
					break;
				case 3:
					Increasedodge += 2;
					break;
				case 4:
					Increasemana += 2;
					break;
				case 5:
					IncreaseatkPhy += 2;
					Increaseatkmagic += 2;
					break;
				case 6:
					Increasedodge += 3;
					lifeSteal += 0.5f;
					break;
				case 7:
					Increasemana += 3;
					lifeSteal += 0.5f;
					break;
				case 8:
					IncreaseatkPhy += 3;
					Increaseatkmagic += 3;
					lifeSteal += 0.5f;
					break;
				}
			}
		}
		if (GameManager.indexItemGirl[6] != -1)
		{
			infoPG = DataController.GetPetsByID(GameManager.indexItemGirl[6]);
			switch (infoPG.typePet)
			{
			case (int)TypeBonusStat.Increase_Defense:
				if (infoPG.levelID == 0)
				{
					IncreasearmorPhy = 15;
					Increasearmormagic = 15;
				}
				else
				{
					IncreasearmorPhy = 20;
					Increasearmormagic = 20;
				}
				break;
			case (int)TypeBonusStat.Increase_Health:
				if (infoPG.levelID == 0)
				{
					Increasehp = 15f;
				}
				else
				{
					Increasehp = 20f;
				}
				break;
			case (int)TypeBonusStat.Increase_CriticalStrike:
				if (infoPG.levelID == 0)
				{
					IncreaseCrit = 15f;
				}
				else
				{
					IncreaseCrit = 20f;
				}
				break;
			}
		}
		// The girl's formulas use different base and per-level values and have no skill terms. At
		// lvGirl 1 with nothing equipped she has 600 HP, 46 physical attack and 142 magic attack.
		crrHp = (int)hp + (GameManager.lvGirl - 1) * 120 + 600 + GameManager.IJewelGirl[0] * 50 + GameManager.IJewelGirl[8] * 150;
		crratkPhy = attackPhy + (GameManager.lvGirl - 1) * 5 + 46 + GameManager.IJewelGirl[2] * 5 + GameManager.IJewelGirl[10] * 15;
		crrarmorPhy = armorPhy + (GameManager.lvGirl - 1) * 2 + 18 + GameManager.IJewelGirl[3] * 2 + GameManager.IJewelGirl[11] * 6;
		crrmana = mana + (GameManager.lvGirl - 1) * 36 + 180 + GameManager.IJewelGirl[1] * 50 + GameManager.IJewelGirl[9] * 150;
		crratkmagic = attackmagic + (GameManager.lvGirl - 1) * 29 + 142 + GameManager.IJewelGirl[4] * 5 + GameManager.IJewelGirl[12] * 15;
		crrarmormagic = armormagic + (GameManager.lvGirl - 1) * 12 + 55 + GameManager.IJewelGirl[5] * 2 + GameManager.IJewelGirl[13] * 6;
		crrCrit = crit + 6f + GameManager.IJewelGirl[6] * 2f + GameManager.IJewelGirl[14] * 6f;
		crrdodge = dodge + 10 + GameManager.IJewelGirl[7] + GameManager.IJewelGirl[15] * 3;
		crratkPhy += crratkPhy * IncreaseatkPhy / 100;
		crratkmagic += crratkmagic * Increaseatkmagic / 100;
		crrarmormagic += crrarmormagic * Increasearmormagic / 100;
		crrarmorPhy += crrarmorPhy * IncreasearmorPhy / 100;
		crrCrit += (int)(crrCrit * IncreaseCrit / 100f);
		crrHp += (int)(crrHp * Increasehp / 100f);
		crrdodge += (int)(crrdodge * Increasedodge / 100f);
		crrmana += crrmana * Increasemana / 100;
		GameManager.HpGirl = crrHp;
		GameManager.ManaGirl = crrmana;
		GameManager.AtkPhyGirl = crratkPhy;
		GameManager.DefPhyGirl = crrarmorPhy;
		GameManager.AtkMGGirl = crratkmagic;
		GameManager.DefMGGirl = crrarmormagic;
		GameManager.DodgeGirl = crrdodge;
		GameManager.CritGirl = crrCrit;
		GameManager.BonusLifestealGirl = lifeSteal;
	}

	private void OnclickAddCoin()
	{
		// Opens shop prefab 3 with idShop 1. Unlike SetBtnLower, it plays no sound and leaves any
		// tutorial pointer in place.
		GameManager.idShop = 1;
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("MenuShop/3")) as GameObject;
		panel.GetComponent<ShopController>().MenuShopCon = base.gameObject;
		panel.transform.parent = pointMid;
		panel.transform.localPosition = Vector3.zero;
	}

	private void OnclickAddDiamond()
	{
		// Same as OnclickAddCoin, but with idShop 2.
		GameManager.idShop = 2;
		GameObject panel = UnityEngine.Object.Instantiate(Resources.Load("MenuShop/3")) as GameObject;
		panel.GetComponent<ShopController>().MenuShopCon = base.gameObject;
		panel.transform.parent = pointMid;
		panel.transform.localPosition = Vector3.zero;
	}
}
