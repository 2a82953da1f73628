/*
 * Holds the shield's SpriteRenderer; if none is assigned, Awake takes one from this object or a
 * child.
 */
using UnityEngine;

[System.Serializable]
public class ShieldBase : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    private void Awake()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }
}
