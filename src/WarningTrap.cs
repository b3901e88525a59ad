/*
 * Pulses a warning marker, then replaces it with the stage's trap. The yoyo scale runs four 0.8 s
 * legs, 3.2 s in all. After that, After spawns a trap prefab just below the marker and destroys
 * the marker.
 */
using UnityEngine;
using DG.Tweening;
public class WarningTrap : MonoBehaviour
{
    private void Start()
    {
        transform.DOScale(0.8f, 0.8f).SetEase(Ease.Linear).SetLoops(4, LoopType.Yoyo).OnComplete(After);
    }
    private void After()
    {
        // Stages below 10 and 51 get Trap1, 10..19 and 52 get Trap2, and so on up to Trap5. Stage
        // 50 or 56 and up spawn nothing, though the marker is still destroyed.
        if (GameManager.stage < 10  || GameManager.stage == 51)
        {
            Instantiate(Resources.Load("Trap/Trap1"), transform.position+new Vector3(0,-0.35f,0), Quaternion.identity);
        }
        else if (GameManager.stage < 20 || GameManager.stage == 52)
        {
            Instantiate(Resources.Load("Trap/Trap2"), transform.position + new Vector3(0.1f, -0.2f, 0), Quaternion.identity);
        }
        else if (GameManager.stage < 30 || GameManager.stage == 53)
        {
            Instantiate(Resources.Load("Trap/Trap3"), transform.position + new Vector3(0, -0.3f, 0), Quaternion.identity);
        }
        else if (GameManager.stage < 40 || GameManager.stage == 54)
        {
            Instantiate(Resources.Load("Trap/Trap4"), transform.position + new Vector3(0, -0.3f, 0), Quaternion.identity);
        }
        else if (GameManager.stage < 50 || GameManager.stage == 55)
        {
            Instantiate(Resources.Load("Trap/Trap5"), transform.position + new Vector3(0, -0.3f, 0), Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
