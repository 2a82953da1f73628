/*
 * A falling building of stacked floors. Awake takes the child floors when floorList is empty and
 * makes itself their building, so floorList[0], the lowest, is ready before Start. Its Rigidbody2D
 * falls onto the scene's ground (the body tagged "Ground"), its speed capped at limitVelocity as
 * Character caps the hero's; every physics step then runs Fixed_Update. A floor landing on the
 * ground plays the lowest floor's ground sound and dust and marks Character.isBuildingOnGround.
 * Reaching the hero on the ground (his trigger collider) hurts him once, unless he is shielding,
 * and marks Character.isCrossBuilding until a bounce lifts the building away or it is gone.
 * BounceBuilding throws it up, restores the starting limitVelocity and runs AfterBounce. With no
 * floor left it runs BeforeDestroy once, leaves BuildingManager and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
    public List<Floor> floorList = new List<Floor>();

    [HideInInspector] public new Rigidbody2D rigidbody2D;

    public float limitVelocity = 5f;
    float startLimitVelocity;

    const float bounceSpeed = 10f;

    bool isCrossHero;

    private void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        if (floorList.Count == 0)
        {
            floorList.AddRange(GetComponentsInChildren<Floor>());
        }
        foreach (Floor floor in floorList)
        {
            floor.myBuilding = this;
        }
        startLimitVelocity = limitVelocity;
    }

    private void Update()
    {
        if (floorList.Count > 0)
        {
            return;
        }
        BeforeDestroy();
        BuildingManager.Instance.RemoveBuilding(this);
        Destroy(gameObject);
    }

    private void FixedUpdate()
    {
        if (rigidbody2D.velocity.y < -limitVelocity)
        {
            rigidbody2D.velocity = Vector2.down * limitVelocity;
        }
        Fixed_Update();
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.rigidbody == null || !col.rigidbody.CompareTag("Ground") || floorList.Count == 0)
        {
            return;
        }
        PlayerController.Instance.character.isBuildingOnGround = true;
        floorList[0].fbe.OnGroundSound();
        Bounds bounds = floorList[0].GetComponentInChildren<Collider2D>().bounds;
        GameManager.Instance.DustGroundParticle(new Vector3(bounds.center.x, bounds.min.y, 0));
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // A building that stays on the hero (floors breaking one by one) hurts him only on arrival.
        if (isCrossHero || col.GetComponent<Character>() == null)
        {
            return;
        }
        isCrossHero = true;
        PlayerController.Instance.character.isCrossBuilding = true;
        if (!PlayerController.Instance.isShielding)
        {
            UIGameManager.Instance.HitCharacter();
            UIGameManager.Instance.HitBloodScreen();
            GameManager.Instance.ShakeRotateCamera();
        }
    }

    void LeaveHero()
    {
        if (isCrossHero)
        {
            isCrossHero = false;
            PlayerController.Instance.character.isCrossBuilding = false;
        }
    }

    private void OnDestroy()
    {
        if (isCrossHero && PlayerController.Instance != null)
        {
            LeaveHero();
        }
    }

    public void BounceBuilding(int value)
    {
        limitVelocity = startLimitVelocity;
        rigidbody2D.velocity = Vector2.up * bounceSpeed * value;
        PlayerController.Instance.character.isBuildingOnGround = false;
        LeaveHero();
        AfterBounce();
    }

    public void AllHit(BigInteger damage)
    {
        foreach (Floor floor in floorList.ToArray())
        {
            floor.Hit(damage, false, 1, false);
        }
    }

    protected virtual void BeforeDestroy()
    {
    }

    protected virtual void Fixed_Update()
    {
    }

    public virtual void AfterBounce()
    {
    }

    public virtual void AfterHit()
    {
    }
}
