/*
 * Spins the object around Z while isRotate is true, and Stop eases it back to no rotation.
 */
using DG.Tweening;
using UnityEngine;

public class RotateZ : MonoBehaviour {

    [HideInInspector]
    public Transform transform;

    public bool isRotate = false;

    /// <summary>
    /// Degrees per second: -360 makes one turn each second. Unscaled time keeps it spinning while
    /// Time.timeScale is 0.
    /// </summary>
    public float rotatePerSec = -360;
    public bool isUnscaleTime = true;

    private void Awake()
    {
        transform = GetComponent<Transform>();
    }

    private void Update()
    {
        if(isRotate == false)
        {
            return;
        }

        if(isUnscaleTime == true)
        {
            transform.Rotate(0, 0, rotatePerSec * Time.unscaledDeltaTime);
        }
        else
        {
            transform.Rotate(0, 0, rotatePerSec * Time.deltaTime);
        }
    }

    public void Stop()
    {
        // isRotate is cleared so Update stops rotating while the 0.5 s tween settles on identity.
        transform.DORotateQuaternion(Quaternion.identity, 0.5f).SetEase(Ease.OutBack);
        isRotate = false;
    }
}
