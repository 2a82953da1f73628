/*
 * Serializable Inspector data pairing a Transform with its movement speed.
 */
using UnityEngine;

[System.Serializable]
public class CloudInfo
{
    public float moveSpeed;
    public Transform myTrans;
}
