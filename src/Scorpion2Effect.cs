/*
 * When broken, asks StageDesertInfo for its second scorpion particle at this position and plays
 * the slime break sound. Hits play the mushroom hit sound.
 */
using DG.Tweening;
using UnityEngine;

public class Scorpion2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Scorpion02Particle(transform.position, 14);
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
