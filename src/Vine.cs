/*
 * Keeps a trigger collider disabled until EnableCollider is called. A trigger contact then hits
 * the character, flashes blood, shakes the camera and disables the collider again.
 */
using UnityEngine;

public class Vine : MonoBehaviour {
	[SerializeField]
	private Collider2D col;

	private void Awake() {
		if(col) {
			col.enabled = false;
		}
	}

	public void EnableCollider() {
		if(col) {
			col.enabled = true;
		}
	}

	public void DisableCollider() {
		if(col) {
			col.enabled = false;
		}
	}

	public void ParticlePlay() {
		float size = 0.5f;
		if(transform.parent.localScale.y >= 2) {
			size = 1;
		}
		StageForestInfo.Instance.VineParticle(transform.position, transform.up, size);
	}

	private void OnTriggerEnter2D(Collider2D col) {
		UIGameManager.Instance.HitCharacter();
		UIGameManager.Instance.HitBloodScreen();
		GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
		if(this.col) {
			this.col.enabled = false;
		}
	}
}
