/*
 * Controls one map button on the world map. It unlocks from stage progress, pulses while it holds
 * the current stage, and on click stores its map ID and loads the stage selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MapController : MonoBehaviour
{
    public tk2dSprite spriteLOCK;
    public int idMap = 0;
    // Start is called before the first frame update
    void Start()
    {
        // Each map spans ten stages. For example, idMap 2 unlocks when key_stage is 20 or more,
        // and pulses only while key_stage is 20 to 29.
        if(GameManager.key_stage >= idMap * 10)
        {
            spriteLOCK.SetSprite("UnLock");
            // Locked maps have their collider disabled.
            GetComponent<BoxCollider>().enabled =  true;
        }
        else
        {
            spriteLOCK.SetSprite("Lock");
            GetComponent<BoxCollider>().enabled = false;
        }
        if(GameManager.key_stage < (idMap + 1) * 10 && GameManager.key_stage >=idMap * 10 )
        {
            StartCoroutine(AfterScale());
        }
    }

    private void After()
    {
        StartCoroutine(AfterScale());
    }

    IEnumerator AfterScale()
    {
        yield return new WaitForSeconds(0.6f);
        transform.DOScaleX(0.95f, 0.15f).SetEase(Ease.OutBounce).SetLoops(6, LoopType.Yoyo);
        // Six yoyo loops end at the starting scale. The Y tween's OnComplete restarts this
        // coroutine, so the pulse repeats after each 0.6 s pause.
        transform.DOScaleY(1.1f, 0.15f).SetEase(Ease.OutBounce).OnComplete(After).SetLoops(6, LoopType.Yoyo);
    }
    private void OnclickMySeft()
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.idMap = idMap;
        SceneManager.LoadScene("SelectStage");
    }
    private void OnclickMapEndLess()
    {
        AudioController.Instance.SoundButtonAll();
        // Endless mode sets stage 50 and goes straight to the gameplay loading scene, skipping
        // stage selection.
        GameManager.stage = 50;
        SceneManager.LoadScene("LoadingGamePlay");
    }
}
