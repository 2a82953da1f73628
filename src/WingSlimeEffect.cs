/*
 * Gives a breakable floor block the WingSlime01 sky-stage particle, slime-break and mushroom-hit
 * sounds, and a building-down sound when it lands.
 */
using UnityEngine;

public class WingSlimeEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        // If no sky-stage instance exists, the particle is skipped but the sounds still play.
        if (StageSkyInfo.Instance)
        {
            StageSkyInfo.Instance.WingSlime01Particle(transform.position, 14);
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
