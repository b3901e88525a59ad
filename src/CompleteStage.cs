/*
 * Once the child Spine skeleton finishes, and the state's string form is "animation", switches
 * track 0 to looping "animation2". The switch happens only once.
 */
using DG.Tweening;
using UnityEngine;

public class CompleteStage : MonoBehaviour {
	Spine.Unity.SkeletonAnimation skeletonAnim;

	void Start () {
		skeletonAnim = this.GetComponentInChildren<Spine.Unity.SkeletonAnimation> ();
		skeletonAnim.state.Complete += new Spine.AnimationState.CompleteDelegate (AnimationComplete);
	}

	void AnimationComplete (Spine.AnimationState state, int trackIndex, int count)
	{
		if (state.ToString () == "animation") {
			if (skeletonAnim.AnimationName != "animation2") {
				skeletonAnim.state.SetAnimation (0, "animation2", true);
			}
		}
	}
}
