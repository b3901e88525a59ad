/*
 * Shows a bundle board that pops in, starts a store purchase chosen by typeBoard, and grants the
 * bundle contents when a BuySuccess event arrives. BuySuccess maps the event's data string to
 * rewards: item sets, pets, diamonds, potions, experience, support items or VIP status. Item
 * rewards go through AddItemToList. It copies a template's stats into the scratch fields, lets
 * ChangeItem jitter them, then builds Info and ItemController records and appends them to
 * DataController.ItemBags.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ShopSpecialController : MonoBehaviour {
	public GameObject board;
	public GameObject MenuShopCon;
	public int typeBoard;
	ItemController item;
	float hp1;
	float atkPhy1;
	float armorPhy1;
	float crit1;
	float mana1;
	float atkmagic1;
	float armormagic1;
	float dodge1;

	float hptrust;
	int atkPhytrust;
	int armorPhytrust;
	float crittrust;
	int manatrust;
	int atkMagictrust;
	int armorMagictrust;
	int dodgetrust;
	void Start ()
	{
		board.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);
		board.transform.DOScale (Vector3.one ,0.25f). SetEase (Ease.Linear);
	}
	/// <summary>
	/// Paired with OnEnable, so the listener exists only while this object is active. Destroying
	/// the board through Delete also disables it, which unregisters the listener.
	/// </summary>
	void OnDisable()
	{
		EventManager.RemoveListener("BuySuccess",BuySuccess);
	}
	void OnEnable()
	{
		EventManager.RegisterListener("BuySuccess",BuySuccess);
	}
	public void BuySuccess(EventParam type)
	{
		switch(type.data.ToString())
		{
			case "1":
			// Sets 1 and 2 each add five items of types 0 to 4 at level 5, for character 0 or 1
			// respectively.
			for(int i = 0; i < 5;i++ )
			{
				AddItemToList(i,5,0);
			}
			GameManager.totalCoin += 300000;
			break;
			case "2":
			for(int i = 0; i < 5;i++ )
			{
				AddItemToList(i,5,1);
			}
			GameManager.totalCoin += 300000;
			break;
			case "3":
			AddPet(4);
			GameManager.totalDiamon += 50;
			GameManager.totalbottleMana += 12000;
			break;
			case "4":
			AddPet(5);
			GameManager.totalDiamon += 50;
			GameManager.totalbottleHealth += 12000;
			break;
			case "5":
			CheckLevelBoyGirl (588000);
			GameManager.totalDiamon += 50;
			break;
			case "6":
			GameManager.totalDiamon += 50;
			for(int i = 0; i < GameManager.itemSupport.Length;i++ )
			{
				GameManager.itemSupport[i]++;
			}
			break;
			case "7":
			// The isVIP flag makes this a one-time grant; a repeated event with data 7 adds
			// nothing and leaves the board open.
			if(!GameManager.isVIP)
			{
				GameManager.isVIP = true;
				GameManager.totalCoin += 200000;
				GameManager.totalDiamon += 200;
				GameManager.removeADs = 1;
				MenuShopCon.GetComponent<MenuShopController>().SetVIP();
				OnclickClose();
			}
			break;
		}
	}
	void OnclickBuy()
	{
		AudioController.Instance.SoundButtonAll();

		// This only starts the purchase; rewards arrive later through the BuySuccess event. A
		// typeBoard value outside 0 to 6 does nothing.
		switch (typeBoard)
		{
		case 0:
			InappController.Buy("com.privirex.soulwarriors.pay.set.omega");
			break;
		case 1:
			InappController.Buy("com.privirex.soulwarriors.pay.set.reaper");
			break;
		case 2:
			InappController.Buy("com.privirex.soulwarriors.pay.set.pig");
			break;
		case 3:
			InappController.Buy("com.privirex.soulwarriors.pay.set.lion");
			break;
		case 4:
			InappController.Buy("com.privirex.soulwarriors.pay.set.exp");
			break;
		case 5:
			InappController.Buy("com.privirex.soulwarriors.pay.set.holy");
			break;
		case 6:
			InappController.Buy("com.privirex.soulwarriors.pay.set.vip");
			break;
		}
	}
	void RestorePurrchase()
	{
		InappController.RestorePurchases();
	}
	public void AddPet(int typeP)
	{
		InfoPet pet = InfoPet.Create
		(
			GameManager.CountListPet,
			0,
			typeP,
			0,
			DataController.PetBags.Count,
            0,
            0
		);
		// Advanced after InfoPet.Create, so the new pet used the previous value as its id. Its
		// slot index is the bag count before Add.
		GameManager.CountListPet ++;
		DataController.PetBags.Add (pet);
	}
	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		board.transform.DOScale (new Vector3(0.1f,0.1f,0.1f),0.25f). SetEase (Ease.Linear).OnComplete(Delete);
	}
	void Delete()
	{
		GameObject.Destroy (gameObject);
	}
	public void AddItemToList(int type,int levelID,int typeCha)
	{
		// Incremented before creation, so the new item's id is the updated count.
		GameManager.CountList++;
		item = DataController.GetInfoItemBytype(type,levelID,typeCha);
		// Integer Random.Range excludes its maximum, so randomType is 0, 1 or 2.
		int randomType = UnityEngine.Random.Range(0,3);
		hp1 = item.Information.hp;
		atkPhy1 = item.Information.attackphy;
		armorPhy1 = item.Information.armorphy;
		crit1 = item.Information.crit;
		mana1 = item.Information.mana;
		atkmagic1 = item.Information.attackmagic;
		armormagic1 = item.Information.armormagic;
		dodge1 = item.Information.dodge;
		// ChangeItem reads the stat fields set just above and writes the trust fields used below,
		// so this order must hold.
		ChangeItem();
		Info info = Info.Create
		(
			item.Information.levelUpgrade,
			hptrust,
			atkPhytrust,
			armorPhytrust,
			crittrust,
			manatrust,
			atkMagictrust,
			armorMagictrust,
			dodgetrust,
			item.Information.coinCost,
			item.Information.priceSell,
			item.Information.levelWear,
			item.Information.priceUpgrade,
			item.Information.priceBuy,
			item.Information.name,
			randomType,
			item.Information.jewel1,
			item.Information.jewel2,
			item.Information.jewel3,
			item.Information.jewel4
		);
		ItemController item1 = ItemController.Create
		(
			GameManager.CountList,
			levelID,
			type,
			typeCha,
			info,
			0,
			DataController.ItemBags.Count,
			item.currentHP,
			item.currentAtkPhy,
			item.currentArmorPhy,
			item.currentCrit,
			item.currentMana,
			item.currentAtkmagic,
			item.currentArmormagic,
			item.currentDodge
		);
		DataController.ItemBags.Add (item1);
	}
	void ChangeItem()
	{
		// Each stat is shifted by a whole percent from -15 to 14, and the shift is truncated to an
		// integer. For example, hp 200 with a roll of -10 gives 200 + (int)(-20) = 180.
		hptrust = (int)(hp1 + ((int)(hp1 * UnityEngine.Random.Range(-15,15)/100f)));
		atkPhytrust = (int)(atkPhy1 + ((int)(atkPhy1 * UnityEngine.Random.Range(-15,15)/100f)));
		armorPhytrust = (int)(armorPhy1 + ((int)(armorPhy1 * UnityEngine.Random.Range(-15,15)/100f)));
		crittrust = (int)(crit1 + ((int)(crit1 * UnityEngine.Random.Range(-15,15)/100f)));
		manatrust = (int)(mana1 + ((int)(mana1 * UnityEngine.Random.Range(-15,15)/100f)));
		atkMagictrust = (int)(atkmagic1 + ((int)(atkmagic1 * UnityEngine.Random.Range(-15,15)/100f)));
		armorMagictrust = (int)(armormagic1 + ((int)(armormagic1 * UnityEngine.Random.Range(-15,15)/100f)));
		dodgetrust = (int)(dodge1 + ((int)(dodge1 * UnityEngine.Random.Range(-15,15)/100f)));
	}

	void CheckLevelBoyGirl( int EXP)
	{
		GameManager.Exp += EXP;
		SetLevelBoyGirl();
	}
	void SetLevelBoyGirl()
	{
		// Each pass spends one level's requirement and raises both lvBoy and lvGirl, then recurses
		// while enough Exp remains; at level 100 any leftover Exp is cleared. lvBoy must be at
		// least 1, and maxExp needs an entry at lvBoy-1 because it is read before the cap is
		// tested.
		if(GameManager.Exp >= GameManager.maxExp[GameManager.lvBoy-1] && GameManager.lvBoy < 100)
		{
			GameManager.Exp -= GameManager.maxExp[GameManager.lvBoy-1];
			GameManager.lvBoy ++;
			GameManager.lvGirl ++;
			if(GameManager.lvBoy == 100)
				GameManager.Exp = 0;
			SetLevelBoyGirl();
		}
	}
}
