/*
 * Overrides FloorBreakEffect's hooks to spawn an effect prefab at this position, shake the camera,
 * and play wood break and hit sounds by name.
 */
using UnityEngine;

public class DevilEffect : FloorBreakEffect
{
    [SerializeField]
    private GameObject effect;

    public override void BrokenEffect()
    {
        Instantiate(effect, transform.position, Quaternion.identity);
        GameManager.Instance.ShakePositionCamera(0.9f, 1.8f);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }
}
