/*
 * Hazard whose behaviour is chosen by typeTrap. Type 0 walks: at spawn it heads toward the player,
 * then moves at 2 units/s inside a clamped x range and is destroyed after 6 seconds. Types 1–4
 * wait for the Spine "attack" event to play a sound and enable their trigger collider, and they
 * destroy themselves when an animation completes. On touching the Player, types 0–4 each deal
 * get_HitEnemy(0,25) plus a type-specific effect call.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TrapController : MonoBehaviour
{
    public int typeTrap;
    public SkeletonAnimation skeletonTrap;
    GameObject _Player;
    bool isRight;

    // Start is called before the first frame update
    void Start()
    {
        skeletonTrap.state.Complete += AnimationComplete;
        skeletonTrap.state.Event += ActiveSkill;
        // Requires an object tagged Player in the scene; its position is read here only for type
        // 0's direction.
        _Player = GameObject.FindGameObjectWithTag("Player");
        if(typeTrap == 0)
        {
            Destroy(gameObject,6f);
            // A trap left of the player moves right, e.g. trap x 1 and player x 3 gives isRight
            // true; equal x moves left.
            if(transform.position.x < _Player.transform.position.x)
            {
                isRight = true;
            }
            else 
            {
                isRight = false;
            }
        }        
    }

    // Update is called once per frame
    void Update()
    {
        if(typeTrap == 0)
        {
            // Keeps x within -4.8 to 10 and forces z to 0 every frame before the velocity is set.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.8f, 10f), transform.position.y, 0);
            if(isRight)
            {
                // Only x velocity is overridden; y keeps the physics value, so gravity still acts.
                GetComponent<Rigidbody2D>().velocity = new Vector2(2,GetComponent<Rigidbody2D>().velocity.y);                
            }
            else 
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(-2,GetComponent<Rigidbody2D>().velocity.y);                
            }
        }
        
    }

    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Type 0 ignores completion and relies on the 6-second timed destroy from Start.
        if(typeTrap != 0)
        {
            Destroy(gameObject);
        }
    }

    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // This is the only place the code enables the BoxCollider2D, so types 1–4 can hit only
        // after their attack event.
        if(e.ToString() == "attack" && typeTrap != 0)
        {
            switch(typeTrap)
            {
                case 1:
                    AudioController.Instance.SoundTrap2();
                    break;
                case 2:
                    AudioController.Instance.SoundTrap3();
                    break;
                case 3:
                    AudioController.Instance.SoundTrap4();
                    break;
                case 4:
                    AudioController.Instance.SoundTrap5();
                    break;
            }
            
            GetComponent<BoxCollider2D>().enabled = true;
        }

    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if(target.gameObject.CompareTag("Player"))
        {
            switch (typeTrap) {
                case 0:
                target.gameObject.GetComponent<PlayerController>().get_HitEnemy(0,25);
                target.gameObject.GetComponent<PlayerController>().Sock();
                break;
                case 1:
                target.gameObject.GetComponent<PlayerController>().get_HitEnemy(0,25);
                target.gameObject.GetComponent<PlayerController>().Poison();
                break;
                case 2:
                target.gameObject.GetComponent<PlayerController>().get_HitEnemy(0,25);
                target.gameObject.GetComponent<PlayerController>().Ice();
                break;
                case 3:
                target.gameObject.GetComponent<PlayerController>().get_HitEnemy(0,25);
                target.gameObject.GetComponent<PlayerController>().Poison();
                break;
                case 4:
                target.gameObject.GetComponent<PlayerController>().get_HitEnemy(0,25);
                target.gameObject.GetComponent<PlayerController>().Skull();
                break;
                
            }
        }

    }
}
