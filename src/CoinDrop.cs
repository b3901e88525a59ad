/*
 * Scatters a coin with up to three random sideways bounces, then sends it to the player. The next
 * collision after the third counted bounce starts a jump tween whose completion sets isComplete. A
 * timer 4.5 s after Start also sets it. From then on, Update steers the coin toward the player
 * every frame.
 */
using UnityEngine;
using DG.Tweening;

public class CoinDrop : MonoBehaviour
{
    bool isComplete;
    int count;
    GameObject _Player;
    public int numberCoin;
    float numberscale;
    int random;
    // Use this for initialization
    void Start()
    {
        _Player = GameObject.FindGameObjectWithTag("Player");
        Invoke("completeWay2", 4.5f);
        // Larger stacks draw larger: numberCoin 20 gives 0.5 + 0.1 = 0.6.
        numberscale = .5f + 0.005f*numberCoin;
        transform.localScale = new Vector3(numberscale,numberscale,numberscale);
        // Integer Range excludes the max, so this is 0 or 1 and fixes the side of every bounce.
        random = Random.Range(0, 2);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -5.2f, 10.2f), transform.position.y, 0);
        if (isComplete)
        {
            // The y offset is re-rolled each frame; speed is 10 units per second.
            transform.position = Vector3.MoveTowards(transform.position, _Player.transform.position + new Vector3(0,Random.Range(0.3f,0.6f)), 10 * Time.deltaTime);
        }
    }
    void OnCollisionEnter2D(Collision2D target)
    {
        if (count < 3)
        {
            if (target.gameObject.CompareTag("Platform") || target.gameObject.CompareTag("Ground") || target.gameObject.CompareTag("Left") || target.gameObject.CompareTag("Right"))
            {
                transform.parent = target.transform;
                if (Physics2D.BoxCast(transform.position, new Vector2(0.3f,0.1f), 0, Vector2.down, .3f, 1 << LayerMask.NameToLayer("Platform")).collider != null)
                {
                    if(random == 0)
                    {
                        // Force is (0.1..0.35, 1) times an integer 220..279: mostly upward with a
                        // slight rightward drift.
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(0.1f, 0.35f), 1) * Random.Range(220, 280));
                    }else
                    {
                        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.35f, -0.1f), 1) * Random.Range(220, 280));
                    }
                    
                    count++;
                }
            }
        }
        else
        {
            GetComponent<BoxCollider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
            // The target is the player's position at this moment and is not followed afterwards.
            // Gravity is off so the coin does not fall during the tween.
            transform.DOJump(_Player.transform.position + new Vector3(Random.Range(-0.2f,0.2f), Random.Range(0f, 0.7f), 0), 5, 1, Random.Range(1.1f, 1.6f)).SetEase(Ease.Linear).SetDelay(Random.Range(0f, .85f)).OnComplete(completeWay);
            
        }
    }

    void completeWay2()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;
        isComplete = true;
    }
    void completeWay()
    {
        isComplete = true;
    }
}
