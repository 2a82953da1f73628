/*
 * Plays a reward burst for diamonds or coins. GetDiamond or GetCoin blocks touches and spawns 18
 * to 23 copies of imageSrc at random spots on the parent canvas. Each copy pops in after a random
 * delay and is queued in moveList. DoMove waits for the pop-ins to finish and then sends every
 * queued icon to its counter. Once the icons have arrived, it lifts the touch block and empties
 * the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetItemDirection : MonoBehaviour
{
    [SerializeField]
    GameObject imageSrc;
    [SerializeField]
    Sprite diamondSprite;
    [SerializeField]
    Sprite coinSprite;
    [SerializeField]
    Transform diamondTarget;
    [SerializeField]
    Transform coinTarget;
    /// <summary>
    /// Shared by every burst and cleared only at the end of DoMove.
    /// </summary>
    List<GetItemDirectionMove> moveList = new List<GetItemDirectionMove>();

    public void GetDiamond()
    {
        if(UIMainManager.Instance){
            UIMainManager.Instance.TouchBlockOn();
        }
        Canvas canvas = GetComponentInParent<Canvas>();
        RectTransform canvasRect = canvas.transform as RectTransform;


        int count = Random.Range(18, 24);

        for (int i = 0; i < count; i++)
        {
            var move = GenerateNewImage();
            // A 1080 by 1920 canvas gives positions from 0 to 1080 horizontally and 0 to 1920
            // vertically from the anchor.
            move.rectTransform.anchoredPosition = new Vector2(Random.Range(0, canvasRect.sizeDelta.x), Random.Range(0, canvasRect.sizeDelta.y));
            move.Boing(Random.Range(0, 0.4f));
            move.SetTarget(diamondTarget);
            move.SetSprite(diamondSprite);

            moveList.Add(move);
        }

        StartCoroutine(DoMove());
    }

    public void GetCoin()
    {
         if(UIMainManager.Instance){
            UIMainManager.Instance.TouchBlockOn();
        }
        Canvas canvas = GetComponentInParent<Canvas>();
        RectTransform canvasRect = canvas.transform as RectTransform;


        int count = Random.Range(18, 24);

        for (int i = 0; i < count; i++)
        {
            var move = GenerateNewImage();
            move.rectTransform.anchoredPosition = new Vector2(Random.Range(0, canvasRect.sizeDelta.x), Random.Range(0, canvasRect.sizeDelta.y));
            move.Boing(Random.Range(0, 0.4f));
            move.SetTarget(coinTarget);
            move.SetSprite(coinSprite);

            moveList.Add(move);
        }

        StartCoroutine(DoMove());
    }

    IEnumerator DoMove()
    {
        // The longest pop-in is a 0.4 s delay plus 0.2 s of scaling, which ends at 0.6 s, so every
        // icon is fully shown before any icon moves.
        yield return new WaitForSeconds(0.8f);

        foreach (var item in moveList)
        {
            item.Move();
        }

        // The longest flight is a 0.8 s delay plus 0.7 s of travel, which ends at 1.5 s, so every
        // icon has arrived before touches come back.
        yield return new WaitForSeconds(1.6f);
        if(UIMainManager.Instance){
            UIMainManager.Instance.TouchBlockOff();
        }
        moveList.Clear();
    }

    GetItemDirectionMove GenerateNewImage()
    {
        var obj = Instantiate(imageSrc, transform);

        return obj.GetComponent<GetItemDirectionMove>();
    }

}
