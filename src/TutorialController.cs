/*
 * Advances a scripted tutorial each time the hand is tapped. GameManager.Tutorial is the chapter
 * and TutorialNoSave is the step within it. Each matching branch updates the counters and then
 * forwards the tap to a controller on _target. That controller's type depends on the pair, so
 * _target must carry the matching component. Only one branch runs per tap. When a chapter ends,
 * TutorialNoSave is set to the next chapter's entry step: 1 for chapter 3, 9 for chapter 4, 10 for
 * chapter 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    private void OnclickHandtutorial()
    {
        // The counters change before the call, so the target's handler already sees the new step.
        if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<MenuShopController>().OnclickMap1();
            return;
        }
        if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<BattleController>().Onclickbattle();
            return;
        }
        if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<MenuShopController>().SetBtnLower(4);
            return;
        }
        if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1)
        {
            // The second step of chapter 1 finishes it: the step goes back to 0 and Tutorial
            // becomes 2.
            GameManager.TutorialNoSave = 0;
            GameManager.Tutorial++;
            this._target.GetComponent<SystemItemRefreshController>().OnclickbuyArmor();
            return;
        }
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<MenuShopController>().OnclickBag();
            return;
        }
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<InfoItemController>().OnclickItem();
            return;
        }
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 2)
        {
            // Chapter 3 begins at step 1, skipping its step-0 bag opening.
            GameManager.TutorialNoSave = 1;
            GameManager.Tutorial++;
            this._target.GetComponent<DialogInfomationController>().OnclickEquip();
            return;
        }
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<MenuShopController>().OnclickBag();
            return;
        }
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<BagController>().Setbtn(1);
            return;
        }
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<InfoItemController>().OnclickItem();
            return;
        }
        if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 3)
        {
            // Jumping to 9 makes chapter 4 run its equip and close steps (9, then 10) before
            // wrapping to steps 0 and 1.
            GameManager.TutorialNoSave = 9;
            GameManager.Tutorial++;
            this._target.GetComponent<DialogInfomationController>().OnclickUpgradeItem();
            return;
        }
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 9)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<DialogInfomationController>().OnclickEquip();
            return;
        }
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave = 0;
            this._target.GetComponent<BagController>().OnclickClose();
            return;
        }
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave++;
            this._target.GetComponent<MenuShopController>().SetBtnLower(0);
            return;
        }
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 1)
        {
            // Chapter 5 begins at step 10, the skill panel close, followed by step 0.
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial++;
            this._target.GetComponent<SkillController>().BuySkillBoy(1);
            return;
        }
        if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave = 0;
            // Only this branch checks _target and its SkillController for null; if either is
            // missing, the step is still reset to 0 and nothing is called.
            if (this._target != null && this._target.GetComponent<SkillController>() != null)
            {
                this._target.GetComponent<SkillController>().OnclickClose();
                return;
            }
        }
        else
        {
            // This raises Tutorial to 6, which has no branch here, so later taps do nothing.
            if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 0)
            {
                GameManager.Tutorial++;
                this._target.GetComponent<MenuShopController>().OnclickMap1();
            }
        }
    }

    /// <summary>
    /// Disables the hand's collider for 1.4 seconds, during which it cannot receive clicks, then
    /// re-enables it.
    /// </summary>
    private IEnumerator CloseBox()
    {
        this._box.enabled = false;
        yield return new WaitForSeconds(1.4f);
        this._box.enabled = true;
        yield break;
    }

    public GameObject _target;

    public BoxCollider _box;
}
