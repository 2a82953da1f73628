/*
 * When broken, asks StageDesertInfo for its first scorpion particle at this position and plays the
 * slime break sound. Hits play the mushroom hit sound.
 */
using DG.Tweening;
using UnityEngine;

public class ScorpionEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Scorpion01Particle(transform.position, 14);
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
