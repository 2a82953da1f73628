/*
 * When broken, asks StageSkyInfo for its first rocket particle at this position and plays the
 * slime break sound. Hits play the mushroom hit sound.
 */
using DG.Tweening;
using UnityEngine;

public class RocketEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageSkyInfo.Instance.Rocket01Particle(transform.position, 14);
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
