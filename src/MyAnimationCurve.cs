/*
 * Scene-persistent singleton holding animation curves set in the Inspector. The first instance
 * survives scene loads, and any later copy destroys itself.
 */
using UnityEngine;

public class MyAnimationCurve : MonoBehaviour
{
    public static MyAnimationCurve Instance;

    public AnimationCurve outQuad;
    public AnimationCurve inQuad;
    public AnimationCurve outBack;
    public AnimationCurve inBack;

    public AnimationCurve myCustomize;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
