/*
 * Break effect for a sky cloud floor: the Cloud02Particle burst from the sky stage info, with
 * slime and mushroom sounds.
 */
using UnityEngine;


public class Cloud2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.Cloud02Particle(transform.position, 14);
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
