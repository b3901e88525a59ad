/*
 * Drives the skill board for two heroes, boy and girl, each with six skills bought with coins.
 * Start pops the board in and fills level labels, buy buttons and progress text. It then fills
 * names and descriptions whose numbers come from GameManager's skill levels. Buying sets a skill's
 * level to 1 and redraws both parts; the tab buttons swap which hero's panel is shown. Tutorial
 * steps 4 and 5 place a pointer object on the buy and close buttons.
 */
using UnityEngine;
using DG.Tweening;

public class SkillController : MonoBehaviour {
	public GameObject board;
	public GameObject MenuShopCon;
	public GameObject[] btnSkillON;
	/// <summary>
	/// All per-skill tables are indexed by skill slot 0 to 5 and shared by the buy, progress and
	/// description code.
	/// </summary>
	int[] priceBuySkill = new int[6] {3000,7000,15000,25000,42000,70000};
	/// <summary>
	/// Per-level progress step: a skill at level L shows a target of this value times L.
	/// </summary>
	int[] maxLevelSkillBoy = new int[6] {10,20,25,30,35,40};
	int[] maxLevelSkillGirl = new int[6] {45,15,45,25,30,35};

	/// <summary>
	/// The description value is base + level * increase; for example, boy slot 0 at level 3 shows
	/// 600 + 3*200 = 1200.
	/// </summary>
	int[] baseSkillGirl = new int[6] {100,160,350,500,550,1000};
	int[] baseSkillBoy = new int[6] {600,100,160,500,1000,1500};

	int[] IncreaseSkillGirl = new int[6] {10,40,50,100,150,200};
	int[] IncreaseSkillBoy = new int[6] {200,20,10,50,100,150};

	public GameObject[] btnSkillOFF;
	public GameObject[] systemSkill;

	public GameObject[] btnBuySkillBoy;
	public GameObject[] btnBuySkillGirl;
	public tk2dTextMesh[] textMeshLevelSkillBoy;
	public tk2dTextMesh[] textMeshLevelSkillGirl;
	public tk2dTextMesh[] textMeshProgressSkillBoy;
	public tk2dTextMesh[] textMeshProgressSkillGirl;
	public tk2dTextMesh[] textMeshDesSkillBoy;
	public tk2dTextMesh[] textMeshDesSkillGirl;
	public tk2dTextMesh[] textMeshnameSkillBoy;
	public tk2dTextMesh[] textMeshnameSkillGirl;
	public Transform btnClose;
	string[] DesSkillBoyVN = {"Tăng ",
		"Tấn công liên tục các quái vật cạnh bên gây sát thương cơ bản + ",
		"Tăng ",
		"Triệu hồi một đợt sấm sét gây sát thương cho quái vật trúng phải với lượng sát thương cơ bản + ",
		"Triệu hồi một loạt kiếm từ trên cao bay xuống gây sát thương cho kẻ địch với lượng sát thương cơ bản + ",
		"Triệu hồi các cơn lốc gây sát thương cho kẻ địch trúng phải với lượng sát thương cơ bản + "};

	string[] DesSkillBoyVNafter = {" máu tối đa",
		" sát thương vật lý",
		" điểm bạo kích",
		" sát thương vật lý",
		" sát thương vật lý",
		" sát thương vật lý"};
	string[] DesSkillBoyENafter = {" max health",
		" physical damage",
		" crit chance",
		" physical damage",
		" physical damage",
		" physical damage"};



	string[] DesSkillGirlVN = {"Sau 5 lần tấn công thường sẽ bắn ra một đợt tấn công phép thuật với sát thương gây ra bằng sát thương cơ bản/2 + ",
		"Triệu hồi quả cầu lửa gây sát thương bằng sát thương bằng sát thương cơ bản +  ",
		"Quái vật bị chết bởi các đòn đánh thường sẽ tạo ra 2 viên đạn gấy sát thương bằng sát thương cơ bản +  ",
		"Triệu hồi 1 con rồng băng gây đóng băng quái vật trong 4 giây và gây ra sát thương cơ bản +  ",
		"Triệu hồi 8 cột băng mỗi bên 4 cột gây đóng băng quái vật trong 4s và gây sát thương cơ bản +  ",
		"Gọi cơn bão tuyết gây sát thương cơ bản cho toàn bộ quái vật trên bản đồ +  "};

