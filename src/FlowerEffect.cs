/*
 * Supplies this block's break feedback: an 8-particle Flower burst from StageForestInfo, and the
 * slime_break and forest_mushroom_hit sounds.
 */
using UnityEngine;

public class FlowerEffect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		StageForestInfo.Instance.FlowerParticle(transform.position, 8);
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
