/*
 * Spawns a WarningTrap as a child 0.3 above this object 3 s after Start, then every 10 s, until
 * GameManager.isWin is set.
 */
using UnityEngine;

public class XJController : MonoBehaviour
{
    private void Start()
    {
        Invoke("InstanceWarningTrap", 3f);
    }
    private void InstanceWarningTrap()
    {
        if (!GameManager.isWin)
        {
            var wr = Instantiate(Resources.Load("Trap/WarningTrap")) as GameObject;
            wr.transform.parent = transform;
            wr.transform.localPosition = new Vector3(0,0.3f,0);
            Invoke("InstanceWarningTrap", 10f);
        }else
        {
            CancelInvoke("InstanceWarningTrap");
        }
        
    }
}
