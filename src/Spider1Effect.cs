/*
 * Break reaction that emits StageHellInfo's Type03Particle here when that stage exists. It plays
 * wood hit and break sounds, and "building_down" on ground.
 */
using UnityEngine;

public class Spider1Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageHellInfo.Instance)
        {
            StageHellInfo.Instance.Type03Particle(transform.position);
        }
    }

    public override void BrokenSound() { AudioManager.Instance.PlaySFX("wood_break1"); }
    public override void HitSound() { AudioManager.Instance.PlaySFX("wood_hit1"); }
    public override void OnGroundSound() { AudioManager.Instance.PlaySFX("building_down"); }
}
