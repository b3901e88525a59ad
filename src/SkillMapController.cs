/*
 * Hides the clip overlay for VIP players at start. Using the skill calls the map skill and then
 * runs a 30-second cooldown for VIP players, and shows a toast for others. During the cooldown the
 * collider is off and the overlay clip moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillMapController : MonoBehaviour
{
    public tk2dClippedSprite clipSkill;
    public UIGamePlayController _UIGamePlay;
    void Start()
    {
        if (GameManager.isVIP)
        {
            clipSkill.gameObject.SetActive(false);
        }
        else
        {
            clipSkill.gameObject.SetActive(true);
        }
    }

    void UseSkill()
    {
        if (GameManager.isVIP)
        {
            _UIGamePlay.OnclickSkillMap();
            StartCoroutine(CooldownBox(30));
        }
        else
        {
            _UIGamePlay.ShowToast();
        }
       
    }

    IEnumerator CooldownBox(float _time)
    {
        float t = 0;
        
        GetComponent<BoxCollider>().enabled = false;
        clipSkill.gameObject.SetActive(true);
        while (t < _time)
        {
            // The loop takes steps of one hundredth of the duration. With 30, it waits 0.3 s per
            // step for 100 steps, and the clip rect's y goes from -0.01 down to -1.
            yield return new WaitForSeconds(_time / 100);
            t += _time / 100;
           
           clipSkill.ClipRect = new Rect(0, -t / _time, 1, 1);
        }
        clipSkill.gameObject.SetActive(false);
        GetComponent<BoxCollider>().enabled = true;
    }


}
