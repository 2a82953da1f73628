/*
 * Break effect for a desert cactus floor: the Cactus02Particle burst at the floor's position, with
 * slime break and mushroom hit sounds.
 */
using UnityEngine;


public class Cactus2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageDesertInfo.Instance.Cactus02Particle(transform.position, 14);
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
