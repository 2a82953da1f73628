/*
 * When broken, the tile plays the first hell-stage particle routine at its position if stage info
 * exists, and it plays wood break and hit sounds.
 */
using UnityEngine;

public class Eye1Effect : FloorBreakEffect {

    public override void BrokenEffect() {
        if (StageHellInfo.Instance) {
            StageHellInfo.Instance.Type02Particle(transform.position, 14);
        }
    }
    public override void BrokenSound() {
        AudioManager.Instance.PlaySFX("wood_break1");
    }
    public override void HitSound() {
        AudioManager.Instance.PlaySFX("wood_hit1");
    }
}
