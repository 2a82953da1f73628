/*
 * Runs a boss that slams each time its health reaches targetRatio. It tweens up to targetY playing
 * an Attack animation, then drops at -50. AfterBounce ends the slam, returns to Idle and lowers
 * the threshold in 0.15 steps past current health. Destruction pays 65 to 74 diamonds.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class BuildingBossTrain : Building
{
    bool isStop;
    float prevGravityScale;

    float targetY = 7f;
    float targetRatio = 0.9f;
    float decreaseTargetRatio = 0.15f;

    bool isSkilling;
    bool isDropDown;
    bool isDownSkill;

    Animator anim;

    private void Start()
    {
        // floorList must hold its first floor, with an Animator in its children, before Start
        // runs.
        anim = floorList[0].GetComponentInChildren<Animator>();
    }

    protected override void BeforeDestroy()
    {
        int rand = Random.Range(65, 75);
        PlayerInfo.Instance.AddDiamond(rand, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(rand);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }

    protected override void Fixed_Update()
    {

    }

    public override void AfterBounce()
    {

        if (!isDownSkill) return;

        /// 처음 튕겨진 후
        if (!isDropDown)
        {
            // A bounce during the hover phase freezes the body at targetY until the drop starts.
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        /// 내려간 후 튕겨짐
        else
        {
            isDropDown = false;
            isSkilling = false;
            float ratio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;
            if (ratio < targetRatio)
            {
                // Example: at 0.7 health the threshold moves from 0.9 to 0.75, then to 0.6.
                targetRatio -= decreaseTargetRatio;
                while (ratio < targetRatio)
                {
                    Debug.Log(targetRatio);
                    targetRatio -= decreaseTargetRatio;
                }
            }
            transform.DOMoveY(targetY, 0.6f);
            isDownSkill = false;
            anim.CrossFade("Idle", 0.3f);
        }
    }

    IEnumerator DeleteGravityVelocity()
    {
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.4f);
        yield return null;
    }

    public override void AfterHit()
    {
        if (floorList.Count > 0)
            if (!isSkilling)
            {
                Debug.Log("여기에 또 들어오면 안됨");
                float ratio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;
                if (ratio <= targetRatio)
                {
                    PatternStart();
                }
            }
    }

    void PatternStart()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so isSkilling is set
        // before AfterHit can be called again.
        StartCoroutine(PatternCoroutine());
    }

    IEnumerator PatternCoroutine()
    {
        isDownSkill = true;
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);

        anim.CrossFade("Attack", 0.3f);

        yield return new WaitForSeconds(1.1f);

        // Kinematic bodies move by velocity, so this small push starts the descent; after 0.3 s
        // the body turns dynamic and is launched at -50 with limitVelocity matched.
        rigidbody2D.velocity = Vector3.up * -0.2f;

        yield return new WaitForSeconds(0.3f);
        isDropDown = true;
        rigidbody2D.isKinematic = false;

        limitVelocity = 50f;
        rigidbody2D.velocity = Vector3.up * -50;
    }
}
