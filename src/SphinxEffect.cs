/*
 * Break reaction that emits StageDesertInfo's BossParticle here with 22 particles when that stage
 * exists. It also plays "building_down" as its on-ground sound.
 */
using UnityEngine;

public class SphinxEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageDesertInfo.Instance)
        {
            StageDesertInfo.Instance.BossParticle(transform.position, 22);
        }
    }

    public override void BrokenSound() { AudioManager.Instance.PlaySFX("slime_break"); }
    public override void HitSound() { AudioManager.Instance.PlaySFX("forest_mushroom_hit"); }
    public override void OnGroundSound() { AudioManager.Instance.PlaySFX("building_down"); }
}
