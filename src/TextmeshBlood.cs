/*
 * Animates a floating number, then destroys its object. Start writes Blood into the text mesh for
 * types below 4, with a plus sign for type 3, then starts a scale tween chosen by type. When that
 * tween ends, one of three rise tweens lifts the object and destroys it. Types 0 and 2 share the
 * same pulse, and type 4 scales the transform without touching the text.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class TextmeshBlood : MonoBehaviour
{
    private void Start()
    {
        // Type 4 keeps whatever text the mesh already holds.
        if (this.type < 4)
        {
            if (this.type != 3)
            {
                this.textMeshBlood.text = this.Blood.ToString();
            }
            else
            {
                this.textMeshBlood.text = "+ " + this.Blood.ToString();
            }
            this.textMeshBlood.Commit();
        }
        if (this.type == 0)
        {
            // Two yoyo loops grow the text to 1.1 and back over 1.2 seconds, then CompleteD raises
            // it 1.5 units in half a second.
            base.GetComponent<tk2dTextMesh>().DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.6f).SetEase(Ease.InOutBack).SetLoops(2, LoopType.Yoyo).OnComplete(this.CompleteD);
            return;
        }
        if (this.type == 1)
        {
            // Type 1 scales once to 1.2 without returning, then CompleteDD lifts it 1.2 units in
            // 0.25 seconds.
            base.GetComponent<tk2dTextMesh>().DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.7f).SetEase(Ease.InOutBack).OnComplete(this.CompleteDD);
            return;
        }
        if (this.type == 2)
        {
            base.GetComponent<tk2dTextMesh>().DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.6f).SetEase(Ease.InOutBack).SetLoops(2, LoopType.Yoyo).OnComplete(this.CompleteD);
            return;
        }
        if (this.type == 3)
        {
            base.GetComponent<tk2dTextMesh>().DOScale(new Vector3(0.6f, 0.6f, 0.6f), 0.3f).SetEase(Ease.InOutBack).OnComplete(this.CompleteDDD);
            return;
        }
        // Any type outside 0 to 4 leaves the object in place, with no animation and no
        // destruction.
        if (this.type != 4)
        {
            return;
        }
        base.transform.DOScale(1.2f, 0.5f).SetEase(Ease.InOutBack).SetLoops(2, LoopType.Yoyo).OnComplete(this.CompleteDDD);
    }

    private void CompleteD()
    {
        base.transform.DOMoveY(base.transform.position.y + 1.5f, 0.5f, false).SetEase(Ease.Linear).OnComplete(this.DestroyObject);
    }

    private void CompleteDD()
    {
        // The second SetEase replaces the first, so the rise uses InBack.
        base.transform.DOMoveY(base.transform.position.y + 1.2f, 0.25f, false).SetEase(Ease.Linear).SetEase(Ease.InBack).OnComplete(this.DestroyObject);
    }

    private void CompleteDDD()
    {
        // SetDelay holds the climb for 0.1 seconds before it rises one unit over one second.
        base.transform.DOMoveY(base.transform.position.y + 1f, 1f, false).SetEase(Ease.InOutBack).OnComplete(this.DestroyObject).SetDelay(0.1f);
    }

    private void DestroyObject()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public int Blood;

    public int type;

    public tk2dTextMesh textMeshBlood;
}
