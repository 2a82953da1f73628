/*
 * Gives a breakable floor block the Whale02 particle burst from the deep-sea stage at its
 * position, plus the shared slime-break and mushroom-hit sounds.
 */
using UnityEngine;

public class Whale2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDeepSeatInfo.Instance.Whale02Particle(transform.position, 14);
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
