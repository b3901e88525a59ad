/*
 * Each frame, pins itself to local (0,1.12,0) for type 0 or the local origin otherwise. On meeting
 * a Platform trigger, type 0 disables BoxPlayer and any other type enables it.
 */
using UnityEngine;

public class TriggerPlatform : MonoBehaviour
{
    public int type;
    public BoxCollider2D BoxPlayer;

    void Update()
    {
        if(type == 0)
        {
            transform.localPosition = new Vector3(0,1.12f,0);
        }
        else 
        {
            transform.localPosition = new Vector3(0,0,0);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.CompareTag("Platform"))
        {
            if(type == 0)
            {
                BoxPlayer.enabled = false;
            }
            else BoxPlayer.enabled = true;
        }
    }
}
