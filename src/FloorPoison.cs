/*
 * A hazard block that spins as it falls. On touching a trigger it breaks with its effect and
 * sound, hurts the player and shakes the camera, unless the player is shielding. MoveSide deflects
 * it harmlessly instead, and reaching the floor line breaks it without harm.
 */
using DG.Tweening;
using UnityEngine;

public class FloorPoison : Floor
{
	[HideInInspector]
	public Rigidbody2D rigidbody2D;

	[HideInInspector]
	public Transform transform;

	private FloorBreakEffect effect;

	private Collider2D collider2D;

	private bool isDontExplosion;

	protected override void Awake()
	{
		base.Awake();
		effect = GetComponent<FloorBreakEffect>();
		transform = GetComponent<Transform>();
		rigidbody2D = GetComponent<Rigidbody2D>();
		collider2D = GetComponentInChildren<Collider2D>();
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (isDontExplosion)
		{
			return;
		}
		if (PlayerController.Instance.isShielding)
		{
			return;
		}
		// Destroy is deferred to the end of the frame, so Effect still reads this block's position
		// after the call.
		Destroy(gameObject);
		Effect();
		UIGameManager.Instance.HitCharacter();
		UIGameManager.Instance.HitBloodScreen();
		GameManager.Instance.ShakeRotateCamera();
	}

	public void MoveSide()
	{
		// Launches upward at 4 units per second while sliding to x = 2.25 or -2.25;
		// Random.Range(0, 2) returns 0 or 1, so each side is equally likely.
		rigidbody2D.velocity = Vector3.up * 4f;
		transform.DOMoveX((Random.Range(0, 2) != 0) ? 2.25f : -2.25f, 0.7f);
		isDontExplosion = true;
		collider2D.enabled = false;
		GameManager.Instance.ShieldEffect(transform.position - new Vector3(0f, spriteRenderer[0].bounds.size.y / 2f));
	}

	private void Update()
	{
		transform.Rotate(0f, 0f, 60f * Time.deltaTime);
	}

	private void FixedUpdate()
	{
		// Breaks without harming the player once the block's bottom edge drops below y = -2.9.
		if (transform.position.y - spriteRenderer[0].bounds.size.y / 2f < -2.9f)
		{
			Destroy(gameObject);
			enabled = false;
			Effect();
			GameManager.Instance.ShakeRotateCamera();
		}
	}

	private void Effect()
	{
		if (effect)
		{
			effect.BrokenEffect();
			effect.BrokenSound();
		}
	}
}
