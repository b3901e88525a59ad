/*
 * Sets up the main menu: shows the app version, starts platform sign-in with an empty callback,
 * and clears daily mission progress and bought-item flags when the day changes. Its buttons load
 * the LoadingShop scene or spawn the Setting prefab from Resources.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class MenuController : MonoBehaviour {

    public tk2dTextMesh txtCurrentVersion;

    private void Start()
    {
        txtCurrentVersion.text = "Current version: " + Application.version;

        Social.localUser.Authenticate((bool success) =>
        {
        });

        // reset daily missions and refreshed items on a new day


        if (System.DateTime.Now.DayOfYear != GameManager._dayYear)
        {
            // Only DayOfYear is compared with the stored value, so day 45 of any year matches a
            // stored 45. Both mission arrays use the same index, so receiveMisionDaily needs at
            // least progressMisionDaily's length.
            for (int i = 0; i < GameManager.progressMisionDaily.Length; i++)
            {
                GameManager.progressMisionDaily[i] = 0;
                GameManager.receiveMisionDaily[i] = 0;
            }

            for(int j = 0; j < GameManager.itemRefresh.Length; j++)
            {
                GameManager.itemRefresh[j] = 0;
            }
        }
        
    }
    private void OnclickStart()
    {
        AudioController.Instance.SoundButtonAll();
        SceneManager.LoadScene("LoadingShop");
    }

    private void OnclickSetting()
    {
        AudioController.Instance.SoundButtonAll();
        Instantiate(Resources.Load("Menu/Setting"), Vector3.zero, Quaternion.identity);
    }
}