	string[] nameSkillBoyVN = {"Cường Tráng",
		"Kiếm Khí",
		"Bạo Kích",
		"Sấm Sét",
		"Thiên Kiếm",
		"Phong Thần"};
	string[] nameSkillGirlVN = {"Ngũ hành",
		"Cầu lửa",
		"Linh hồn",
		"Hàn Long",
		"Cột băng",
		"Bão tuyết"};
	string[] DesSkillBoyEN = {"Increase ",
		"Attack the monsters around the player: Base attack damage + ",
		"Increase ",
		"Summon some thunderbolt above the monster cause base attack damage + ",
		" Summon rain of sword cause base attack damage + ",
		"Summon some tornado cause base attack damage + "};

	string[] DesSkillGirlEN = {"After 5 times attack, can get a multiple spell attacks cause base attack damage/2  + ",
		"Summon the fireball cause basic damage + ",
		"The monsters kill by normal attack will create two bullets with base attack damage + ",
		"Summon a frost dragon cause  freezes monsters for 4 seconds and cause base attack damage + ",
		"Summon 8 rays of light cause freezes monsters for 4 seconds and cause base attack damage + ",
		"Cause damage on all monsters in battle by base damage +  "};

	string[] nameSkillBoyEN = {"Enhance",
		"Haunting",
		"Blaze",
		"Thunder",
		"Storm",
		"Tornado"};
	string[] nameSkillGirlEN = {"Pentagon",
		"Missiles",
		"Inception",
		"Dragon",
		"Wrath",
		"Frost"};
	void Start ()
	{
		board.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);
		// tuto runs only after the pop-in finishes, so the pointer is placed at the button's
		// final, full-scale position.
		board.transform.DOScale (Vector3.one ,0.25f). SetEase (Ease.Linear).OnComplete(tuto);

