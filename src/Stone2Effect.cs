/*
 * Floor-piece break hooks. Breaking emits StageHellInfo's Type01Particle2 here when that stage
 * exists, and break and hit play wood sounds.
 */
using UnityEngine;

public class Stone2Effect : FloorBreakEffect {

	
	public override void BrokenEffect() {
		if (StageHellInfo.Instance)
			StageHellInfo.Instance.Type01Particle2(transform.position);
    }

    public override void BrokenSound() {
        AudioManager.Instance.PlaySFX("wood_break1");
    }

    public override void HitSound() {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }
}
