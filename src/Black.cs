/*
 * Moves a clipped sprite's clip rectangle right by 0.03312 thirty times, about 0.99 in all, then
 * destroys its own object.
 */
using System.Collections;
using UnityEngine;

public class Black : MonoBehaviour {

	public tk2dClippedSprite clipBar;
	float a;
    void Start () {
		a = 3.312f;
		StartCoroutine (EndScroll ());
	}
		
	IEnumerator EndScroll ()
	{
		for (int i = 0; i < 30; i++) {
			yield return new WaitForSeconds (0.01f);
			clipBar.ClipRect = new Rect (clipBar.ClipRect.x + (a/100), 0, 1, 1);
		}

		yield return new WaitForSeconds (0.2f);
		Destroy (this.gameObject);
	}
}
