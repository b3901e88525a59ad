/*
 * Sells support items for diamonds and fills their descriptions according to the system language.
 * A click reads an index and charges price at that index. It then grants a stack of support items,
 * experience with cascading level-ups, or a jewel-craft count, and opens a success dialog
 * configured from the same index.
 */
using UnityEngine;

public class ShopSupportController : MonoBehaviour {
	public ShopController shopCon;
	public tk2dTextMesh[] textMeshDes;
	int[] price = { 40, 50, 40, 20, 15, 50 ,125,200,200,200,200};
	string[] DesSupportVN =  {"Tăng 2 lần máu tối đa trong 1 màn chơi",
		"Tăng 2 lần sát thương của anh hùng trong 1 màn chơi ",
		"Tăng 2 lần năng lượng tối đa trong 1 màn chơi ",
		"+2500 Kinh Nghiệm",
		"+8500 Kinh Nghiệm",
		"+18500 Kinh Nghiệm",
		"+38000 Kinh Nghiệm",
		"Tăng 0.5% hút máu và 3% né tránh" ,
		"Tăng 0.5% hút máu và 3% năng lượng" ,
		"Tăng 0.5% hút máu và 3% sát thương" ,
	};

	string[] DesSupportEN =  {"Double health in a battle",
		" Double hero’s damage in a battle",
		"Double mana in a battle",
		"+5000 Exp",
		"+16500 Exp",
		"+40500 Exp",
		"+88000 Exp",
		"Increase 0.5% life steal and 3% dodge" ,
		" Increase 0.5% life steal and 3% mana" ,
		"Increase 0.5% life steal and 3% damage" ,
	};
	void Start ()
	{
		for (int i = 0;i < textMeshDes.Length;i++)
		{
			if(Application.systemLanguage == SystemLanguage.Vietnamese) textMeshDes[i].text = DesSupportVN[i];
			else textMeshDes[i].text = DesSupportEN[i];
			textMeshDes[i].Commit();
		}
	}
	/// <summary>
	/// Set by the click handler and read by Loadresource, which tests this field rather than its
	/// parameter. The two hold the same value when Loadresource is called from the click.
	/// </summary>
	int idBuy ;
	void OnclickBuyItemSupport(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		idBuy = uiitem.gameObject.GetComponent<IndexController>().index;
		// price is indexed directly by the button index, so indices must stay within its eleven
		// entries. If diamonds fall short, only the shop's diamond prompt runs.
		if(GameManager.totalDiamon >= price[idBuy])
		{
			GameManager.totalDiamon -= price[idBuy];
			switch(idBuy)
			{
			case 0:
				GameManager.itemSupport[0] += 5;
				break;
			case 1:
				GameManager.itemSupport[1] += 4;
				break;
			case 2:
				GameManager.itemSupport[2] += 5;
				break;
			case 3:
				CheckLevelBoyGirl (5000);
				break;
			case 4:
				CheckLevelBoyGirl (16500);
				break;
			case 5:
				CheckLevelBoyGirl (40500);
				break;
			case 6:
				CheckLevelBoyGirl (88000);
				break;
			case 7:
				GameManager.JewelCraft[6] ++;
				break;
			case 8:
				GameManager.JewelCraft[7] ++;
				break;
			case 9:
				GameManager.JewelCraft[8] ++;
				break;
			}
			Loadresource(idBuy);
		}
		else shopCon.cgDiamond();
	}
	void CheckLevelBoyGirl( int EXP)
	{
		GameManager.Exp += EXP;
		SetLevelBoyGirl();
	}
	void Loadresource(int typeP)
	{
		GameObject boardMS = Instantiate (Resources.Load ("MenuShop/DialogSuccess"), transform.position, Quaternion.identity) as GameObject;
		boardMS.GetComponent <DialogSuccessController> ().BigType = 3 ;
		boardMS.GetComponent <DialogSuccessController> ().type = typeP ;
		// Only the three battle items, indices 0 to 2, set indexBuy: it is 2 for index 1 and 1 for
		// indices 0 and 2.
		if(idBuy<3)
		{
			if(idBuy== 1)
				boardMS.GetComponent <DialogSuccessController> ().indexBuy = 2 ;
			else
				boardMS.GetComponent <DialogSuccessController> ().indexBuy = 1 ;
		}
	}
	void SetLevelBoyGirl()
	{
		// Uses the same recursive level-up as the special shop. For example, +5000 Exp against a
		// level-1 requirement of 3000 leaves 2000 Exp at level 2, provided the next requirement is
		// higher.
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
