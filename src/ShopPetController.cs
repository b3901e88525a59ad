/*
 * Sells pets for diamonds and fills the pet panel's descriptions in Vietnamese or English
 * according to the system language. A click reads the pet type from the button's IndexController
 * and checks bag room and balance. It then deducts 288 diamonds, appends an InfoPet to
 * DataController.PetBags and spawns a success dialog.
 */
using UnityEngine;

public class ShopPetController : MonoBehaviour {
	public ShopController shopCon;
	public tk2dTextMesh[] textMeshDes;
	string[] desPetVN = { "Tăng 15% thủ ", 
						"Tăng 15% máu", 
						"Tăng 15% choáng quái vật",
						"Tăng 15% chí mạng"};

	string[] desPetEN = { "Increase 15% defense", 
						"Increase 15% health", 
						"Increase 15% stun rate",
						"Increase 15% critical chance"};
	void Start ()
	{
		// textMeshDes must not be longer than the four-entry description arrays, because entry i
		// of the chosen array is written to mesh i.
		for (int i = 0;i < textMeshDes.Length;i++)
		{
			if(Application.systemLanguage == SystemLanguage.Vietnamese) textMeshDes[i].text = desPetVN[i];
			else textMeshDes[i].text = desPetEN[i];
			textMeshDes[i].Commit();
		}
	}
	void OnclickBuyPet(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int type = uiitem.gameObject.GetComponent<IndexController>().index;
		// With 20 or more pets the click does nothing, and the diamond prompt does not run either.
		if (DataController.PetBags.Count < 20)
		{
			if(GameManager.totalDiamon >= 288)
			{
				GameManager.totalDiamon -= 288;
				AddPet(type);
				Loadresource(type);
			}
			else shopCon.cgDiamond();
		}
	}
	void Loadresource(int typeP)
	{
		GameObject boardMS = Instantiate (Resources.Load ("MenuShop/DialogSuccess"), transform.position, Quaternion.identity) as GameObject;
		boardMS.GetComponent <DialogSuccessController> ().BigType = 0 ;
		boardMS.GetComponent <DialogSuccessController> ().type = typeP ;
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
		GameManager.CountListPet ++;
		DataController.PetBags.Add (pet);
	}
}
