/*
 * Starts an endless linear back-and-forth tween on Start, with type picking the path: 0 moves 2
 * units right, 1 moves 2.5 down, and any other value moves 1.5 left, each leg taking 2 seconds.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class PlatformMove : MonoBehaviour
{
    public int type;
    void Start()
    {
        Move();
    }

    private void Move()
    {
        if(type == 0)
        {
            transform.DOMoveX(transform.position.x + 2f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        else if(type == 1)
        {
            transform.DOMoveY(transform.position.y - 2.5f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
        else
        {
            transform.DOMoveX(transform.position.x - 1.5f, 2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        }
    }
}
