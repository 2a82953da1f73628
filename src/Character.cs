/*
 * Moves the player body between a kinematic trigger state on the ground and a physics-driven jump.
 * Jump sets isJump and runs JumpCorou, which either cancels the jump when crossing a building or
 * applies the impulse, fires jumpAction and fills the jump gauge. FixedUpdate lands the body by
 * snapping it to a fixed floor height and restoring kinematic trigger mode. Colliding bodies lend
 * their gravity scale for a short while, and DownBounce drives the player down without the
 * fall-speed cap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Character : MonoBehaviour
{
    Animator anim;
   

    [HideInInspector] public new Transform transform;
    [HideInInspector] public new Rigidbody2D rigidbody2D;
    [HideInInspector] public new Collider2D collider2D;

    public bool isCrossBuilding;
    public bool isBuildingOnGround;

    public bool isJump { get; private set; }

    public bool isShield { get; private set; }

   
    public float limitVelocity = 5f;

    const float floorHeight = -2.9f;

    public float jumpForcePower = 1500f;
    public float downForcePower = 500f;

    public System.Action jumpAction;

    [SerializeField] GameObject jumpParticleSrc;

    [HideInInspector] public bool isShieldSuccess;

    private void Awake()
    {
        anim = GetComponentInChildren<Animator>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        collider2D = GetComponent<Collider2D>();
        transform = GetComponent<Transform>();

        isJump = false;
        isShield = false;

        collider2D.isTrigger = true;
    }

    public void Attack()
    {
        anim.SetTrigger("Attack");

        int rand = Random.Range(0, 2);
        switch (rand)
        {
            case 0:
                AudioManager.Instance.PlaySFX("player_weapon1");
                break;
            case 1:
                AudioManager.Instance.PlaySFX("player_weapon2");
                break;
        }
    }

    /// <summary>
    /// Suppresses the landing sound the first time FixedUpdate finds the body below floor height.
    /// </summary>
    bool landingFirstTimeDontSound = true;

    public void Jump()
    {
        if (isJump)
        {
            return;
        }

        isJump = true;

        anim.SetTrigger("Jump");
        anim.SetBool("isJump", isJump);
        anim.SetBool("JumpReady", false);

        StartCoroutine(JumpCorou());

        
    }
    bool velocityZero;
    public void JumpReady()
    {
        if (isJump)
        {
            return;
        }
      
        anim.SetBool("JumpReady", true);


        CameraFollow.Instance.CameraZoomIn();


    }

    IEnumerator JumpCorou()
    {

        CameraFollow.Instance.CameraIdentity();
        // Crossing a building clears the jump flag right away, so no force is applied and Jump can
        // be called again.
        if (isCrossBuilding)
        { 
            // 건물 가로지르는 jump 입니다.
            anim.ResetTrigger("Jump");
            anim.Play("Idle");

            isJump = false;
            anim.SetBool("isJump", isJump);


        }
        else
        { 
            // 일반 jump
            AudioManager.Instance.PlaySFX("player_jump");

            Instantiate(jumpParticleSrc, transform.position, Quaternion.identity);

            
            anim.ResetTrigger("Jump");
            

            // Leaving trigger and kinematic mode lets physics move the body and collide with
            // buildings; landing restores both.
            collider2D.isTrigger = false;
            rigidbody2D.isKinematic = false;
            rigidbody2D.AddForce(Vector2.up * jumpForcePower, ForceMode2D.Impulse);

            
            if (jumpAction != null)
            {
                jumpAction();
            }

            // Each real jump adds one to the gauge, and the slider shows gauge/max, so 3 of 10
            // fills 0.3; reaching max exactly turns the slide on.
            ++PlayerController.Instance.jumpGauge;
            UIGameManager.Instance.jumpSlideCustomButton.SlideFillAmount((float)PlayerController.Instance.jumpGauge / PlayerController.Instance.jumpMaxGauge);
            if (PlayerController.Instance.jumpGauge == PlayerController.Instance.jumpMaxGauge)
            {
                UIGameManager.Instance.jumpSlideCustomButton.SlideOn();
            }
        }

        yield return null;
    }
    public void InAir()
    {
        isJump = true;

        anim.SetTrigger("Jump");
        anim.SetBool("isJump", isJump);
        anim.SetBool("JumpReady", false);
    }
    public void ShieldOn()
    {
        isShield = true;
        anim.SetBool("Shield", isShield);
      
    }

    public void ShieldOff()
    {
        isShield = false;
        anim.SetBool("Shield", isShield);
    }

 

    void FixedUpdate()
    {
        // Caps fall speed at limitVelocity (5 by default), except while a shield bounce is active.
        if (rigidbody2D.velocity.y < -limitVelocity && !isShieldSuccess)
        {
            rigidbody2D.velocity = Vector2.down * limitVelocity;
        }

        // Landing resets gravity and velocity and snaps the body to the floor, so the next Jump
        // impulse starts from rest; it also clears the jump and bounce flags.
        if (transform.position.y < floorHeight)
        {
            if (!landingFirstTimeDontSound)
            {
                AudioManager.Instance.PlaySFX("player_land");
            } else
            {
                landingFirstTimeDontSound = false;
            }
            rigidbody2D.gravityScale = 1f;
            rigidbody2D.velocity = Vector2.zero;
            rigidbody2D.isKinematic = true;

            Vector3 pos = transform.position;
            pos.y = floorHeight;
            transform.position = pos;
            anim.ResetTrigger("Jump");
            anim.Play("Landing");

            Instantiate(jumpParticleSrc, transform.position, Quaternion.identity);

            isJump = false;
            anim.SetBool("isJump", isJump);
            collider2D.isTrigger = true;
            isShieldSuccess = false;
        }
    }

    public void DownBounce()
    {
        // Marks the bounce so that FixedUpdate's speed cap does not cancel the downward impulse;
        // landing clears the mark.
        isShieldSuccess = true;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(Vector3.down * downForcePower, ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Falls faster than -15 keep their speed; otherwise the player stops and, against a body
        // with gravity scale above 0.4, takes on that scale for a while.
        if (rigidbody2D.velocity.y < -15f)
        {
            return;
        }
        float velocityY = rigidbody2D.velocity.y;
        rigidbody2D.velocity = Vector3.zero; 
        if (col.rigidbody.gravityScale > 0.4f) {
            rigidbody2D.gravityScale = col.rigidbody.gravityScale;
        }

        // Delay before gravity resets to 1, interpolated from 0.4 s at upward speed 20 to 0.7 s at
        // speed 0 and below.
        float velocityRatio = Mathf.InverseLerp(20f, 0f, velocityY);
        float waitGravity = Mathf.Lerp(0.4f, 0.7f, velocityRatio);

        // Restarting the timer means repeated collisions extend the borrowed gravity instead of
        // stacking resets.
        if (IsInvoking("Velocity")) {
            CancelInvoke("Velocity");
        }
        Invoke("Velocity", waitGravity);
    }

    public void Velocity()
    {
        if (IsInvoking("Velocity"))
        {
            CancelInvoke("Velocity");
        }
        rigidbody2D.gravityScale = 1f;
    }

    public void CharacterDance()
    {
        anim.Play("Dance");
    }
}
