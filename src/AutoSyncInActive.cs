/*
 * Deactivates its GameObject when its own Animator finishes one pass of the layer-0 state; each
 * later enable restarts the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AutoSyncInActive : MonoBehaviour
{
    private Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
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

        gameObject.SetActive(false);
    }
}
