/*
 * Destroys its GameObject a set time after each enable, counted in scaled time by default, or in
 * unscaled time so it still expires while the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AutoDestroy : MonoBehaviour
{
    public bool isUnscaleTime = false;
    public float duration = 0.6f;

    private void OnEnable()
    {
        if (isUnscaleTime)
            StartCoroutine("Timer");
        else
            Invoke("Die", duration);
    }

    IEnumerator Timer()
    {
        float totalTime = 0;

        while(true)
        {
           totalTime += Time.unscaledDeltaTime;

            if(totalTime >= duration)
            {
                break;
            }

            yield return null;
        }

        Destroy(gameObject);
    }
    void Die()
    {
        Destroy(gameObject);
    }
}
