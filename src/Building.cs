/*
 * A falling building of stacked floors. Awake takes the child floors when floorList is empty and
 * makes itself their building, so floorList[0] is ready before Start. Every physics step caps the
 * fall speed at limitVelocity, as Character does for the hero, keeps the lowest floor from sinking
 * below the ground line and then runs Fixed_Update. Landing plays the lowest floor's ground sound
 * and dust and marks Character.isBuildingOnGround; the first landing over the hero hurts him,
 * unless he is shielding, and marks Character.isCrossBuilding until a bounce lifts the building
 * away. BounceBuilding throws it up, restores the starting limitVelocity and runs AfterBounce.
 * With no floor left it runs BeforeDestroy once, leaves BuildingManager and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Building : MonoBehaviour
{
    public List<Floor> floorList = new List<Floor>();

    [HideInInspector] public new Rigidbody2D rigidbody2D;

    public float limitVelocity = 5f;
    float startLimitVelocity;

    /// <summary>
    /// The hero's standing height, where buildings land.
    /// </summary>
    const float groundHeight = -2.9f;
    const float bounceSpeed = 10f;

    bool isOnGround;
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

        Floor lowest = null;
        float bottom = Mathf.Infinity;
        foreach (Floor floor in floorList)
        {
            float y = floor.transform.position.y - floor.spriteRenderer[0].bounds.size.y / 2f;
            if (y < bottom)
            {
                bottom = y;
                lowest = floor;
            }
        }

        if (lowest != null && bottom <= groundHeight && rigidbody2D.velocity.y <= 0)
        {
            transform.position += Vector3.up * (groundHeight - bottom);
            rigidbody2D.velocity = Vector2.zero;
            if (!isOnGround)
            {
                Landing(lowest);
            }
        }
        else if (isOnGround && bottom > groundHeight + 0.01f)
        {
            isOnGround = false;
            PlayerController.Instance.character.isBuildingOnGround = false;
        }

        Fixed_Update();
    }

    void Landing(Floor lowest)
    {
        isOnGround = true;
        Character character = PlayerController.Instance.character;
        character.isBuildingOnGround = true;
        lowest.fbe.OnGroundSound();
        GameManager.Instance.DustGroundParticle(new Vector3(transform.position.x, groundHeight, 0));

        // The hero is under the building when he is below its lowest floor's middle; a building
        // that stays on him (floors breaking one by one) hurts him only on arrival.
        if (!isCrossHero && PlayerController.Instance.transform.position.y < lowest.transform.position.y)
        {
            isCrossHero = true;
            character.isCrossBuilding = true;
            if (!PlayerController.Instance.isShielding)
            {
                UIGameManager.Instance.HitCharacter();
                GameManager.Instance.ShakeRotateCamera();
            }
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
