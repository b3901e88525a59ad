/*
 * Runs the missions popup. It scales its board in when enabled and shrinks it before destroying
 * itself on close. It switches between two tabs. Each frame it lights separate red dots for normal
 * and daily missions that have reached their targets but are unclaimed, reading GameManager's
 * progress and receive arrays against its own target tables.
 */
using DG.Tweening;
using UnityEngine;

public class MissionController : MonoBehaviour
{
	public GameObject board;

	public GameObject[] btnMssON;

	public GameObject[] btnMssOFF;

	public GameObject[] systemMss;

	public GameObject pointRed;

	public GameObject pointRed1;

	/// <summary>
	/// A separate copy of the shop menu's target table, so a change to one array does not affect
	/// the other.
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

	private int id;

	private void OnEnable()
	{
		// Starts the board at one tenth scale and tweens it to full size over 0.25 seconds.
		board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
	}

	private void Update()
	{
		bool rewardWaiting = false;
		for (int i = 0; i < maxOfMax.Length; i++)
		{
			if (GameManager.receiveMision[i] == 0 && GameManager.progressMision[i] >= maxOfMax[i])
			{
				rewardWaiting = true;
				break;
			}
		}
		bool dailyRewardWaiting = false;
		for (int j = 0; j < maxOfMaxDaily.Length; j++)
		{
			if (GameManager.receiveMisionDaily[j] == 0 && GameManager.progressMisionDaily[j] >= maxOfMaxDaily[j])
			{
				dailyRewardWaiting = true;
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
		if (dailyRewardWaiting)
		{
			pointRed1.SetActive(true);
		}
		else
		{
			pointRed1.SetActive(false);
		}
	}

	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		// Destroys the popup only after the shrink tween completes, so it animates out first.
		board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
	}

	private void Delete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnclickBtnAll(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		id = uiitem.gameObject.GetComponent<IndexController>().index;
		SetMiss();
	}

	/// <summary>
	/// Shows the selected button and content for the tab matching id, and the unselected button for
	/// the other tab. Only tabs 0 and 1 exist, so any other id deselects both.
	/// </summary>
	private void SetMiss()
	{
		for (int i = 0; i < 2; i++)
		{
			if (i == id)
			{
				btnMssON[i].SetActive(true);
				btnMssOFF[i].SetActive(false);
				systemMss[i].SetActive(true);
			}
			else
			{
				btnMssON[i].SetActive(false);
				btnMssOFF[i].SetActive(true);
				systemMss[i].SetActive(false);
			}
		}
	}
}
