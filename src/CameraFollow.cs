/*
 * Eases the camera's x toward the target, clamped to minX to maxX, while y and z stay where they
 * started. ShakeCamera1 adds 0.3 seconds of jitter. Change freezes the following, and Finish
 * resumes it and stops any shake.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float minX = 0f;
    public float maxX = 5.5f;
    public float speed = 5f;
    bool isLock;
    float timeShake;
    /// <summary>
    /// This is the position before shake, so jitter offsets never build up.
    /// </summary>
    Vector3 posCamera;

    void Start()
    {
        posCamera = transform.position;
    }

    void Update()
    {
        if (!isLock)
        {
            posCamera.x = Mathf.Lerp(posCamera.x, Mathf.Clamp(target.position.x, minX, maxX), speed * Time.deltaTime);
        }
        Vector3 pos = posCamera;
        if (timeShake > 0)
        {
            timeShake -= Time.deltaTime;
            pos += new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
        }
        transform.position = pos;
    }

    public void Change()
    {
        isLock = true;
    }

    public void ShakeCamera1()
    {
        timeShake = 0.3f;
    }

    public void Finish()
    {
        isLock = false;
        timeShake = 0;
    }
}