		SetBtnBuyAndTextLevelSkill();
		SetNameAnDesSkill();
	}
	GameObject tu;
	void tuto()
	{
		if(GameManager.Tutorial == 4)
		{
			// The pointer is parented to this board, so it is destroyed along with the board. It
			// sits on boy skill button 1 at z -5 and is given this board as its target.
			tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
			tu.transform.parent = transform;
			tu.transform.position = new Vector3(btnBuySkillBoy[1].transform.position.x,btnBuySkillBoy[1].transform.position.y,-5);
			tu.GetComponent<TutorialController>()._target = gameObject;
		}
	}
	void SetNameAnDesSkill()
	{
		// Loops over GameManager.levelSkillBoy.Length, so every text array and table here needs at
		// least that many entries; levelSkillGirl is read with the same index.
		for(int i = 0; i < GameManager.levelSkillBoy.Length;i++)
		{
			if(Application.systemLanguage == SystemLanguage.Vietnamese)
			{
				// Boy texts put the value between a per-skill prefix and suffix, while girl texts
				// use a fixed magic-damage suffix.
				textMeshDesSkillBoy[i].text = DesSkillBoyVN[i] + (baseSkillBoy[i] + (GameManager.levelSkillBoy[i] * IncreaseSkillBoy[i])).ToString() + DesSkillBoyVNafter[i];
				textMeshnameSkillBoy[i].text = nameSkillBoyVN[i] ;
				textMeshDesSkillGirl[i].text = DesSkillGirlVN[i] + (baseSkillGirl[i] + (GameManager.levelSkillGirl[i] * IncreaseSkillGirl[i])).ToString() + " sát thương phép thuật";
				textMeshnameSkillGirl[i].text = nameSkillGirlVN[i] ;
			}
			else
			{
				textMeshDesSkillBoy[i].text = DesSkillBoyEN[i] + (baseSkillBoy[i] + (GameManager.levelSkillBoy[i] * IncreaseSkillBoy[i])).ToString()+ DesSkillBoyENafter[i];
				textMeshnameSkillBoy[i].text = nameSkillBoyEN[i] ;
				textMeshDesSkillGirl[i].text = DesSkillGirlEN[i] +(baseSkillGirl[i] + (GameManager.levelSkillGirl[i] * IncreaseSkillGirl[i])).ToString()+" magic damage";
				textMeshnameSkillGirl[i].text = nameSkillGirlEN[i] ;
			}
		}
	}
	void SetBtnBuyAndTextLevelSkill()
	{
		for(int i = 0; i < GameManager.levelSkillBoy.Length;i++)
		{
			// Level 0 means unbought, so the buy button shows and the label reads Lv. 1, the level
			// a purchase gives.
			if(GameManager.levelSkillBoy[i]==0)
			{
				btnBuySkillBoy[i].SetActive(true);
				textMeshLevelSkillBoy[i].text = "Lv. 1";
				textMeshLevelSkillBoy[i].Commit();
				textMeshProgressSkillBoy[i].gameObject.SetActive(false);
			}
			else
			{
				btnBuySkillBoy[i].SetActive(false);
				textMeshLevelSkillBoy[i].text = "Lv. " + GameManager.levelSkillBoy[i].ToString();
				textMeshLevelSkillBoy[i].Commit();
				textMeshProgressSkillBoy[i].gameObject.SetActive(true);
				// Progress shows the current skill exp over maxLevelSkillBoy[i] * level; for
				// example, boy slot 1 at level 2 reads x / 40.
				textMeshProgressSkillBoy[i].text = GameManager.expLevelSkillBoy[i].ToString() + " / " + (maxLevelSkillBoy[i]*GameManager.levelSkillBoy[i]).ToString();
				textMeshProgressSkillBoy[i].Commit();
			}
			if(GameManager.levelSkillGirl[i]==0)
			{
				btnBuySkillGirl[i].SetActive(true);
				textMeshLevelSkillGirl[i].text = "Lv. 1";
				textMeshLevelSkillGirl[i].Commit();
			}
			else
			{
				btnBuySkillGirl[i].SetActive(false);
				textMeshLevelSkillGirl[i].text = "Lv. " + GameManager.levelSkillGirl[i].ToString();
				textMeshLevelSkillGirl[i].Commit();
				textMeshProgressSkillGirl[i].gameObject.SetActive(true);
				textMeshProgressSkillGirl[i].text = GameManager.expLevelSkillGirl[i].ToString() + " / " + (maxLevelSkillGirl[i]*GameManager.levelSkillGirl[i]).ToString();
				textMeshProgressSkillGirl[i].Commit();
			}
		}
	}
	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		board.transform.DOScale (new Vector3(0.1f,0.1f,0.1f),0.25f). SetEase (Ease.Linear).OnComplete(Delete);
		// At tutorial step 5, closing hands the tutorial back to the shop menu and removes the
		// pointer; the close animation runs either way.
		if(GameManager.Tutorial == 5)
		{
			MenuShopCon.GetComponent<MenuShopController>().tutorial1();
			if(tu != null)
				Destroy(tu);
		}
	}
	void Delete()
	{
		GameObject.Destroy (gameObject);
	}
	void OnclickBuySkillBoy(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int type = uiitem.gameObject.GetComponent<IndexController>().index;
		BuySkillBoy(type);
	}
	public void BuySkillBoy(int idb)
	{
		// If coins fall short, the coin text changes colour and nothing else happens. A purchase
		// sets the level to exactly 1, which fits the buy button being shown only at level 0.
		if(GameManager.totalCoin >= priceBuySkill[idb])
		{
			GameManager.totalCoin -= priceBuySkill[idb];
			GameManager.levelSkillBoy[idb] = 1;
			SetBtnBuyAndTextLevelSkill();
			SetNameAnDesSkill();
		}
		else
		{
			MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
		}
		// Runs whether or not the purchase succeeded and moves the existing tutorial pointer to
		// the close button, so tu must already exist at this step.
		if(GameManager.Tutorial == 5)
		{
			tu.transform.position = new Vector3(btnClose.position.x,btnClose.position.y,-5);
		}
	}
	void OnclickBuySkillGirl(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int type = uiitem.gameObject.GetComponent<IndexController>().index;
		// Same flow as BuySkillBoy, but without the tutorial step.
		if(GameManager.totalCoin >= priceBuySkill[type])
		{
			GameManager.totalCoin -= priceBuySkill[type];
			GameManager.levelSkillGirl[type] = 1;
			SetBtnBuyAndTextLevelSkill();
			SetNameAnDesSkill();
		}
		else
		{
			MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
		}

	}
	void OnclickBtnAll(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int idBtn = uiitem.gameObject.GetComponent<IndexController>().index;
		// Switching tabs also refreshes level and progress labels, but descriptions are not
		// redrawn here.
		SetSkillBoyGirl(idBtn);
		SetBtnBuyAndTextLevelSkill();
	}
	void SetSkillBoyGirl(int idbtnSkill)
	{
		// The matching index shows its ON button and panel and hides its OFF button, and the other
		// tab gets the reverse. An index other than 0 or 1 leaves both panels off.
		for(int i = 0; i < 2;i++)
		{
			if(i == idbtnSkill)
			{
				btnSkillON[i].SetActive(true);
				btnSkillOFF[i].SetActive(false);
				systemSkill[i].SetActive(true);
			}
			else
			{
				btnSkillON[i].SetActive(false);
				btnSkillOFF[i].SetActive(true);
				systemSkill[i].SetActive(false);
			}
		}
	}
}
