/*
 * Builds the stage-select screen. Start restores normal time and instantiates the background
 * prefab named by GameManager.idMap under parentBG, passing it pointMid. It then shows the
 * support-item counts, and during the first tutorial it hides the back button.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectStageController : MonoBehaviour
{
    private void Start()
    {
        // A time scale of 1 lets scaled-time tweens and waits on this screen run at normal speed.
        Time.timeScale = 1f;
        this.InstanceBackgound();
        this.SetText();
        if (GameManager.Tutorial == 0)
        {
            Back.SetActive(false);
        }
    }

    private void SetText()
    {
        for (int i = 0; i < this.textMeshSupport.Length; i++)
        {
            // textMeshSupport must not be longer than GameManager.itemSupport; label i shows item
            // i's count.
            this.textMeshSupport[i].text = GameManager.itemSupport[i].ToString();
            this.textMeshSupport[i].Commit();
        }
    }

    private void InstanceBackgound()
    {
        GameObject background = (UnityEngine.Object.Instantiate(Resources.Load("SelectStage/" + GameManager.idMap)) as GameObject);
        background.transform.parent = this.parentBG.transform;
        // pointMid is handed over before the background's Start runs, so its Battle panels have a
        // parent to attach to.
        background.GetComponent<Background>().pointMid = this.pointMid;
        background.transform.localPosition = Vector3.zero;
    }

    private void OnclickBack()
    {
        AudioController.Instance.SoundButtonAll();
        SceneManager.LoadScene("MenuShop");
    }

    public Transform parentBG;

    public Transform pointMid;

    public tk2dTextMesh[] textMeshSupport;

    public GameObject Back;
}
