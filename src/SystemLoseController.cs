/*
 * Lose-screen buttons play the button sound and load a loading scene; Start hides replay while
 * GameManager.Tutorial is below 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemLoseController : MonoBehaviour
{
    public GameObject btnreplay;
    void Start()
    {
        if(GameManager.Tutorial < 2)
        {
            btnreplay.SetActive(false);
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
        SceneManager.LoadScene("LoadingGamePlay");
    }
}
