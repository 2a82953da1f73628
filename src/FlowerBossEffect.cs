/*
 * Supplies this block's break feedback: a 22-particle FlowerBoss burst from StageForestInfo, and
 * the slime_break and forest_mushroom_hit sounds.
 */
using UnityEngine;

public class FlowerBossEffect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		StageForestInfo.Instance.FlowerBossParticle(transform.position, 22);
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
