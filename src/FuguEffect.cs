/*
 * Supplies this block's break feedback: a 14-particle Fugu01 burst from StageDeepSeatInfo, and the
 * slime_break and forest_mushroom_hit sounds.
 */
using UnityEngine;

public class FuguEffect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		StageDeepSeatInfo.Instance.Fugu01Particle(transform.position, 14);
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
