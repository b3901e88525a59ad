/*
 * Runs one gameplay scene in one of three modes chosen from GameManager.stage: normal stages below
 * 50, endless mode at 50, and bonus zones from 51 up. Start loads a map prefab, places the player
 * and pet, picks the music and begins a one-second polling loop (Check, CheckBoss, CheckEndLess or
 * CheckBonus) driven by Invoke. Each loop refills enemies whenever two or fewer remain in
 * GameManager.Enemy, capping the live count at eight. When a way or floor is cleared, a NextStage
 * trap is placed at the map's pointEnd, and NextWay swaps in the next map and restarts the loop.
 * Win and Lose share GameManager flags so only one ending can run, and the end panels and ads
 * follow after a delay.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using DG.Tweening;
using tk2dRuntime.TileMap;

public class UIGamePlayController : MonoBehaviour
{
	/// <summary>
	/// Holds the Spine data for each enemy ID of the current stage, filled by ReadDataEnemy in the
	/// same order as GameManager.DataInstanceEnemy[crrstage], so a stage can list at most 25 IDs.
	/// </summary>
	SkeletonDataAsset[] skeletonEnemy=new SkeletonDataAsset[25];
	public Transform pointMid;
	public GameObject sysJoytick, Pause;
	public tk2dTextMesh textMeshCoin, textMeshbottleHealth,textMeshbottleMana, textMeshStage;
	public Transform PetS;
	public Transform _Player;
	public Transform pointStand;
	/// <summary>
	/// Per normal stage, how many enemies each way (map segment) spawns; the row length is the
	/// number of ways. For example, crrstage 2 has three ways of 14, 12 and 12 enemies. Boss stages
	/// hold a single {500} row and are driven by CheckBoss, which does not read this quota.
	/// </summary>
	int[][] NumberInWay = new int[][] 
		{
			new int[] { 5,8},                           		//No.1
			new int[] {8,10},
			new int[] {14,12,12},									//No.3
			new int[] {14,14,15},

			new int[] {16, 16,18},
			new int[] {18,20,22},								//No.6
			new int[] {12,14,14},
			new int[] {14, 15, 16},									//No.8
			new int[] {16,18,20},
			new int[] {500},			//No.10

			new int[] {7,8,10},											//No.11
			new int[] {12,12,12},
			new int[] {12,16,16},										//No.13
			new int[] {18,22,24},

			new int[] {24,24,25},
			new int[] {24,26,27},								//No.16
			new int[] {25,27,44},
			new int[] {36,48,50},										//No.18
			new int[] {60,50,55},
			new int[] {500},   //No.20

			new int[] {16,18,20},										//No.21
			new int[] {18,20,22},
			new int[] {20,24,26},										//No.23
			new int[] {24,35,40},

			new int[] {35,36,40},
			new int[] {40,45,52},
			new int[] {35,42,35},
			new int[] {35,40,45},
			new int[] {40,45,50},
			new int[] {500},

			new int[] {24,32,40},
			new int[] {24,32,48},
			new int[] {40,40,40},												//No.33
			new int[] {24,26,26},

			new int[] {24,26,32},
			new int[] {26,32,40},
			new int[] {32,40,48},
			new int[] {40,48,52},										//No.38
			new int[] {44,52,56},
			new int[] {500},

			new int[] {24,32,40},										//No.41
			new int[] {24,32,48},
			new int[] {32,36,40},										//No.43
			new int[] {30,32,44},

			new int[] {32,36,48},
			new int[] {36,40,52},
			new int[] {40,44,56},
			new int[] {44,54,60},                                       // No.48
			new int[] {48,59,66},
			new int[] {500},																				                //50
			new int[] {500},																				                //51
			new int[] {500},																					            //52
			new int[] {500},																				                //53
			new int[] {500},																				                //54
			new int[] {500},																				                //55
			new int[] {500}																					                //56
		};

	/// <summary>
	/// countWayOneStage is the current way index, countEnemyInstance counts spawns placed in that
	/// way, and countEnemyOneStage is the number of regular enemy types that SinhCon cycles
	/// through.
	/// </summary>
	int countWayOneStage=0, countEnemyInstance = 0, countEnemyOneStage = 0;
	int enemys;
	int crrstage;
	int IDBoss;
	int countStage;

	GameObject enemy;
	bool isWin, isNext;
	public AudioSource AudioGamePlay;
	public AudioClip[] AudioClipClip;
	GameObject tuto;

	/// <summary>
	/// Stage indices 9, 19, 29, 39 and 49 are the boss stages and get the second clip. The mute
	/// state is also re-applied every frame in Update.
	/// </summary>
	void CheckMusic(){
		if(crrstage!=9 && crrstage != 19 && crrstage!= 29 && crrstage != 39 && crrstage != 49)
			AudioGamePlay.clip=AudioClipClip[0];
		else
			AudioGamePlay.clip=AudioClipClip[1];
		
		if (GameManager.key_music == 0)
			AudioGamePlay.mute = true;
		
		else
			AudioGamePlay.mute = false;

		AudioGamePlay.Play ();
	}
	/// <summary>
	/// Lets OnUserAttemptToRate record that the rating prompt was used; CheckshowAdsFull stops
	/// prompting once GameManager.rate is not 0.
	/// </summary>
	void OnEnable() {
		UniRate.Instance.OnUserAttemptToRate+=OnUserAttemptToRate;
	}

	// We recommend to unregister on disable
	void OnDisable() {
		UniRate.Instance.OnUserAttemptToRate-=OnUserAttemptToRate;
		// Clears the gameplay flag that Start set.
		GameManager.isMSGamePlay = false;
	}
	
	void OnUserAttemptToRate(){
		GameManager.rate=1;
	}


	/// <summary>
	/// Loads each enemy's SkeletonDataAsset from Resources and calls GetSkeletonData so the data is
	/// built before those enemies spawn.
	/// </summary>
	void ReadDataEnemy(){
		for (int i=0; i<GameManager.DataInstanceEnemy[crrstage].Length; i++) {
			skeletonEnemy[i] =(SkeletonDataAsset)Resources.Load("SkeletonEnemy/"+GameManager.DataInstanceEnemy[crrstage][i].ToString());
			skeletonEnemy[i].GetSkeletonData(false);
		}
	}

	string[] arrLayer = new string[]{"Default","BG","FG","Road"};
	void Start ()
	{
		// Resets the time scale in case a pause (timeScale 0) carried over from a previous scene.
		Time.timeScale = 1f;
		Invoke ("InstanceCloud", Random.Range (1.8f, 4.5f));
		GameManager.Enemy.Clear ();
		GameManager.isNextOK = false;
		GameManager.isWin = false;
		GameManager.isLose = false;
		GameManager.isMSGamePlay = true;
		GameManager.ListItemDrop.Clear ();
		// Mode is fixed for the scene: below 50 is a normal stage, 50 is endless and 51 and above
		// are bonus zones.
		crrstage = GameManager.stage;

		SetCamera ();
		if (GameManager.Tutorial < 2) {
			_handTutDialog.SetActive (true);
			Destroy (_handTutDialog, 15);
		} else {
			_handTutDialog.SetActive (false);
		}
		textMeshStage.Commit ();
		CheckMusic ();
		// Must run before any spawning, since it sets countEnemyOneStage and IDBoss, which SinhCon
		// and SinhBoss read.
		SetNumberEnemyOneStage ();
		ReadDataEnemy ();

		if (crrstage < 50) {
			InstanceBG ();
			// With Tutorial at 0, no loop starts here; the tutorial calls AfterTutorial, which
			// starts Check.
			if (GameManager.Tutorial != 0) {
				if (crrstage == 9 || crrstage == 19 || crrstage == 29 || crrstage == 39 || crrstage == 49) {
					SinhBoss ();
					Invoke ("CheckBoss", 3);
				} else {
					Invoke ("Check", 2);
				}
			}
		}else if(crrstage == 50) {
			countStage=0;
			GameManager.layer = countStage;
			InstanceBGEndless ();
			Invoke ("CheckEndLess", 4);
			SinhBossEndless();
		}else{
			
			// Bonus zones resume from the floor saved in GameManager.floorEndless, indexed from
			// zone 51.
			countStage=GameManager.floorEndless[crrstage-51];
			GameManager.layer = countStage;
			Invoke ("CheckBonus", 4);
			InstanceBGChangeBonus ();
			SinhConBonus ();
		}

		if (crrstage < 50) {
			// Converts the index to world-level text: crrstage 23 gives "Stage 3-4", and crrstage
			// 9 gives (9+1)%10 == 0, so it shows "Stage 1-10" instead of "1-0".
			if ((crrstage + 1) % 10 != 0)
				textMeshStage.text = "Stage " + ((crrstage / 10) + 1) + "-" + ((crrstage + 1) % 10);
			else
				textMeshStage.text = "Stage " + ((crrstage / 10) + 1) + "-" + 10;
		} else
			SetFloor ();

		// The tutorial overlay is parented under pointMid, and the joystick and pause button stay
		// hidden until it ends.
		if (GameManager.Tutorial == 0) {
			tuto = Instantiate (Resources.Load ("TutoGamePlay")) as GameObject;
			tuto.transform.parent = pointMid;
			tuto.transform.localPosition = Vector3.zero;
			tuto.GetComponent<TutorialGamePlay> ()._UIGamePlay = gameObject;

			sysJoytick.SetActive (false);
			Pause.SetActive (false);
		}
	}

	public GameObject _handTutDialog;

	public GameObject _cloud;
	// Cloud
	void InstanceCloud ()
	{
		GameObject _cloudIns = Instantiate (_cloud, new Vector3 (18f, Random.Range (0f, 4f), -0.5f), _cloud.transform.rotation);
		_cloudIns.GetComponent<tk2dSprite> ().SetSprite ("map_imgMapCloud_" + Random.Range (0, 4).ToString ());
		_cloudIns.GetComponent<tk2dSprite> ().color = new Vector4 (1, 1, 1, Random.Range (0.2f, 0.8f));
		_cloudIns.layer = LayerMask.NameToLayer (arrLayer [Random.Range (0, arrLayer.Length)]);
		_cloudIns.transform.DOLocalMoveX (-7f, Random.Range (0.5f, 1.5f)).SetSpeedBased ().SetEase (Ease.Linear).OnComplete (() => {
			DestroyCloud (_cloudIns);
		});
		Invoke ("InstanceCloud", Random.Range (1.5f, 4.5f));
	}
	void DestroyCloud (GameObject _cloudDes)
	{
		Destroy (_cloudDes);

	}

	/// <summary>
	/// The endless label adds 1, so internal floor 0 reads "Floor 1". Bonus labels show countStage
	/// as it is, and any other stage leaves the text unchanged.
	/// </summary>
	void SetFloor ()
	{
		switch (crrstage) {
		case 50:
			textMeshStage.text = "Endless - Floor " + (countStage + 1);
			break;
		case 51:
			textMeshStage.text = "Forest - Floor " + countStage;
			break;
		case 52:
			textMeshStage.text = "Evil- Floor " + countStage;
			break;
		case 53:
			textMeshStage.text = "Freeze- Floor " + countStage;
			break;
		case 54:
			textMeshStage.text = "Volcano- Floor " + countStage;
			break;
		case 55:
			textMeshStage.text = "Mountain- Floor " + countStage;
			break;
		}
	}

	public void AfterTutorial ()
	{
		sysJoytick.SetActive (true);
		Invoke ("Check", 2);
	}

	/// <summary>
	/// Refreshes the coin and bottle counters every frame; tk2d text meshes need Commit before a
	/// text change is shown.
	/// </summary>
	void Update ()
	{
		textMeshCoin.text = GameManager.totalCoin.ToString ();
		textMeshCoin.Commit ();
		textMeshbottleHealth.text = GameManager.totalbottleHealth.ToString ();
		textMeshbottleHealth.Commit ();
		textMeshbottleMana.text = GameManager.totalbottleMana.ToString ();
		textMeshbottleMana.Commit ();
		if (GameManager.key_music == 0)
			AudioGamePlay.mute = true;
		else
			AudioGamePlay.mute = false;
	}

	GameObject bg;
	/// <summary>
	/// Builds the prefab path from the stage and way, for example crrstage 12 and way 1 give
	/// "MapGamePlay/Normal-12-1", then moves the player and pet to the map's pointStart.
	/// </summary>
	void InstanceBG ()
	{
		string str = "MapGamePlay/" + "Normal-" + crrstage + "-" + countWayOneStage;
		bg = Instantiate (Resources.Load (str)) as GameObject;
		_Player.position = bg.GetComponent<MapGamePlay> ().pointStart.position;
		PetS.transform.position = _Player.position;
	}

	int crr;

	/// <summary>
	/// Reuses a random normal-stage map from the zone's band. The int Random.Range excludes its
	/// upper bound, so zone 51 picks maps 2 to 8, zone 52 picks 10 to 18, and so on, never an index
	/// ending in 9. The way variant is 0, 1 or 2.
	/// </summary>
	void InstanceBGChangeBonus(){
		switch (crrstage-51) {
		case 0:
			crr = Random.Range (2, 9);
			break;
		case 1:
			crr = Random.Range (10, 19);
			break;
		case 2:
			crr = Random.Range (20, 29);
			break;
		case 3:
			crr = Random.Range (30, 39);
			break;
		case 4:
			crr = Random.Range (40, 49);
			break;
		}
		int i = Random.Range (0, 3);
		string str = "MapGamePlay/" + "Normal-" + crr + "-" + i;
		bg = Instantiate (Resources.Load (str)) as GameObject;
		_Player.position = bg.GetComponent<MapGamePlay> ().pointStart.position;
		PetS.transform.position = _Player.position;
	}

	/// <summary>
	/// Same map choice as the bonus zones, but the band rotates with the floor: floor 0 uses 2 to
	/// 8, floor 1 uses 10 to 18, and floor 5 wraps back to 2 to 8.
	/// </summary>
	void InstanceBGEndless(){
		switch (countStage % 5) {
			case 0:
				crr = Random.Range (2, 9);
				break;
			case 1:
				crr = Random.Range (10, 19);
				break;
			case 2:
				crr = Random.Range (20, 29);
				break;
			case 3:
				crr = Random.Range (30, 39);
				break;
			case 4:
				crr = Random.Range (40, 49);
				break;
		}
		int i = Random.Range (0, 3);
		string str = "MapGamePlay/" + "Normal-" + crr + "-" + i;
		bg = Instantiate (Resources.Load (str)) as GameObject;
		_Player.position = bg.GetComponent<MapGamePlay> ().pointStart.position;
		PetS.transform.position = _Player.position;
	}

	/// <summary>
	/// Spawns one enemy, then re-invokes itself every 0.4 to 0.8 seconds until the way's quota is
	/// reached or eight enemies are alive. After the cap, Check restarts it once the count drops to
	/// two or fewer.
	/// </summary>
	void S ()
	{
		if (countEnemyInstance < NumberInWay [crrstage] [countWayOneStage]) {
			SinhCon ();
			if (GameManager.Enemy.Count < 8) {
				Invoke ("S", Random.Range (0.4f, 0.8f));
			} else
				CancelInvoke ("S");
		} else
			CancelInvoke ("S");

	}

	/// <summary>
	/// Places the stage boss, whose ID SetNumberEnemyOneStage found, at the map's end point and
	/// adds it to the shared enemy list.
	/// </summary>
	void SinhBoss ()
	{
		enemy = Instantiate (Resources.Load ("Enemy/" + IDBoss) as GameObject, bg.GetComponent<MapGamePlay> ().pointEnd.position, Quaternion.identity);
		GameManager.Enemy.Add (enemy);
	}

	/// <summary>
	/// Keeps regular enemies coming during a boss fight with no quota, stopping at eight alive or
	/// once the fight has ended.
	/// </summary>
	void STogetherBoss ()
	{
		if (!GameManager.isWin && !GameManager.isLose) {
			SinhCon ();
			if (GameManager.Enemy.Count < 8)
				Invoke ("STogetherBoss", Random.Range (0.6f, 1f));
			else
				CancelInvoke ("STogetherBoss");
		} else {
			CancelInvoke ("STogetherBoss");
		}

	}

	/// <summary>
	/// Polls every second while neither flag is set. The boss stage ends only through Win or Lose,
	/// set elsewhere, since this loop never calls Win.
	/// </summary>
	void CheckBoss ()
	{
		CancelInvoke ("CheckBoss");
		if (checkListEnemyDie (2))
			STogetherBoss ();
		if (!GameManager.isLose && !GameManager.isWin)
			Invoke ("CheckBoss", 1f);
		else
			CancelInvoke ("STogetherBoss");
	}

	/// <summary>
	/// Cancels first so the one-second polling never stacks with the delayed Invoke calls from
	/// Start, AfterTutorial or NextWay. The two ending branches do not re-schedule, so polling
	/// stops until NextWay invokes Check again.
	/// </summary>
	public void Check ()
	{
		CancelInvoke ("Check");
		if (checkListEnemyDie (2)) {
			S ();
		}

		// Way cleared (no enemies alive and the full quota spawned) with more ways left. isNext
		// stops a second NextStage trap while the first is pending.
		if (checkListEnemyDie (0) && countEnemyInstance == NumberInWay [crrstage] [countWayOneStage] && countWayOneStage < NumberInWay [crrstage].Length - 1 && isNext == false) {
			isNext = true;
			CancelInvoke ("S");

			StartCoroutine (NextS ());
		}
		else if (checkListEnemyDie (0) && countEnemyInstance == NumberInWay [crrstage] [countWayOneStage] && countWayOneStage == NumberInWay [crrstage].Length - 1 && !isWin) {
			isWin = true;
			CancelInvoke ("S");
			Win ();
		}

		else
			Invoke ("Check", 1f);
	}

	// EndLess
	public void CheckEndLess ()
	{
		// Refills endless floors forever; polling is stopped only by CheckNextEndless once the
		// floor's two boss enemies are killed.
		if (checkListEnemyDie (2)) {
			SEndLess ();
		}
		Invoke ("CheckEndLess", 1f);
	}

	/// <summary>
	/// Same refill pattern as S, with no quota, since the endless floor ends on kills reported
	/// through OnDeath.
	/// </summary>
	void SEndLess ()
	{
		SinhCon ();
		if (GameManager.Enemy.Count < 8) {
			Invoke ("SEndLess", Random.Range (0.6f, 1f));
		} else
			CancelInvoke ("SEndLess");
		
	}

	public void CheckBonus ()
	{
		if (checkListEnemyDie (2)) {
			SBonus ();
		}

		Invoke ("CheckBonus", 1f);
	}

	void SBonus ()
	{
		SinhCon ();
		if (GameManager.Enemy.Count < 8) {
			Invoke ("SBonus", Random.Range (0.6f, 1f));
		} else
			CancelInvoke ("SBonus");
		
	}

	/// <summary>
	/// Waits two seconds, then spawns the NextStage trap at the map's end point. NextWay clears
	/// isNext for the next way or floor.
	/// </summary>
	IEnumerator NextS ()
	{
		yield return new WaitForSeconds (2f);
		Instantiate (Resources.Load ("Trap/NextStage"), bg.GetComponent<MapGamePlay> ().pointEnd.position, Quaternion.identity);
	}

	/// <summary>
	/// True when the shared list holds at most number enemies. Check uses 2 as the refill threshold
	/// and 0 as the cleared test.
	/// </summary>
	bool checkListEnemyDie (int number)
	{
		bool res = false;
		if (GameManager.Enemy.Count <= number)
			res = true;
		else
			res = false;
		return res;
	}

	/// <summary>
	/// IDs below 15 count as regular types and IDs of 18 or more become the boss, where a later one
	/// overwrites an earlier one. IDs 15 to 17 count as neither. SinhCon indexes the first
	/// countEnemyOneStage entries, so regular IDs are read from the front of the list.
	/// </summary>
	void SetNumberEnemyOneStage ()
	{
		for (int i = 0; i < GameManager.DataInstanceEnemy [crrstage].Length; i++) {
			if (GameManager.DataInstanceEnemy [crrstage] [i] < 15)
				countEnemyOneStage++;

			else if (GameManager.DataInstanceEnemy [crrstage] [i] >= 18) {
				IDBoss = GameManager.DataInstanceEnemy [crrstage] [i];
			}
		}
	}

	int enes;

	/// <summary>
	/// Picks a spawn surface weighted by its width, truncated to int. For example, Left widths 3.7
	/// and 2.2, one Direction piece of 4 and Ground of 10 give a total of 3+2+4+10 = 19. RdRoad 4
	/// then passes Left[0] (4 &lt; 3 fails) and lands on Left[1] (4 &lt; 5).
	/// </summary>
	void SinhCon ()
	{
		int NumberRoad = 0;
		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Left.Length; i++) {
			NumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Left [i].bounds.size.x;
		}

		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Right.Length; i++) {
			NumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Right [i].bounds.size.x;
		}

		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Direction.Length; i++) {
			NumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Direction [i].bounds.size.x;
		}

		NumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Ground.bounds.size.x;

		int CountNumberRoad = 0;
		int RdRoad = Random.Range (0, NumberRoad);
		// Cycles through the regular types by spawn count: with two types, spawns alternate 0, 1,
		// 0, 1. Any other count leaves enes at its previous value, which starts at 0.
		switch (countEnemyOneStage) {
		case 1:
			enes = 0;
			break;
		case 2:
			enes = countEnemyInstance % 2;
			break;
		case 3:
			enes = countEnemyInstance % 3;
			break;
		}

		enemys = GameManager.DataInstanceEnemy [crrstage] [enes];

		// The walk must use the same order as the summing loops above (Left, Right, Direction,
		// Ground) so the cumulative totals match. The chosen point has a random x across the piece
		// and sits 0.2 above its y, with an EnemyEnter effect at the same spot.
		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Left.Length; i++) {
			CountNumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Left [i].bounds.size.x;

			if (RdRoad < CountNumberRoad) {
				Vector3 temp = new Vector3 (Random.Range (bg.GetComponent<MapGamePlay> ()._Left [i].transform.position.x, bg.GetComponent<MapGamePlay> ()._Left [i].transform.position.x + bg.GetComponent<MapGamePlay> ()._Left [i].bounds.size.x), bg.GetComponent<MapGamePlay> ()._Left [i].transform.position.y + 0.2f,0);
				Instantiate (Resources.Load ("Enemy/EnemyEnter"), temp, Quaternion.identity);
				InstanEne (enemys, temp);
				countEnemyInstance++;
				return;
			}

		}

		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Right.Length; i++) {
			CountNumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Right [i].bounds.size.x;
			if (RdRoad < CountNumberRoad) {
				Vector3 temp = new Vector3 (Random.Range (bg.GetComponent<MapGamePlay> ()._Right [i].transform.position.x, bg.GetComponent<MapGamePlay> ()._Right [i].transform.position.x + bg.GetComponent<MapGamePlay> ()._Right [i].bounds.size.x), bg.GetComponent<MapGamePlay> ()._Right [i].transform.position.y + 0.2f,0);
				Instantiate (Resources.Load ("Enemy/EnemyEnter"), temp, Quaternion.identity);
				InstanEne (enemys, temp);
				countEnemyInstance++;
				return;
			}
		}

		for (int i = 0; i < bg.GetComponent<MapGamePlay> ()._Direction.Length; i++) {
			CountNumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Direction [i].bounds.size.x;
			if (RdRoad < CountNumberRoad) {
				Vector3 temp = new Vector3 (Random.Range (bg.GetComponent<MapGamePlay> ()._Direction [i].transform.position.x, bg.GetComponent<MapGamePlay> ()._Direction [i].transform.position.x + bg.GetComponent<MapGamePlay> ()._Direction [i].bounds.size.x), bg.GetComponent<MapGamePlay> ()._Direction [i].transform.position.y + 0.2f,0);
				Instantiate (Resources.Load ("Enemy/EnemyEnter"), temp, Quaternion.identity);
				InstanEne (enemys, temp);
				countEnemyInstance++;
				return;
			}
		}

		CountNumberRoad += (int)bg.GetComponent<MapGamePlay> ()._Ground.bounds.size.x;
		if (RdRoad < CountNumberRoad) {
			Vector3 temp = new Vector3 (Random.Range (bg.GetComponent<MapGamePlay> ()._Ground.transform.position.x, bg.GetComponent<MapGamePlay> ()._Ground.transform.position.x + bg.GetComponent<MapGamePlay> ()._Ground.bounds.size.x), bg.GetComponent<MapGamePlay> ()._Ground.transform.position.y + 0.2f,0);
			Instantiate (Resources.Load ("Enemy/EnemyEnter"), temp, Quaternion.identity);
			InstanEne (enemys, temp);
			countEnemyInstance++;
			return;
		}

	}

	/// <summary>
	/// Every spawn goes into GameManager.Enemy, which the refill checks, the cleared tests and
	/// OnclickSkillMap read.
	/// </summary>
	void InstanEne (int typeEnemy, Vector3 posInstan)
	{
		enemy = Instantiate(Resources.Load("Enemy/" + typeEnemy), posInstan, Quaternion.identity) as GameObject;
		GameManager.Enemy.Add (enemy);
	}

	int countEnemyBonus=0;
	int numberS;

	//Bonus
	void SinhConBonus(){
		numberS = countStage % 5;
		if (numberS > 0) {
			if (crrstage == 51) {
				StartCoroutine (S2 (15));
				return;
			}
			if (crrstage == 52) {
				StartCoroutine (S2 (16));
				return;
			}
			StartCoroutine (S2 (17));
			return;
		}
		enemy = Instantiate (Resources.Load ("Enemy/" + (crrstage-33)), bg.GetComponent<MapGamePlay> ().pointEnd.position, Quaternion.identity) as GameObject;
		enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled += new System.EventHandler (OnDeath);
		GameManager.Enemy.Add (enemy);
	}

	/// <summary>
	/// Each endless floor spawns two copies of boss 18 + countStage % 5, so floor 3 gets ID 21
	/// twice and floor 5 wraps back to 18.
	/// </summary>
	void SinhBossEndless(){
		numberS = countStage % 5;
		switch (numberS) {
		case 0:
			StartCoroutine (S3 (18));
			break;
		case 1:
			StartCoroutine (S3 (19));
			break;
		case 2:
			StartCoroutine (S3 (20));
			break;
		case 3:
			StartCoroutine (S3 (21));
			break;
		case 4:
			StartCoroutine (S3 (22));
			break;
		}
	}

	/// <summary>
	/// Spawns numberS enemies half a second apart at the map's end point. numberS is read on each
	/// pass, so it must not change while this runs.
	/// </summary>
	IEnumerator S2(int idEn){
		for (int i = 0; i < numberS; i++) {
			enemy = Instantiate (Resources.Load ("Enemy/" + idEn), bg.GetComponent<MapGamePlay> ().pointEnd.position, Quaternion.identity) as GameObject;
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled += new System.EventHandler(OnDeath);
			GameManager.Enemy.Add (enemy);
			yield return new WaitForSeconds (0.5f);
		}
	}

	/// <summary>
	/// Always spawns exactly two, which matches the two kills OnDeath waits for in endless mode.
	/// </summary>
	IEnumerator S3(int idEn){
		for (int i = 0; i < 2; i++) {
			enemy = Instantiate (Resources.Load ("Enemy/" + idEn), bg.GetComponent<MapGamePlay> ().pointEnd.position, Quaternion.identity) as GameObject;
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled += new System.EventHandler(OnDeath);
			GameManager.Enemy.Add (enemy);
			yield return new WaitForSeconds (0.5f);
		}
	}

	GameObject petAtk;

	/// <summary>
	/// Covers the swap with a "Black" overlay and parks the player at pointStand before the old map
	/// is destroyed. Normal stages advance the way and reset the spawn count. Endless and bonus
	/// modes advance the floor, reset the kill count and spawn that floor's enemies. Bonus mode
	/// also saves the floor to GameManager.floorEndless.
	/// </summary>
	public void NextWay ()
	{
		GameObject transi = Instantiate (Resources.Load ("Black")) as GameObject;
		transi.transform.parent = pointMid;
		transi.transform.localPosition = Vector3.zero;
		transi.transform.localScale = Vector3.one;

		_Player.parent = pointStand;
		_Player.transform.localPosition = Vector3.zero;

		if (petAtk != null) {
			petAtk.transform.position = _Player.transform.position;
		}

		Destroy (bg);
		if (crrstage < 50) {
			countWayOneStage++;
			countEnemyInstance = 0;
			InstanceBG ();
			isNext = false;
			Invoke ("Check", 3);
		} else if (crrstage == 50) {
			countEnemyBonus=0;
			countStage++;
			GameManager.layer = countStage;
			isNext = false;
			GameManager.isNextOK=false;
			InstanceBGEndless ();
			SinhBossEndless ();
			Invoke ("CheckEndLess", 3);
			SetFloor ();
		} else {
			countEnemyBonus=0;
			countStage++;
			GameManager.floorEndless[crrstage-51]=countStage;
			GameManager.layer = countStage;
			isNext = false;
			GameManager.isNextOK=false;
			InstanceBGChangeBonus ();
			SinhConBonus ();
			Invoke ("CheckBonus", 3);
			SetFloor ();
		}
	}

	/// <summary>
	/// Counts only enemies that subscribed to EnemyKilled (the S2, S3 and bonus boss spawns). The
	/// kill targets match the spawn counts: 2 per endless floor, 1 for a bonus boss floor
	/// (countStage % 5 == 0), and otherwise countStage % 5. For example, bonus floor 7 spawns two
	/// and advances on the second kill.
	/// </summary>
	public void OnDeath(object sender, System.EventArgs e)
	{
		countEnemyBonus++;
		if (crrstage==50) {
			if (countEnemyBonus == 2) {
				CheckNextEndless();
				GameManager.isNextOK=true;
			}
		} else if (crrstage > 50) {
			switch (countStage % 5) {
			case 0:
				if (countEnemyBonus == 1) {
					CheckNextStageBonus ();
					GameManager.isNextOK=true;
				}
				break;
			case 1:
				if (countEnemyBonus == 1) {
					CheckNextStageBonus ();
					GameManager.isNextOK=true;
				}
				break;
			case 2:
				if (countEnemyBonus == 2) {
					CheckNextStageBonus ();
					GameManager.isNextOK=true;
				}
				break;
			case 3:
				if (countEnemyBonus == 3) {
					CheckNextStageBonus ();
					GameManager.isNextOK=true;
				}
				break;
			case 4:
				if (countEnemyBonus == 4) {
					CheckNextStageBonus ();
					GameManager.isNextOK=true;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Bonus floors advance until floor 100. Clearing floor 100 wins the zone and resets the zone's
	/// saved floor to 1.
	/// </summary>
	private void CheckNextStageBonus(){
		CancelInvoke ("CheckBonus");
		if (isNext == false && countStage < 100) {
			isNext = true;
			CancelInvoke ("SBonus");
			StartCoroutine (NextS ());
		} else {
			if (countStage == 100 && !isWin) {
				isWin = true;
				CancelInvoke ("SBonus");
				GameManager.floorEndless[crrstage-51]=1;
				Win ();
			}
		}
	}

	/// <summary>
	/// Endless stops at internal floor 99, which SetFloor shows as "Floor 100".
	/// </summary>
	private void CheckNextEndless(){
		CancelInvoke ("CheckEndLess");
		if (isNext == false && countStage < 99) {
			isNext = true;
			CancelInvoke ("SEndLess");
			StartCoroutine (NextS ());
		} else {
			if (countStage == 99 && !isWin) {
				isWin = true;
				CancelInvoke ("SEndLess");
				Win ();
			}
		}
	}

	/// <summary>
	/// Freezes gameplay with timeScale 0 and hands the pause panel a reference back to this object.
	/// Start restores the time scale on the next load.
	/// </summary>
	void OnclickPause ()
	{
		AudioController.Instance.SoundButtonAll ();
		sysJoytick.SetActive (false);
		GameObject systemPause = Instantiate (Resources.Load ("SystemPause")) as GameObject;
		systemPause.transform.parent = pointMid;
		systemPause.transform.localPosition = Vector3.zero;
		systemPause.GetComponent<SystemPauseController>()._UIGamePlay = gameObject;
		Time.timeScale = 0f;
	
	}

	/// <summary>
	/// Lose and Win each check the other's GameManager flag, so whichever is set first wins out.
	/// </summary>
	public void Lose ()
	{
		if (!GameManager.isWin) {
			GameManager.isLose = true;
			StartCoroutine (EndLose ());
		}
	}

	public void Win ()
	{
		if (!GameManager.isLose) {
			GameManager.isWin = true;
			GameObject complete = Instantiate (Resources.Load ("Complete")) as GameObject;
			complete.transform.parent = pointMid;
			complete.transform.localPosition = Vector3.zero;

			StartCoroutine (EndWin ());
		}
	}

	public void ShowJoytick(){
		sysJoytick.SetActive (true);
	}

	/// <summary>
	/// After four seconds, shows the win panel and unlocks the next stage: winning crrstage 12
	/// raises key_stage to 13 if it was lower. Only normal stages unlock, and a first win also
	/// marks the tutorial as done.
	/// </summary>
	IEnumerator EndWin ()
	{

		yield return new WaitForSeconds (4f);
		CheckshowAdsFull ();
		sysJoytick.SetActive (false);
		AudioController.Instance.SoundWin ();
		GameObject systemWin = Instantiate (Resources.Load ("SystemWin")) as GameObject;
		systemWin.GetComponent<SystemWinController> ().crrStage = crrstage;
		systemWin.transform.parent = pointMid;
		systemWin.transform.localPosition = Vector3.zero;
		systemWin.transform.localScale = Vector3.one;
		if (crrstage < 50)
			crrstage++;
		if (crrstage > GameManager.key_stage && GameManager.stage < 50)
			GameManager.key_stage = crrstage;
		if (GameManager.Tutorial == 0)
			GameManager.Tutorial = 1;
		
	}

	/// <summary>
	/// Also bumps four mission counters (indices 15 to 18) and reports GameManager.countEnemy to
	/// the Social leaderboard, ignoring the callback result.
	/// </summary>
	IEnumerator EndLose ()
	{
		sysJoytick.SetActive (false);
		yield return new WaitForSeconds (2f);
		CheckshowAdsFull ();
		AudioController.Instance.SoundLose ();
		for(int i=15;i<19;i++) GameManager.progressMision[i]++;
		GameObject systemLose = Instantiate (Resources.Load ("SystemLose")) as GameObject;
		systemLose.transform.parent = pointMid;
		systemLose.transform.localPosition = Vector3.zero;
		systemLose.transform.localScale = Vector3.one;
		Social.ReportScore (GameManager.countEnemy,"YOUR_LEADERBOARD_ID",(bool success) => {
		});
	}

	/// <summary>
	/// Places the pet attacker at the map's start x on the ground's y; NextWay later moves it to
	/// the player.
	/// </summary>
	public void InstancePet(int atkPhy,int atkMagic){
		petAtk = Instantiate (Resources.Load ("PetAttack"), new Vector3 (bg.GetComponent<MapGamePlay> ().pointStart.position.x, bg.GetComponent<MapGamePlay> ()._Ground.transform.position.y, 0), Quaternion.identity) as GameObject;
		petAtk.GetComponent<PetAtttackController> ().atkPhy = atkPhy;
		petAtk.GetComponent<PetAtttackController> ().atkMagic = atkMagic;
	}


	// Zoom
	public tk2dCamera[] tk2Camera;
	public tk2dSprite spriteZoom;
	public GameObject[] cameraAnchor;
	/// <summary>
	/// Disables the zoom button's collider during the 0.5-second tweens, and OpenBox re-enables it.
	/// Writing _size and _size1 before tweening sets the start value, because the tween's getter
	/// reads those fields.
	/// </summary>
	void OnclickZoom ()
	{
		AudioController.Instance.SoundButtonAll ();
		spriteZoom.gameObject.GetComponent<BoxCollider> ().enabled = false;
		if (GameManager.isZoom) {
			GameManager.isZoom = false;
			for (int i = 0; i < cameraAnchor.Length; i++) {
				cameraAnchor[i].transform.DOScale(1f,0.5f).SetEase(Ease.Linear);
			}
			_size = 0.8f;
			_size1 = 1.2f;
			DotweenSize (1.1f);
			DotweenSize1 (1.3f);
			spriteZoom.SetSprite ("ScaleDown");
			StartCoroutine (OpenBox ());
		} else {
			GameManager.isZoom = true;
			for (int i = 0; i < cameraAnchor.Length; i++) {
				cameraAnchor[i].transform.DOScale(1.25f,0.5f).SetEase(Ease.Linear);
			}
			_size = 1.1f;
			_size1 = 1.4f;
			DotweenSize (0.8f);
			DotweenSize1 (1f);
			spriteZoom.SetSprite ("ScaleUP");
			StartCoroutine (OpenBox ());
		}
	}

	/// <summary>
	/// Uses one shared counter that increments on every call. The rating prompt shows when countAds
	/// % 4 == 0 after a win, with key_stage at least 2 and no rating attempt yet. Otherwise a
	/// full-screen ad shows on even counts past key_stage 3 for non-VIP players.
	/// </summary>
	void CheckshowAdsFull(){
		if (GameManager.countAds % 4==0 && GameManager.key_stage>=2 && GameManager.rate==0 && GameManager.isWin)
			UniRate.Instance.PromptIfNetworkAvailable ();
		
		else if (GameManager.key_stage > 3 && !GameManager.isVIP && GameManager.countAds%2==0){
			AdsVideoController.ShowAdFull ();
		}
		GameManager.countAds++;
	}

	/// <summary>
	/// Applies the map skill to every enemy currently in the shared list.
	/// </summary>
	public void OnclickSkillMap ()
	{
		AudioController.Instance.SoundButtonAll();
		for (int i = 0; i < GameManager.Enemy.Count; i++)
			GameManager.Enemy [i].GetComponent<EnemyController>().SkillMap ();
	}

	public void ShowToast()
	{
		ShowNotifice (4);
	}

	/// <summary>
	/// Shows a notice of the given type under pointMid at local (0, -2).
	/// </summary>
	void ShowNotifice(int typeNoti){
		GameObject notifice = Instantiate (Resources.Load ("Notifice"),new Vector3(transform.position.x,0,0), Quaternion.identity) as GameObject;
		notifice.transform.parent = pointMid;
		notifice.transform.localPosition = new Vector3 (0, -2, 0);
		notifice.GetComponent<NotificeController> ().type=typeNoti;
	}

	IEnumerator OpenBox ()
	{
		yield return new WaitForSeconds (0.5f);
		FinishShake ();
		spriteZoom.gameObject.GetComponent<BoxCollider> ().enabled = true;
	}

	float _size;

	void DotweenSize (float Sizeend)
	{
		DOTween.To (() => Size, x => Size = x, Sizeend, 0.5f).SetEase (Ease.Linear);
	}

	/// <summary>
	/// Cameras 0, 2 and 3 share this zoom while camera 1 follows Size1, so tk2Camera needs at least
	/// four entries.
	/// </summary>
	public float Size {
		get { return _size; }
		set { 
			_size = value;
			tk2Camera [0].ZoomFactor = _size;
			tk2Camera [2].ZoomFactor = _size;
			tk2Camera [3].ZoomFactor = _size;
		}
	}

	float _size1;

	void DotweenSize1 (float Sizeend)
	{
		DOTween.To (() => Size1, x => Size1 = x, Sizeend, 0.5f).SetEase (Ease.Linear);
	}

	public float Size1 {
		get { return _size1; }
		set { 
			_size1 = value;
			tk2Camera [1].ZoomFactor = _size1;
		}
	}

	/// <summary>
	/// Applies the saved zoom state instantly at Start, with no tween, and sets the button sprite
	/// to match.
	/// </summary>
	void SetCamera ()
	{
		if (GameManager.isZoom) {
			for (int i = 0; i < cameraAnchor.Length; i++) {
				cameraAnchor[i].transform.localScale = new Vector3 (1.25f, 1.25f, 1.25f);
			}
			tk2Camera [0].ZoomFactor = 0.8f;
			tk2Camera [1].ZoomFactor = 1.1f;
			tk2Camera [2].ZoomFactor = 0.8f;
			tk2Camera [3].ZoomFactor = 0.8f;
			spriteZoom.SetSprite ("ScaleUP");
		} else {
			for (int i = 0; i < cameraAnchor.Length; i++) {
				cameraAnchor[i].transform.localScale = new Vector3 (1, 1, 0);
			}
			tk2Camera [0].ZoomFactor = 1.1f;
			tk2Camera [1].ZoomFactor = 1.3f;
			tk2Camera [2].ZoomFactor = 1.1f;
			tk2Camera [3].ZoomFactor = 1.1f;
			spriteZoom.SetSprite ("ScaleDown");
		}
	}

	public void LockCamera ()
	{
		for (int i = 0; i < tk2Camera.Length; i++)
			tk2Camera [i].GetComponent<CameraFollow> ().Change ();
	}

	public void ShakeCamera ()
	{
		tk2Camera [0].GetComponent<CameraFollow> ().ShakeCamera1();
	}

	public void FinishShake ()
	{
		
		for (int i = 0; i < tk2Camera.Length; i++)
			tk2Camera [i].GetComponent<CameraFollow> ().Finish ();
	}
}
