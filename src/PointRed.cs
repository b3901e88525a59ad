/*
 * Blinks this sprite while the object is active. NhapNhay makes it opaque, waits half a second,
 * makes it transparent, then schedules Alo 0.25 seconds later to start a new NhapNhay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointRed : MonoBehaviour
{
    private void OnEnable()
    {
        coroutine = NhapNhay();
        StartCoroutine(coroutine);
    }

    /// <summary>
    /// Holds the running coroutine so OnDisable can stop it.
    /// </summary>
    private IEnumerator coroutine;
    private IEnumerator NhapNhay()
    {
        gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
        Invoke("Alo", 0.25f);
    }
    private void Alo()
    {
        coroutine = NhapNhay();
        StartCoroutine(coroutine);
    }
    private void OnDisable()
    {
        // Both the pending Alo and the current coroutine are cancelled, so the blink does not
        // resume while the object is disabled.
        CancelInvoke("Alo");
        StopCoroutine(coroutine);
    }
}
