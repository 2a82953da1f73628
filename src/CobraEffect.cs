/*
 * Breakable floor effect that, on break, calls the desert stage's Cobra01Particle at this object's
 * position, and plays fixed sounds for hitting, breaking and landing.
 */
using UnityEngine;
public class CobraEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // With no StageDesertInfo instance no particles spawn, but the sound overrides still play.
        if (StageDesertInfo.Instance)
        {
            StageDesertInfo.Instance.Cobra01Particle(transform.position, 14);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
