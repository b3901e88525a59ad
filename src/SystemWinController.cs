/*
 * Win-screen buttons reload gameplay at crrStage for replay or crrStage + 1 for next, or return to
 * the shop loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class SystemWinController : MonoBehaviour
{
    public GameObject BtnNext,btnRePlay;
    public int crrStage;

    void Start()
    {
        // No next button from stage 50 up; a Tutorial value below 2 also hides both next and
        // replay.
        if(crrStage >= 50){
            BtnNext.SetActive(false);
        }

        if(GameManager.Tutorial < 2)
        {
            BtnNext.SetActive(false);
            btnRePlay.SetActive(false);
        }
    }

    void OnclickBackMap()
    {
        AudioController.Instance.SoundButtonAll();
        SceneManager.LoadScene("LoadingShop");
    }

    void OnclickReplay()
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.stage = crrStage;
        SceneManager.LoadScene("LoadingGamePlay");
    }

    void OnclickNext()
    {
        AudioController.Instance.SoundButtonAll();
        // For example, crrStage 7 sets stage 8 before the gameplay scene loads.
        GameManager.stage = crrStage + 1;
        SceneManager.LoadScene("LoadingGamePlay");
    }
}
