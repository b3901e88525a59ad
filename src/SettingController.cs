/*
 * Runs the settings popup. Start scales the board in and sets tick marks that mirror
 * GameManager.key_sound and key_music. Clicks toggle those flags between 0 and 1, and closing
 * scales the board out before destroying the whole popup object.
 */
using UnityEngine;
using DG.Tweening;

public class SettingController : MonoBehaviour {

    public GameObject board;
    public GameObject TickedSound;
    public GameObject TickedMusic;
    // Use this for initialization
    void Start () {
        // The board starts at 0.1 scale and tweens to 1 over 0.25 seconds; OnclickClose runs the
        // same tween in reverse.
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);

        SetTicked();
    }
    private void SetTicked()
    {
        if(GameManager.key_sound == 0)
        {
            TickedSound.SetActive(false);
        }
        else
        {
            TickedSound.SetActive(true);
        }

        if (GameManager.key_music == 0)
        {
            TickedMusic.SetActive(false);
        }
        else
        {
            TickedMusic.SetActive(true);
        }
    }

    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // Delete runs from OnComplete, so the shrink animation finishes before the object is
        // destroyed.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }

    void Delete()
    {
        Destroy(gameObject);
    }

    private void OnclickSound()
    {
        AudioController.Instance.SoundButtonAll();
        if (GameManager.key_sound == 0)
        {
            GameManager.key_sound = 1;
        }
        else
        {
            GameManager.key_sound = 0;
        }
        SetTicked();
    }

    private void OnclickMusic()
    {
        AudioController.Instance.SoundButtonAll();
        if (GameManager.key_music == 0)
        {
            GameManager.key_music = 1;
        }
        else
        {
            GameManager.key_music = 0;
        }
        SetTicked();
    }
}
