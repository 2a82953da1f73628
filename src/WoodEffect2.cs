/*
 * Gives a breakable floor block the second forest wood particle and the wood break sound, but
 * always the first hit sound, plus a building-down landing sound.
 */
using UnityEngine;

public class WoodEffect2 : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
        {
            StageForestInfo.Instance.WoodParticle2(transform.position, 22);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
