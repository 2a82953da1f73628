/*
 * Floor break effect for mushrooms: asks StageForestInfo for a mushroom particle at this position
 * and plays the mushroom hit and slime break sounds.
 */
using UnityEngine;

public class MushroomEffect : FloorBreakEffect
{
    public override void BrokenEffect()
    {
        StageForestInfo.Instance.MushroomParticle(transform.position, 6);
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
