/*
 * Gathers the SpriteRenderers on this object and its children into a public array at Awake.
 */
using UnityEngine;

public class MagicCircle : MonoBehaviour
{
    public SpriteRenderer[] spriteRenderers;

    void Awake()
    {
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }
}
