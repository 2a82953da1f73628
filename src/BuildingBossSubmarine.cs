/*
 * Runs a boss that reacts each time its health falls to targetRatio: it rises on a velocity ramp,
 * hovers and releases three poison bombs one after another, then lowers the threshold past current
 * health and hands the body back to physics. isSkilling is set before the coroutine starts and
 * cleared at its end, so hits during the pattern start nothing new.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;


public class BuildingBossSubmarine : Building
{
    bool isStop;

    float prevGravityScale;

    bool isSkilling;

    [SerializeField] GameObject poisonBuildSrc;
    [SerializeField] Transform spawnPosTrans;

    float targetRatio = 0.85f;
    float decreaseTargetRatio = 0.25f;

    void PatternBomb(out Transform bombTrans)
    {
        // Each bomb spawns at zero scale and kinematic, hanging at spawnPosTrans until the pattern
        // releases it; its gravity scale only acts after release.
        GameObject bomb = Instantiate(poisonBuildSrc, spawnPosTrans.position, Quaternion.identity);
        bomb.transform.localScale = Vector3.zero;

        FloorPoison poison = bomb.GetComponent<FloorPoison>();
        poison.GetComponent<Rigidbody2D>().isKinematic = true;
        poison.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        poison.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        bombTrans = bomb.transform;
    }
    protected override void BeforeDestroy()
    {
        // Pays 35 to 44 diamonds; the integer upper bound is exclusive.
        int rand = Random.Range(35, 45);
        PlayerInfo.Instance.AddDiamond(rand, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);
        UIGameManager.Instance.GetDiamond(rand);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }

    public override void AfterHit()
    {
        if (floorList.Count > 0)
            if (!isSkilling)
            {
                float ratio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;
                if (ratio <= targetRatio)
                {
                    PatternStart();
                }
            }
    }

    void PatternStart()
    {
        isSkilling = true;
        StartCoroutine(PatternCoroutine());
    }
    IEnumerator PatternCoroutine()
    {
        // Gravity is saved and zeroed for the pattern and restored at its end.
        prevGravityScale = rigidbody2D.gravityScale;
        rigidbody2D.gravityScale = 0;

        float start = rigidbody2D.velocity.y;
        float end = 20f;
        float totalTime = 0;
        float duration = 0.2f;

        rigidbody2D.isKinematic = true;

        WaitForFixedUpdate wait = new WaitForFixedUpdate();
        // Ramps vertical speed from its current value to 20 over 0.2 s in fixed steps, e.g. ten
        // steps at a 0.02 s fixed timestep; the kinematic body moves by this velocity.
        while (true)
        {
            totalTime += Time.fixedDeltaTime;
            float ratio = Mathf.Clamp01(totalTime / duration);

            rigidbody2D.velocity = new Vector2(0, Mathf.Lerp(start, end, ratio));

            if (ratio >= 1) break;
            yield return wait;
        }
        rigidbody2D.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < 3; i++)
        {
            Transform bombTrans;
            PatternBomb(out bombTrans);
            bombTrans.DOScale(1, 0.4f);
            yield return new WaitForSeconds(1.2f);
            // Unity's null check is true for a destroyed object, so a bomb destroyed while growing
            // is skipped. Each bomb takes 2 s, so three take 6 s.
            if (bombTrans != null)
                bombTrans.GetComponent<Rigidbody2D>().isKinematic = false;
            yield return new WaitForSeconds(0.8f);
        }

        float hpRatio = ((floorList[0].nowHp * 100) / floorList[0].maxHp).IntValue() / 100f;

        // Example: at 0.5 health the threshold goes from 0.85 to 0.6, then to 0.35, one frame per
        // step.
        if (hpRatio < targetRatio)
        {
            targetRatio -= decreaseTargetRatio;
            Debug.Log(targetRatio);
            while (hpRatio < targetRatio)
            {
                Debug.Log(targetRatio);
                targetRatio -= decreaseTargetRatio;
                yield return null;
            }
        }
        isSkilling = false;
        rigidbody2D.isKinematic = false;
        rigidbody2D.gravityScale = prevGravityScale;
    }
}
