/*
 * Runs a spawned skill or hit effect and its damage. Types 0, 4, 5, 7, 8, 9 and 10 play a tk2d
 * clip and destroy themselves when it completes. Every other type plays a Spine skeleton instead:
 * it destroys itself on completion and enables its collider on an "attack" event. The trigger
 * handler then does the damage. Types 1, 2 and 10 hit a Player, while all remaining types except 5
 * hit an Enemy and may add a status or pet effect.
 */
using DG.Tweening;
using UnityEngine;

public class CompleteAnim : MonoBehaviour {
	
	public int type;
	//0: cái búa
	//1: khiên
	//2: nửa vòng
	//3: màn cào beo
	//4: Chai
	//5: Nước độc
	//6:Mảng băng
	//8:Skill3Boy
	//9:EffSkill1Boy
	//10:HitEffect
	public int atkPhy;
	public int atkMagic;
	public int EffPet;
	public tk2dSpriteAnimator anim;
	public int typeene;
	public bool isCrit;
	public int isBoy;
    public Spine.Unity.SkeletonAnimation skeleAnim;

    GameObject _UIGamePlay;

	void Start () {
		_UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
		// Type 8 shakes the camera here at spawn, and again from TriggerHand when its drop lands.
		if (type == 0 || type == 4 || type == 5 || type == 7 || type == 8 || type == 9 || type == 10) {
			anim.AnimationCompleted += CompleteAnimation;
			anim.AnimationEventTriggered += TriggerHand;
			if (type == 8) {
				ShakeCamera ();
			}
		}
        else
        {
            skeleAnim.state.Complete += new Spine.AnimationState.CompleteDelegate(CompleteSkeletonAnim);
            skeleAnim.state.Event += new Spine.AnimationState.EventDelegate(ActiveSkill);
        }
    }
		
	void CompleteAnimation (tk2dSpriteAnimator a, tk2dSpriteAnimationClip clip)
	{	
		Destroy (gameObject);
	}

	void OnTriggerEnter2D (Collider2D target)
	{
		if (type == 1 || type == 2 || type == 10) {
			if (target.gameObject.CompareTag ("Player")) {
				// The collider is turned off before damage, so each such effect hits a player at
				// most once. The enemy branch keeps its collider on.
				GetComponent<BoxCollider2D> ().enabled = false;
				target.GetComponent<PlayerController> ().get_HitEnemy (atkPhy, typeene);
				if (type == 1) {
					target.GetComponent<PlayerController> ().CheckTroi ();
				}
			}
		} else {
            if (type != 5)
            {
                if (target.gameObject.CompareTag("Enemy"))
                {
                    // Every enemy hit does this damage first. Types 6 and 4, or the pet roll for
                    // 7, 8 and 9, then add their extra effect.
                    target.gameObject.GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 1, isBoy, isCrit);
                    if (type == 6)
                    {
                        target.gameObject.GetComponent<EnemyController>().Ice();
                    }
                    else
                    if (type == 4)
                    {
                        target.gameObject.GetComponent<EnemyController>().Sock();

                    }
                    else
                   if (type == 7)
                    {
                        CheckEffPetWhenAttackG(target.gameObject);
                    }
                    else
                    if (type == 8 || type == 9)
                    {
                        CheckEffPetWhenAttackB(target.gameObject);
                    }
                }
            }
        }
	}

	void TriggerHand (tk2dSpriteAnimator a, tk2dSpriteAnimationClip clip, int frameno)
	{
		// Enables the hitbox and drops the effect 4.5 units over 0.1 seconds, then shakes the
		// camera on landing.
		if (clip.name == "EffSkill3Boy") {
			GetComponent<BoxCollider2D> ().enabled = true;
			transform.DOMoveY (transform.position.y - 4.5f, 0.1f).SetEase (Ease.Linear).OnComplete (ShakeCamera);
		}
		if (clip.name == "EffSkill1Boy") {
			GetComponent<BoxCollider2D> ().enabled = true;
		}
	}

	void ShakeCamera ()
	{
		_UIGamePlay.GetComponent<UIGamePlayController> ().ShakeCamera ();
	}

    void CompleteSkeletonAnim(Spine.AnimationState state, int trackIndex, int count)
    {
        Destroy(this.gameObject);
    }

    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Compares the event's string form with "attack". Other events are ignored.
        if (e.ToString()=="attack")
        {
            if (type == 2 || type == 6)
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    void CheckEffPetWhenAttackB (GameObject ene)
	{
		// Random.Range(0, 100) yields 0 to 99, so the chance is (slot 6 value + 15) percent. For
		// example, a slot value of 10 lets rolls 0 to 24 pass, which is 25%. EffPet values other
		// than 1 to 3 do nothing.
		if (Random.Range (0, 100) < (GameManager.wearBoy [6] + 15)) {
			switch (EffPet) {
			//Sock
			case 1:
				ene.GetComponent<EnemyController> ().Sock ();
				break;
			//Ice
			case 2:
				ene.GetComponent<EnemyController> ().Ice ();
				break;
			//Poison
			case 3:
				ene.GetComponent<EnemyController> ().Poison ();
				break;
			}
		}
	}

	/// <summary>
	/// Same roll as the method above, but with the girl's slot 6 value. Only type 7 calls it.
	/// </summary>
	void CheckEffPetWhenAttackG (GameObject ene)
	{
		if (Random.Range (0, 100) < (GameManager.wearGirl [6] + 15)) {
			switch (EffPet) {
			//Sock
			case 1:
				ene.GetComponent<EnemyController> ().Sock ();
				break;
			//Ice
			case 2:
				ene.GetComponent<EnemyController> ().Ice ();
				break;
			//Poison
			case 3:
				ene.GetComponent<EnemyController> ().Poison ();
				break;
			}
		}
	}
}
