/*
 * Each time the object is enabled, gives a sprite renderer a random sprite from spriteList. It
 * uses the renderer on this object, or else one found in its children.
 */
using UnityEngine;

public class RandomSprite : MonoBehaviour {

    public Sprite[] spriteList;

    SpriteRenderer mySpriteRenderer;

    private void Awake()
    {
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        if(mySpriteRenderer == null)
        {
            mySpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }

    private void OnEnable()
    {
        if(spriteList.Length > 0)
        {
            // Random.Range with ints excludes its upper bound, so index runs from 0 to Length - 1.
            // An empty list leaves the current sprite.
            int index = Random.Range(0, spriteList.Length);
            mySpriteRenderer.sprite = spriteList[index];
        }
    }
}
