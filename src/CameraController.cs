/*
 * Every frame eases the camera toward the target, offset 1 unit right at z -15, covering
 * trackingSpeed*3*deltaTime (6·dt) of the gap; with no assigned target it uses the object named
 * Character.
 */
using UnityEngine;


public class CameraController : MonoBehaviour
{
    public Transform target;

    float trackingSpeed = 2f;

    void Start()
    {
        if (target == null)
        {
            target = GameObject.Find ("Character").transform;
        }
    }

    void Update()
    {
        Vector3 dest = target.position;
        dest.y = target.position.y;
        dest.z = -15f;
        dest.x = target.position.x + 1f;
        dest.y = target.position.y;
        transform.position = Vector3.Lerp(transform.position, dest, trackingSpeed * 3f * Time.deltaTime);
    }
}
