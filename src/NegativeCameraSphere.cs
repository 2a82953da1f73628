/*
 * Grows two sphere transforms from zero to a target scale, one phase after the other, through a
 * chainable builder. Callers set options with SetUpdate, SetDelay, SetSecondDelay and OnCompleted,
 * and start each phase with DoScale or DoSecondScale. Each start launches a coroutine that waits
 * one frame before reading any settings, so options chained after the start in the same statement
 * still apply. Both phases follow the shared outQuad curve toward targetSize. When the second
 * phase ends, it runs the completion action and resets everything to the state OnEnable sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NegativeCameraSphere : MonoBehaviour
{
    [SerializeField]
    private Transform firstSphere;
    [SerializeField]
    private Transform secondSphere;
    
    /// <summary>
    /// Shared by both phases. DoSecondScale takes no size, so the second sphere grows to whatever
    /// DoScale last set.
    /// </summary>
    private float targetSize = 1;

    /// <summary>
    /// Reset does not clear this action, so it stays set for a later run unless it is replaced.
    /// </summary>
    private System.Action OnCompletedAction;

    private bool isUnscaleTime;
    private float delayTime;
    private float durationTime;
    
    private float secondDelayTime;
    private float secondDurationTime;

    private void OnEnable()
    {
        firstSphere.gameObject.SetActive(false);
        secondSphere.gameObject.SetActive(false);
        
        firstSphere.localScale = Vector3.zero;
        secondSphere.localScale = Vector3.zero;
        
        delayTime = 0;
        secondDelayTime = 0;
    }

    public NegativeCameraSphere SetUpdate(bool isIndependentUpdate)
    {
        isUnscaleTime = isIndependentUpdate;

        return this;
    }
    
    public NegativeCameraSphere DoScale(float size, float duration)
    {
        targetSize = size;
        durationTime = duration;

        StartCoroutine(Scale());
        
        return this;
    }

    public NegativeCameraSphere DoSecondScale(float duration)
    {
        secondDurationTime = duration;
        
        StartCoroutine(SecondScale());
        
        return this;
    }

    public NegativeCameraSphere SetDelay(float time)
    {
        delayTime = time;
        
        return this;
    }
    
    public NegativeCameraSphere SetSecondDelay(float time)
    {
        secondDelayTime = time;
        
        return this;
    }

    public NegativeCameraSphere OnCompleted(System.Action action)
    {
        OnCompletedAction = action;
        
        return this;
    }

    private IEnumerator Scale()
    {
        // This first yield defers reading the delay, time mode and duration by one frame, so
        // setters chained after DoScale take effect.
        yield return null;
        
        // A zero delay skips waiting. Unscaled mode waits in real time, so the delay still passes
        // when Time.timeScale is 0.
        if(delayTime != 0)
        {
            if (isUnscaleTime)
            {
                yield return new WaitForSecondsRealtime(delayTime);
            }
            else
            {
                yield return new WaitForSeconds(delayTime);
            }
        }
        
        

        var totalTime = 0f;
        var duration = durationTime;
        
        var ac = MyAnimationCurve.Instance.outQuad;
        
        firstSphere.gameObject.SetActive(true);
        while (true)
        {
            totalTime += isUnscaleTime? Time.unscaledDeltaTime : Time.deltaTime;
            // The curve is evaluated at the elapsed fraction of the duration. For example, with a
            // duration of 0.5 and 0.25 s elapsed, it is evaluated at 0.5 and that value scales
            // targetSize.
            float ratio = totalTime / duration;
            float realRatio = ac.Evaluate(ratio);

            float newScale = Mathf.LerpUnclamped(0, targetSize, realRatio);

            firstSphere.localScale = Vector3.one * newScale;
            // The scale is written before the end check, so the last frame applies the final scale
            // before the loop exits.
            if (totalTime >= duration)
            {
                break;
            }
            
            yield return null;
        }

        yield break;
    }
    
    private IEnumerator SecondScale()
    {
        yield return null;
        
        if(secondDelayTime != 0)
        {
            if (isUnscaleTime)
            {
                yield return new WaitForSecondsRealtime(secondDelayTime);
            }
            else
            {
                yield return new WaitForSeconds(secondDelayTime);
            }
        }
        
        var totalTime = 0f;
        var duration = secondDurationTime;
        
        secondSphere.gameObject.SetActive(true);
        
        
        var ac = MyAnimationCurve.Instance.outQuad;
        while (true)
        {
            totalTime += isUnscaleTime? Time.unscaledDeltaTime : Time.deltaTime;
            float ratio = totalTime / duration;
            float realRatio = ac.Evaluate(ratio);
            float newScale = Mathf.LerpUnclamped(0, targetSize, realRatio);
            
            secondSphere.localScale = Vector3.one * newScale;
            if (totalTime >= duration)
            {
                break;
            }
            
            yield return null;
        }

        // The completion action and Reset run only after the second phase, so a run that never
        // calls DoSecondScale leaves both spheres showing.
        if(OnCompletedAction != null)
            OnCompletedAction();
        Reset();
        yield break;
    }

    /// <summary>
    /// Hides and zeroes both spheres and clears both delays. Unity also calls a method named Reset
    /// in the editor when the component is added or reset in the Inspector.
    /// </summary>
    private void Reset()
    {
        firstSphere.gameObject.SetActive(false);
        secondSphere.gameObject.SetActive(false);
        
        firstSphere.localScale = Vector3.zero;
        secondSphere.localScale = Vector3.zero;
        
        delayTime = 0;
        secondDelayTime = 0;
    }
}
