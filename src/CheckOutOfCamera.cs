/*
 * Deactivates its object once it drifts more than 200 pixels past any main-camera screen edge,
 * checking every checkIntervalTime seconds; re-enabling restarts the check.
 */
using UnityEngine;
using System.Collections;


public class CheckOutOfCamera : MonoBehaviour
{
    public float checkIntervalTime = 1f;

    void OnEnable()
    {
        StartCoroutine(CheckDownCamera());
    }

    IEnumerator CheckDownCamera()
    {
        WaitForSeconds wait = new WaitForSeconds(checkIntervalTime);
        yield return wait;
        Camera camera = Camera.main;
        Transform trans = transform;

        while (true)
        {
            Vector2 screenPos = camera.WorldToScreenPoint(trans.position);
            // On a 1080-pixel-high screen, for example, the object survives for screen y from -200
            // up to 1280.
            if (screenPos.y + 200f < 0f) {
                gameObject.SetActive(false);
            } else if (screenPos.y - 200f > camera.pixelHeight) {
                gameObject.SetActive(false);
            } else if (screenPos.x + 200f < 0f) {
                gameObject.SetActive(false);
            } else if (screenPos.x - 200f > camera.pixelWidth) {
                gameObject.SetActive(false);
            }

            yield return wait;
        }
    }
}
