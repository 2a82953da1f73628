/*
 * Runs a boss whose falling health triggers patterns. The first threshold it crosses starts a
 * phase that fades its first two sprite renderers and later restores them, and every later
 * crossing starts a slam. AfterHit compares the health percentage with targetRatio. The slam lifts
 * the body and hurls it down, and AfterBounce ends it by lowering targetRatio below current
 * health.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class BuildingBossSphinx : Building
{
    bool isStop;
    float prevGravityScale;


    [SerializeField] Sprite originalSphinxSprite;
    [SerializeField] Sprite goldSphinxSprite;
    [SerializeField] Sprite invinsibleSphinxSprite;
    
    float targetY = 7f;
    float targetRatio = 0.9f;
    float decreaseTargetRatio = 0.2f;

    bool isSkilling;
    bool isInvincible;
    bool isDropDown;
    bool isDownSkill;

    private void Start()
    {

    }

    protected override void BeforeDestroy()
    {
        // Integer Random.Range excludes the upper bound, so the payout is 55 to 64 diamonds.
        int rand = Random.Range(55, 65);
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
            // A bounce while hovering before the drop freezes the body so it stays at targetY.
            rigidbody2D.isKinematic = true;
            rigidbody2D.velocity = Vector2.zero;
            return;
        }
        /// 내려간 후 튕겨짐
        else
        {
            isDropDown = false;
            isSkilling = false;
            // Health becomes a whole-percent fraction, e.g. 87 percent left gives 0.87.
            float ratio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;
            if(ratio < targetRatio)
            {
                // Lowers the threshold until it is at or below current health, e.g. 0.62 moves 0.9
                // to 0.7 then 0.5, so one heavy hit cannot queue several slams.
                targetRatio -= decreaseTargetRatio;
                while (ratio < targetRatio)
                {
                    Debug.Log(targetRatio);
                    targetRatio -= decreaseTargetRatio;
                }
            }
            transform.DOMoveY(targetY, 0.6f);
            isDownSkill = false;
            floorList[0].spriteRenderer[2].DOColor(new Color(1, 1, 1, 0), 0.3f);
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
        if(floorList.Count>0)
        if(!isSkilling)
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
        // isInvincible is never cleared, so the renderer phase runs only once and later thresholds
        // always choose the slam.
        if (!isInvincible)
        {
            StartCoroutine(PatternInvincibleCoroutine());
        }
        else
        {
            StartCoroutine(PatternCoroutine());
        }
    }

    IEnumerator PatternCoroutine()
    {
        isDownSkill = true;
        isSkilling = true;
        rigidbody2D.isKinematic = true;
        transform.DOMoveY(targetY, 0.6f);
        floorList[0].spriteRenderer[2].DOColor(new Color(1, 1, 1, 1), 0.3f).SetDelay(0.8f);

        yield return new WaitForSeconds(1.1f);

        // A kinematic body still moves by its velocity, so this small push starts the descent
        // before physics takes over.
        rigidbody2D.velocity = Vector3.up * -0.2f;

        yield return new WaitForSeconds(0.3f);
        isDropDown = true;
        rigidbody2D.isKinematic = false;

        // limitVelocity is raised so the -50 launch is kept; isDropDown tells AfterBounce that the
        // next bounce ends the slam.
        limitVelocity = 50f;
        rigidbody2D.velocity = Vector3.up * -50;
    }

    IEnumerator PatternInvincibleCoroutine()
    {
        isInvincible = true;
        isSkilling = true;
        isInvincible = true;
        Debug.Log("스킬 시작함");
        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.isKinematic = true;

        floorList[0].spriteRenderer[0].DOColor(new Color(1, 1, 1, 0), 0.8f).SetDelay(0.7f);
        floorList[0].spriteRenderer[1].DOColor(new Color(1, 1, 1, 0.5f), 0.8f).SetDelay(0.7f);
 
        yield return new WaitForSeconds(2f);
        rigidbody2D.isKinematic = false;
        // targetRatio is unchanged here, so once isSkilling clears the next hit can start a slam
        // while this coroutine still waits.
        isSkilling = false;

        yield return new WaitForSeconds(7f);

        // Waits for a running slam to finish, hovering or dropping, since both coroutines tween the
        // body and switch isKinematic.
        yield return new WaitUntil(()=>!isDownSkill);
        isSkilling = true;
        transform.DOMoveY(targetY, 0.6f);
        rigidbody2D.isKinematic = true;
        rigidbody2D.velocity = Vector2.zero;

        floorList[0].spriteRenderer[0].DOColor(new Color(1, 1, 1, 1), 0.8f).SetDelay(0.7f);
        floorList[0].spriteRenderer[1].DOColor(new Color(1, 1, 1, 0), 0.8f).SetDelay(0.7f);

        yield return new WaitForSeconds(2f);
        rigidbody2D.isKinematic = false;
        isSkilling = false;
    }
}
