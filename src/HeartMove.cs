/*
 * Animates a heart toward a target. SetTarget stores the target and starts a coroutine. The
 * coroutine pops the heart in and gives it a small bounce. It then glides the heart from its
 * starting spot to the target along animationCurve over the given duration, and destroys the heart
 * on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HeartMove : MonoBehaviour
{
    private Transform target;
    public AnimationCurve animationCurve;

    public void SetTarget(Transform trans, float duration)
    {
        target = trans;
        StartCoroutine(UpdateCorou(duration));
    }

    IEnumerator UpdateCorou(float duration)
    {

        transform.localScale = Vector3.zero;
        float totalTime = 0;
        Vector3 myPos = transform.position;
        transform.DOScale(1, 0.4f);
        // The 0.6 s wait outlasts the 0.4 s scale-in, so the heart rests briefly before bouncing.
        yield return new WaitForSeconds(0.6f);
        transform.DOScale(1.1f, 0.08f);
        yield return new WaitForSeconds(0.08f);
        transform.DOScale(1, 0.07f);
        yield return new WaitForSeconds(0.07f);

        while (true)
        {
            float ratio = totalTime / duration;
            ratio = animationCurve.Evaluate(ratio);
            // The target's position is read every frame, so a moving target is followed. With
            // duration 2 and a linear curve, the heart is halfway there after 1 s.
            transform.position = Vector3.Lerp(myPos, target.position, ratio);
            totalTime += Time.deltaTime;

            // The heart is destroyed only once the curve output reaches 1.
            if (ratio >= 1)
            {
                Destroy(gameObject);
            }
            
            yield return null;
        }
    }
}
