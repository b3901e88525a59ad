/*
 * Counts consecutive hits and shows the count. It raises mission progress slots 29 to 32 to the
 * best combo so far, and after timeHide seconds with no hit it resets the count and hides itself.
 */
using UnityEngine;

public class ComBoController : MonoBehaviour
{
    public tk2dTextMesh textMeshCombo;
    public float timeHide = 2f;
    int countCombo;

    public void ComBoIncrease()
    {
        countCombo++;
        textMeshCombo.text = countCombo + " Combo";
        textMeshCombo.Commit();
        for (int i = 29; i < 33; i++)
        {
            if (GameManager.progressMision[i] < countCombo)
            {
                GameManager.progressMision[i] = countCombo;
            }
        }
        // Each hit restarts the hide timer.
        CancelInvoke("HideCombo");
        Invoke("HideCombo", timeHide);
    }

    void HideCombo()
    {
        countCombo = 0;
        gameObject.SetActive(false);
    }
}
