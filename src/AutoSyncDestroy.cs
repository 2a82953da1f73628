/*
 * Destroys its GameObject once the Animator on it or a child finishes one pass of its layer-0
 * state, after a one-frame wait for that state to start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AutoSyncDestroy : MonoBehaviour
{
    private Animator anim;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    private void OnEnable()
    {
        StartCoroutine(AutoCorou());
    }

    IEnumerator AutoCorou()
    {
        yield return null;
        while(!(anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f))
        {
            yield return null;
        }

        Destroy(gameObject);
    }
}
