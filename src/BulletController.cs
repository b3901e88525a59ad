/*
 * Moves one hero projectile each frame according to its type, and removes it when it leaves the
 * play area or when its lifetime runs out. On its first touch with an Enemy-tagged collider it
 * deals its stored physical and magic attack, applies the freeze of the ice pillar or a
 * chance-based pet effect, and destroys itself. The falling rain also ends on Ground or Platform.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
    /// <summary>
    /// When this is 1 the projectile faces and moves left; when it is 0 it moves right.
    /// </summary>
    public int isright;
    public int type;
    //0: straight shot (girl)
    //1: fireball, pushed by its Rigidbody2D (girl skill)
    //2,3: spread pair, up / down (girl passive)
    //4: falling rain (girl jump attack)
    //5: ice pillar, stays and freezes (girl skill)
    //6: tornado (boy skill)
    public int atkPhy;
    public int atkMagic;
    public int EffPet;
    public bool isCrit;
    public float speed = 8f;
    bool isHit;

    void Start()
    {
        if (isright == 1)
        {
            // Making x scale negative mirrors the sprite to face left.
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        }
        // The ice pillar lasts 1 second; every other type lasts 4 seconds.
        Destroy(gameObject, type == 5 ? 1f : 4f);
    }

    void Update()
    {
        float dir = isright == 0 ? 1 : -1;
        // Types 1 and 5 have no case here, so this code never moves them.
        switch (type)
        {
            case 0:
                transform.position += new Vector3(dir * speed, 0, 0) * Time.deltaTime;
                break;
            case 2:
            case 3:
                // The spread pair climbs or drops at 0.3 of speed. At speed 8 that is 2.4 units
                // per second.
                transform.position += new Vector3(dir * speed, (type == 2 ? 0.3f : -0.3f) * speed, 0) * Time.deltaTime;
                break;
            case 4:
                // The rain moves on a diagonal. At speed 8 it moves 3.2 units sideways and 6.4
                // units down per second.
                transform.position += new Vector3(dir * 0.4f, -0.8f, 0) * speed * Time.deltaTime;
                break;
            case 6:
                transform.position += new Vector3(dir * speed * 0.5f, 0, 0) * Time.deltaTime;
                break;
        }
        if (transform.position.x < -6f || transform.position.x > 11.5f || transform.position.y < -8f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        // isHit keeps a second trigger from dealing damage again before the deferred Destroy takes
        // effect.
        if (isHit)
        {
            return;
        }
        if (target.gameObject.CompareTag("Enemy"))
        {
            isHit = true;
            // Only the tornado counts as the boy's, and this value also picks whose wear[6] sets
            // the effect chance.
            int isBoy = type == 6 ? 0 : 1;
            EnemyController ene = target.gameObject.GetComponent<EnemyController>();
            // The third argument is 1 for types 1, 5 and 6, and 0 otherwise.
            ene.gethit_damage(atkPhy, atkMagic, (type == 1 || type >= 5) ? 1 : 0, isBoy, isCrit);
            if (type == 5)
            {
                ene.Ice();
            }
            else if (Random.Range(0, 100) < (isBoy == 0 ? GameManager.wearBoy[6] : GameManager.wearGirl[6]) + 15)
            {
                switch (EffPet)
                {
                    case 1:
                        ene.Sock();
                        break;
                    case 2:
                        ene.Ice();
                        break;
                    case 3:
                        ene.Poison();
                        break;
                }
            }
            Destroy(gameObject);
        }
        else if (type == 4 && (target.gameObject.CompareTag("Ground") || target.gameObject.CompareTag("Platform")))
        {
            Destroy(gameObject);
        }
    }
}
