/*
 * Gives a breakable floor block the forest-stage wood particle and break sound, one of three
 * randomly chosen hit sounds, and a building-down landing sound. The particle is skipped when no
 * forest stage instance exists.
 */
using System;
using UnityEngine;

public class WoodEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        if (StageForestInfo.Instance)
        {
            StageForestInfo.Instance.WoodParticle(transform.position, 22);
        }
    }

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound()
    {
        // The integer Range excludes its upper bound, so hitSoundIndex is 0, 1 or 2, each with about
        // a one-in-three chance. The hitSoundIndex != 2 exit is therefore never taken.
        int hitSoundIndex = UnityEngine.Random.Range(0, 3);
        if (hitSoundIndex == 0)
        {
            AudioManager.Instance.PlaySFX("wood_hit1");
            return;
        }
        if (hitSoundIndex == 1)
        {
            AudioManager.Instance.PlaySFX("wood_hit2");
            return;
        }
        if (hitSoundIndex != 2)
        {
            return;
        }
        AudioManager.Instance.PlaySFX("wood_hit3");
    }

    public override void OnGroundSound()
    {
        AudioManager.Instance.PlaySFX("building_down");
    }
}
