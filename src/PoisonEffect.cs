/*
 * When a block breaks, spawns the tempParticle prefab at the block's position with no rotation and
 * plays the poison explosion sound. Hits play nothing.
 */
using DG.Tweening;
using UnityEngine;

public class PoisonEffect : FloorBreakEffect {
	[SerializeField]
	private GameObject tempParticle;
	
	public override void BrokenEffect()
	{
		Instantiate(tempParticle, transform.position, Quaternion.identity);
	}

    public override void BrokenSound()
    {
        AudioManager.Instance.PlaySFX("poison_explosion");
    }

    public override void HitSound()
    {
        
    }
}
