/*
 * On each enable, turns modelTrans to a random Z angle from 0 to 360 degrees, if it is assigned.
 */
using UnityEngine;

public class StartRandomRotate : MonoBehaviour
{
    public Transform modelTrans;

    private void OnEnable() {
        if(modelTrans) {
            modelTrans.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 360f));
        }
    }
}
