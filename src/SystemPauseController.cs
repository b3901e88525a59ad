/*
 * Pause board that pops in from 0.1 scale on open and shrinks back before destroying itself on
 * continue. The sound and music buttons flip GameManager's keys between 0 and 1 and then refresh
 * the tick marks through SetTicked. Start also calls SetTicked, so the ticks match the stored
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SystemPauseController : MonoBehaviour
{
    public GameObject _UIGamePlay;
    public GameObject TickedSound,TickedMusic;
    public GameObject board;

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        // SetUpdate(true) runs this tween on unscaled time, so it still plays when Time.timeScale
        // is 0.
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).SetUpdate(true);
        SetTicked();
    }

    void OnclickContinue()
    {
        AudioController.Instance.SoundButtonAll();
        _UIGamePlay.GetComponent<UIGamePlayController>().ShowJoytick();
        // The close tween below is not set to unscaled time, so timeScale is restored first to let
        // it advance.
        Time.timeScale = 1;
        board.transform.DOScale(new Vector3(0.1f,0.1f,0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }

    void Delete()
    {
        // Called from the close tween's OnComplete, so the board finishes shrinking before the
        // object is destroyed.
        Destroy(this.gameObject);
    }

    void OnclickBackmap()
    {
        AudioController.Instance.SoundButtonAll();
        SceneManager.LoadScene("LoadingShop");
    }

    void SetTicked()
    {
        if(GameManager.key_sound == 0){
            TickedSound.SetActive(false);
        }else{
            TickedSound.SetActive(true);
        }

        if(GameManager.key_music == 0){
            TickedMusic.SetActive(false);
        }else{
            TickedMusic.SetActive(true);
        }
    }

    void OnclickSound()
    {
        AudioController.Instance.SoundButtonAll();
        // Any nonzero value counts as on and becomes 0; only 0 becomes 1.
        if(GameManager.key_sound == 0){
            GameManager.key_sound = 1;
        }else{
            GameManager.key_sound = 0;
        }
        SetTicked();
    }

    void OnclickMusic()
    {
        AudioController.Instance.SoundButtonAll();
        if(GameManager.key_music == 0){
            GameManager.key_music = 1;
        }else{
            GameManager.key_music = 0;
        }
        SetTicked();
    }
}
