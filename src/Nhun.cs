/*
 * Runs an endless squash-and-stretch on this object. It yoyos x toward 0.8 and y toward 1.1 in
 * 0.15-second steps for eight loops, then After starts AfterScale, which waits one second and
 * replays the same pair of tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Nhun : MonoBehaviour
{
    void Start()
    {
        transform.DOScaleX(0.8f, 0.15f).SetEase(Ease.Linear).SetLoops(8, LoopType.Yoyo);
        // Only the y tween carries the callback; both tweens share the same timing, so they finish
        // together.
        transform.DOScaleY(1.1f, 0.15f).SetEase(Ease.Linear).SetLoops(8, LoopType.Yoyo).OnComplete(After);
    }
    void After()
    {
        StartCoroutine(AfterScale());
    }
    IEnumerator AfterScale()
    {
        yield return new WaitForSeconds(1);
        transform.DOScaleX(0.8f, 0.15f).SetEase(Ease.Linear).SetLoops(8, LoopType.Yoyo);
        transform.DOScaleY(1.1f, 0.15f).SetEase(Ease.Linear).SetLoops(8, LoopType.Yoyo).OnComplete(After);

    }
}
