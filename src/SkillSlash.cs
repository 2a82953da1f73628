/*
 * Moving skill hitbox that flies upward for 0.6 seconds, spending an HP budget on each Floor it
 * touches, then hands control back to the player. While active it blocks touch input, pauses
 * building spawns and can make the camera follow it. SelfDie undoes all of that, relaunches the
 * player just below the slash and destroys the object.
 */
using UnityEngine;

public class SkillSlash : MonoBehaviour
{
    /// <summary>
    /// Hides Component.transform with a cached copy set in Awake.
    /// </summary>
    [HideInInspector]
    public new Transform transform;
    public bool followCamera;
    public float speedPerSec = 30;

    /// <summary>
    /// Budget left to spend on floors; myHp stays 30 and startHp stays 0 unless SetHp is called.
    /// </summary>
    private BigInteger myHp = 30;
    private BigInteger startHp = 0;

    void Awake()
    {
        transform = GetComponent<Transform>();
    }

    void OnEnable()
    {
        UIGameManager.Instance.TouchBlockOn();
        Invoke("SelfDie", 0.6f);
        if (followCamera)
        {
            CameraFollow.Instance.targetTrans = transform;
        }
        BuildingManager.Instance.buildingSpawnPause = true;
    }

    void SelfDie()
    {
        UIGameManager.Instance.TouchBlockOff();
        if (followCamera)
        {
            CameraFollow.Instance.targetTrans = PlayerController.Instance.transform;
        }
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = 3 * Vector3.up;
        PlayerController.Instance.character.InAir();
        PlayerController.Instance.transform.position = transform.position - Vector3.up * 1.5f;
        foreach (var item in PlayerController.Instance.spriteRenderers)
        {
            item.color = new Color(1, 1, 1, 1);
        }
        PlayerController.Instance.GhostOn();
        PlayerController.Instance.Invoke("GhostOff", 1.5f);
        BuildingManager.Instance.buildingSpawnPause = false;
        GameManager.Instance.HitParticle(transform.position, Quaternion.identity);
        PlayerController.Instance.AttackFloorRayCast(1, 1);
        Destroy(gameObject);
    }

    void FixedUpdate()
    {
        transform.Translate(speedPerSec * Time.fixedDeltaTime * Vector3.up);
    }

    public void SetHp(BigInteger hp)
    {
        myHp = hp;
        startHp = hp;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        Floor floor = col.GetComponentInParent<Floor>();
        if (floor == null)
        {
            return;
        }
        // A floor costs nowHp + 1. For example, myHp 30 against nowHp 9 leaves 20 and attacks with
        // startHp. A later floor with nowHp 25 needs 26, so the slash attacks with its last 20 and
        // ends.
        if (myHp >= (floor.nowHp + 1))
        {
            myHp -= (floor.nowHp + 1);
            PlayerController.Instance.FloorAttack(floor, startHp);
        }
        else
        {
            PlayerController.Instance.FloorAttack(floor, myHp);
            SelfDie();
        }
        
    }
}
