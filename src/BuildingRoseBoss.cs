/*
 * Runs a boss building whose first floor's health triggers a vine attack. Each hit compares the
 * health fraction to a threshold, and crossing it starts the attack: the building is lifted, held
 * still while three vines spawn after warnings, then handed back to physics while the threshold is
 * lowered. isSkilling blocks a second attack until the first one ends, and destroying the building
 * pays 25 to 34 diamonds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class BuildingRoseBoss : Building
{
    bool isStop;

    float prevGravityScale;
    bool isSkilling;
    [SerializeField] GameObject vineSrc;

    /// <summary>
    /// Health fraction that fires the next attack; it steps down by decreaseTargetRatio, so the
    /// thresholds run 0.85, 0.60, 0.35, 0.10.
    /// </summary>
    float targetRatio = 0.85f;
    float decreaseTargetRatio = 0.25f;
    protected override void BeforeDestroy()
    {
        int diamond = Random.Range(25, 35);
        PlayerInfo.Instance.AddDiamond(diamond, true, 1.6f, 0.6f);
        GameManager.Instance.DiamondEffect(transform.position);

        UIGameManager.Instance.GetDiamond(diamond);
        UIGameManager.Instance.getItemDirectionManager.GetDiamond();
    }
    void PatternStart()
    {
        isSkilling = true;
        StartCoroutine(PatternCoroutine());
    }
    IEnumerator PatternCoroutine()
    {

        prevGravityScale = rigidbody2D.gravityScale;

        rigidbody2D.gravityScale = 0f;

        float start = rigidbody2D.velocity.y;
        float end = 20f;
        float totalTime = 0f;
        float duration = 0.2f;


        rigidbody2D.isKinematic = true;

        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        // Ramps upward speed from its current value to 20 over 0.2 s of fixed steps, which is ten
        // steps at the default 0.02 fixed timestep.
        while (true) {
            totalTime += Time.fixedDeltaTime;

            float ratio = totalTime / duration;

            rigidbody2D.velocity = new Vector2(0f, Mathf.Lerp(start, end, ratio));

            if (ratio >= 1f) {
                break;
            }
            yield return wait;
        }
        

        SpawnVine();

        yield return new WaitForSeconds(0.2f);

        rigidbody2D.velocity = Vector3.zero;

        yield return new WaitForSeconds(1.5f);

        
        float hpRatio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

        // Steps the threshold below current health so that one big hit fires only one attack; at
        // 0.30 health it goes from 0.85 to 0.60, then 0.35, then 0.10.
        if (hpRatio < targetRatio) {
            targetRatio -= decreaseTargetRatio;
            while (hpRatio < targetRatio) {
                targetRatio -= decreaseTargetRatio;
                yield return null;
            }
        }


        // Physics comes back only after the threshold update, so the building stays kinematic and
        // without gravity for the whole attack.
        isSkilling = false;


        rigidbody2D.isKinematic = false;


        rigidbody2D.gravityScale = prevGravityScale;

    }


    public override void AfterHit()
    {
        // floorList[0] is the floor whose health gates the attack; no check is made while an
        // attack is running.
        if (floorList.Count > 0 && !isSkilling) {

            float hpRatio = (floorList[0].nowHp * 100 / floorList[0].maxHp).IntValue() / 100f;

            if (hpRatio <= targetRatio) {
                PatternStart();
            }
           
        }
    }

    void SpawnVine()
    {
        StartCoroutine(SpawnFloorVineCoroutine());
    }
    





    IEnumerator SpawnFloorVineCoroutine()
    {
        int rand = Random.Range(0, 3);



        Vector3 warningUpPos = Vector3.up * 0.7f;
        
        
        Vector3[] spawnPos = new Vector3[3];

        for (int i = 0; i < 3; ++i)
        {
            
            // Warnings go at x -2.8, 0 and 2.8 on y -3, drawn 0.7 higher; the vines appear at the
            // same spots 1.5 s later.
            spawnPos[i] = new Vector3(-2.8f + 2.8f*i, -3f, 0f);
            
            GameManager.Instance.WarningGenerate(spawnPos[i] + warningUpPos);
        }
        yield return new WaitForSeconds(1.5f);
       
        
        for (int i = 0; i < 3; ++i)
        {
            VineGenerate(spawnPos[i], Quaternion.identity);
        }
    }


    void VineGenerate(Vector3 pos, Quaternion rot, float scaleX = 1f, float scaleY = 1f, float scaleZ = 1f)
    {
        GameObject go = null;
        if (GenerateVine(out go)) {
            Transform t = go.transform;
            t.position = pos;
            t.rotation = rot;
            t.localScale = new Vector3(scaleX, scaleY, scaleZ);
        }
    }

    bool GenerateVine(out GameObject obj)
    {
        
        obj = Instantiate(vineSrc);
       

        return obj != null;
    }
   
}
