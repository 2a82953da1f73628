/*
 * Sets the sprite on this object's SpriteRenderer; Awake always replaces the serialized reference
 * with GetComponent.
 */
using UnityEngine;

public class CostumePart : MonoBehaviour
{
    [SerializeField] SpriteRenderer mySpriteRenderer;

    private void Awake()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void SetCostume(Sprite sprite)
    {
        mySpriteRenderer.sprite = sprite;
    }
}
