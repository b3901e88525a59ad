/*
 * Bounces a dropped item on platforms, then turns it into a floating pickup. Collisions with
 * Platform, Ground, Left or Right objects parent the item to them and kick it upward when a
 * platform is below. Once two kicks are counted, the next collision makes it a trigger, lists it
 * in GameManager.ListItemDrop and starts its bob.
 */
using UnityEngine;
using DG.Tweening;
public class AllDrop : MonoBehaviour
{
    public GameObject spriteItem;
    public GameObject Eff;
    private int count = 0;
    void Update()
    {
        // Clamps x to -4.8..10 every frame, so x 12 becomes 10, and flattens z to 0.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.8f, 10f), transform.position.y,0);
    }
    void OnCollisionEnter2D(Collision2D target)
    {
        if(count < 2)
        {
            if (target.gameObject.CompareTag("Platform") || target.gameObject.CompareTag("Ground") || target.gameObject.CompareTag("Left") || target.gameObject.CompareTag("Right"))
            {
                transform.parent = target.transform;
                // The cast starts 0.2 above the pivot and sweeps 0.3 down against the Platform
                // layer only, so a wall hit with no platform beneath re-parents the item but adds
                // no kick.
                if(Physics2D.BoxCast(transform.position + new Vector3(0, 0.2f, 0), new Vector2(0.3f, 0.1f), 0, Vector2.down, .3f, 1 << LayerMask.NameToLayer("Platform")).collider != null)
                {
                    GetComponent<Rigidbody2D>().AddForce(Vector2.up * 200);
                    count++;
                }
            }
        }else
        {
            Eff.SetActive(true);
            GetComponent<BoxCollider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().isKinematic = true;
            GameManager.ListItemDrop.Add(gameObject);
            spriteItem.transform.DOLocalMoveY(spriteItem.transform.localPosition.y + .1f, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            
        }
        
        
    }
}
