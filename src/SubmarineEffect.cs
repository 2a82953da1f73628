using UnityEngine;

public class SubmarineEffect : FloorBreakEffect {

	
	public override void BrokenEffect() {
		StageDeepSeatInfo.Instance.BossParticle(transform.position);
    }

    public override void BrokenSound() {
        AudioManager.Instance.PlaySFX("slime_break");
    }

    public override void HitSound() {
        AudioManager.Instance.PlaySFX("forest_mushroom_hit");
    }
}
