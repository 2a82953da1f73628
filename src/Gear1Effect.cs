/*
 * Supplies this block's break feedback: a 14-particle Level01 burst, skipped when no
 * StageSteamPunkInfo instance exists, and the wood_break1 and wood_hit1 sounds.
 */
using UnityEngine;

public class Gear1Effect : FloorBreakEffect
{
	public override void BrokenEffect()
	{
		if (StageSteamPunkInfo.Instance)
		{
			StageSteamPunkInfo.Instance.Level01Particle(transform.position, 14);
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
