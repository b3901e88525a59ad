/*
 * Pops in a special-shop menu whose buttons each spawn the prefab at Resources path SpecialShop/
 * plus the button's index, placed at this object's position. Closing shrinks the board and then
 * destroys this object.
 */
using UnityEngine;
using DG.Tweening;

public class SpecialShopController : MonoBehaviour {
	public GameObject board;
	void Start ()
	{
		board.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);
		board.transform.DOScale (Vector3.one ,0.25f). SetEase (Ease.Linear);
	}
	void OnclickBtnAll(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		int type = uiitem.gameObject.GetComponent<IndexController>().index;
		Instantiate (Resources.Load ("SpecialShop/"+type), transform.position, Quaternion.identity);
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
}
