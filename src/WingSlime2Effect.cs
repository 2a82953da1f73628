/*
 * Gives a breakable floor block the WingSlime02 particle burst from the sky stage, plus the
 * slime-break and mushroom-hit sounds.
 */
using UnityEngine;

public class WingSlime2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.WingSlime02Particle(transform.position, 14);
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
