/*
 * Drives a short-lived Spine-animated pet that locks onto an enemy on its own row, runs to it, and
 * plays an attack that damages nearby enemies on the side it faces. Each frame, Update keeps or
 * picks a target, moves at 5 units per second, and switches between the run, attack and idle
 * animations. Three flags (isattack, isAttacking, isComplete) gate the cycle: the attack branch
 * sets them, and they are cleared by the animation-complete callback or when the target moves
 * beyond 2.5 units. Damage is applied from the Spine event callback rather than from Update, so
 * hits land at the animation's event and not when the attack starts.
 */
using Spine.Unity;
using UnityEngine;

public class PetAtttackController : MonoBehaviour
{
    private float distance;
    private float distance1;
    private bool isright;
    private bool isattack;
    private bool isAttacking;
    private bool isHave;
    /// <summary>
    /// Starts true so the first attack can begin; it is false while an attack animation plays.
    /// </summary>
    private bool isComplete = true;
    private GameObject _target;
    /// <summary>
    /// Seconds since the last reset in AnimationComplete; an attack only starts once this exceeds
    /// 0.5.
    /// </summary>
    private float currentTime;
    private SkeletonAnimation skeletonAnimationHead;
    public int atkPhy;
    public int atkMagic;



    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        // Both callbacks fire for every animation on this skeleton, including run and idle.
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;
        // The pet removes itself 10 seconds after it starts, whatever it is doing.
        Destroy(gameObject, 10f);
    }

    // Update is called once per frame
    void Update()
    {
        if (_target == null)
        {
            FindTarget();
            isHave = false;
        }
        else
        {
            distance = Mathf.Abs(transform.position.x - _target.transform.position.x);
            isHave = true;

        }
        currentTime += Time.deltaTime;
        // isHave is tested first, so _target is not dereferenced in a frame where it was null on
        // entry; the 0.2 vertical limit restricts the pet to targets on its own row.
        if (isHave && Mathf.Abs(transform.position.y - _target.transform.position.y) <= 0.2f)
        {
            if (!GameManager.isWin && !GameManager.isLose)
            {
                // The pet chases only between attacks; while an attack is in progress it holds its
                // position.
                if (!isattack && isComplete && !isAttacking)
                {
                   
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * 5f * Time.deltaTime);
                        skeletonAnimationHead.skeleton.flipX = false;
                        SetAnim("run", true);
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * 5f * Time.deltaTime);
                        skeletonAnimationHead.skeleton.flipX = true;
                        SetAnim("run", true);
                    }
                }
                // Once an attack has started, a target drifting out to 2 units neither restarts
                // the chase nor resets the flags until it passes 2.5 units or the animation
                // completes.
                if (distance < 1.5f && _target != null && Mathf.Abs(transform.position.y - _target.transform.position.y) <= 0.2f && isComplete)
                {
                    isattack = true;
                    isAttacking = true;
                    FlipMove();

                    // Above 0.5 seconds the attack plays once and isComplete goes false, which
                    // blocks this branch until AnimationComplete; below 0.5 the pet idles while it
                    // waits. At exactly 0.5 neither branch runs.
                    if (currentTime > 0.5f)
                    {
                        SetAnim("attack", false);
                        isComplete = false;
                    }
                    else if (currentTime < 0.5f)
                    {
                        isAttacking = true;
                        SetAnim("idle", true);
                    }
                }
                // Moving past 2.5 units clears the attack state so the pet resumes chasing.
                if (distance > 2.5f && _target != null)
                {
                    isattack = false;
                    isAttacking = false;
                    isComplete = true;
                }
            }
            else
            {
                // Once the game is won or lost the pet stops and idles.
                SetAnim("idle", false);
            }
        }
        else
        {
            SetAnim("idle", true);
        }
    }
    private void FindTarget()
    {
        // Scans every enemy and keeps the last one in list order that is within 20 units and 0.2
        // vertically, not the nearest; it also overwrites distance.
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
            if (distance < 20f && Mathf.Abs(transform.position.y - GameManager.Enemy[i].transform.position.y) <= 0.2f)
            {
                _target = GameManager.Enemy[i];
            }
        }
    }

    private void SetAnim(string nameAnim, bool loop)
    {
        // Skips the call when the same animation is already set, so calling this every frame
        // doesn't restart it.
        if (skeletonAnimationHead.AnimationName != nameAnim)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }
    private void FlipMove()
    {
        // Stores the facing in isright for AttackNone and mirrors the skeleton to match it.
        if (transform.position.x < _target.transform.position.x)
        {
            isright = true;
            skeletonAnimationHead.skeleton.flipX = false;
        }
        else
        {
            isright = false;
            skeletonAnimationHead.skeleton.flipX = true;
        }
    }
    private void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            AttackNone();
        }
    }
    private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // When this check passes, the attack cycle resets: the timer restarts from zero and all
        // three flags return to their ready values.
        if (state.ToString() != "run" && state.ToString() != "idle")
        {
            currentTime = 0;
            isAttacking = false;
            isattack = false;
            isComplete = true;
        }
    }

    private void AttackNone()
    {
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
            // Hits every enemy within 2 units on the facing side, so one swing can strike several.
            // Example: facing left with the pet at x 4, an enemy at x 3 is hit and one at x 5 is
            // not. An enemy at exactly the same x counts as the right side.
            if (distance < 2f && GameManager.Enemy[i].transform.position.x < transform.position.x && !isright)
            {
                GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0, 2, false);
            }
            else if (distance < 2f && GameManager.Enemy[i].transform.position.x >= transform.position.x && isright)
            {
                GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0,2, false);
            }
        }
    }


}
