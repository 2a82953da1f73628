/*
 * Break reaction for this floor: if a StageHellInfo exists it emits Level02Particle at this
 * position, and hits and breaks play wood sounds.
 */
using UnityEngine;

public class Skull2Effect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if(StageHellInfo.Instance)
        {
            StageHellInfo.Instance.Level02Particle(transform.position);
        }
    }

    public override void BrokenSound() { AudioManager.Instance.PlaySFX("wood_break1"); }
    public override void HitSound() { AudioManager.Instance.PlaySFX("wood_hit1"); }
}
