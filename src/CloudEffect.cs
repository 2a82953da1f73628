/*
 * Breakable floor effect that, on break, calls the sky stage's Cloud01Particle at this object's
 * position, and plays fixed hit and break sounds.
 */
using UnityEngine;

public class CloudEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.Cloud01Particle(transform.position, 14);
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
