/*
 * Shows an in-game tutorial panel for a fixed time. It scales in from 0.1 over 0.25 seconds, waits
 * five seconds in CloseTutorial, and scales back down. When the shrink ends, it notifies the
 * UIGamePlayController on _UIGamePlay through AfterTutorial and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialGamePlay : MonoBehaviour
{
    private void AfterComplete()
    {
        base.StartCoroutine(this.CloseTutorial());
    }

    private void Start()
    {
        base.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        base.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(this.AfterComplete);
    }

    private IEnumerator CloseTutorial()
    {
        yield return new WaitForSeconds(5f);
        base.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(this.Delete);
        yield break;
    }

    private void Delete()
    {
        // _UIGamePlay must be assigned and carry UIGamePlayController, because AfterTutorial is
        // called before the destroy.
        this._UIGamePlay.GetComponent<UIGamePlayController>().AfterTutorial();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public GameObject _UIGamePlay;
}
