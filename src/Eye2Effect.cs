/*
 * This tile uses the same wood sounds as the first eye tile but the second particle routine, and
 * it skips the particles when no hell stage info instance exists.
 */
using UnityEngine;

public class Eye2Effect : FloorBreakEffect {

    public override void BrokenEffect()
    {
        if (StageHellInfo.Instance)
        {
            StageHellInfo.Instance.Type02Particle2(transform.position, 14);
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
}
