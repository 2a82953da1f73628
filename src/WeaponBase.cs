/*
 * Turns weapon data into a damage value, fills a skill gauge as hits land, and fires one of four
 * skills once the gauge is full. SetWeaponBaseData has to run first, because it sets weaponData,
 * which Skill and every skill routine read for the weapon's class and skill. A caller raises the
 * gauge with SkillGaugeUp and tries SkillActive, which calls Skill; Skill hands the chosen routine
 * to GameManager.SkillAction. The two buffs end through Invoke timers, while the two attacks run
 * as coroutines on realtime waits and unscaled tweens, so they keep playing when Time.timeScale is
 * 0. The shared skillGaugeStop flag freezes the gauge during a skill, and each skill's ending
 * clears it and calls BgReset.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using TMPro;
using System.Collections.Generic;
using DG.Tweening;

[System.Serializable]
public class WeaponBase : MonoBehaviour
{
    /// <summary>
    /// Holds the weapon's sprite; the giant buff swaps it for dragonSprite and later restores it
    /// from prevSprite.
    /// </summary>
    public SpriteRenderer spriteRenderer;

    /// <summary>
    /// Current gauge fill, kept between 0 and skillGauge by the clamp in SkillGaugeUp and reset to
    /// 0 when a skill fires.
    /// </summary>
    protected float skillGaugeNow = 0;
    /// <summary>
    /// Fill fraction sent to the UI, e.g. 15 of a 60 gauge gives 0.25; the clamp keeps it at 1 or
    /// below.
    /// </summary>
    public float SKILLGAUGERATIO { get { return skillGaugeNow / skillGauge; } }

    [SerializeField] protected   float      weaponDamage = 1;
    /// <summary>
    /// Final hit damage, set only in SetWeaponBaseData from the data's Damage plus the inventory
    /// bonus.
    /// </summary>
    public      BigInteger   MyDamage { get; private set; }

    [SerializeField, Range(2.3f, 10)]
    public float weaponRange = 2.3f;
    /// <summary>
    /// Gauge capacity; SetWeaponBaseData overwrites it by class, and any other class keeps the
    /// serialized value.
    /// </summary>
    [SerializeField] protected float skillGauge = 2;
    public MyWeaponData weaponData;
    /// <summary>
    /// Raised while the critical buff runs and lowered by its Invoke-timed off method.
    /// </summary>
    public bool isCriticalMode { get; private set; }

    /// <summary>
    /// While true, SkillGaugeUp returns early, so hits landed during a skill add no fill.
    /// </summary>
    bool skillGaugeStop = false;

    /// <summary>
    /// Must run before any skill fires, since the skill routines read weaponData.baseData for class
    /// and skill type.
    /// </summary>
    public void SetWeaponBaseData(MyWeaponData data)
    {
        weaponData = data;
        spriteRenderer.sprite = weaponData.baseData.weaponSprite;
        MyDamage = weaponData.Damage;

        // Adds the inventory bonus percent, e.g. a base of 200 with a 10 percent bonus gives 200 +
        // 2000/100 = 220.
        MyDamage += MyDamage * InventoryManager.Instance.GetBonusPercent() / 100;
        
        // Better classes fill faster: C needs 60 units, B 50, A 40 and S 30.
        switch (weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                skillGauge = 60;
                break;
            case EObjectClass.B:
                skillGauge = 50;
                break;
            case EObjectClass.A:
                skillGauge = 40;
                break;
            case EObjectClass.S:
                skillGauge = 30;
                break;
        }

    }

    /// <summary>
    /// Fires only when the gauge is full; it resets the fill and pushes the empty ratio to the UI,
    /// and returns whether a skill started.
    /// </summary>
    public bool SkillActive()
    {
        if (skillGaugeNow >= skillGauge)
        {
            Skill();
            skillGaugeNow = 0;
            UIGameManager.Instance.SetSkillFillAmount(SKILLGAUGERATIO);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SkillGaugeUp()
    {
        if (skillGaugeStop)
            return;

        float gaugeUpValue;
        // The fill per call rises with the combo: below 20 it adds 1.5, 20 to 29 adds 2, 30 to 49
        // adds 2.5, 50 or more adds 3. A class C gauge of 60 at low combo needs 40 calls.
        if (GameManager.Instance.combo < 20)
        {
            gaugeUpValue = 1.5f;
        }
        else if (GameManager.Instance.combo < 30)
        {
            gaugeUpValue = 2f;
        }
        else if (GameManager.Instance.combo < 50)
        {
            gaugeUpValue = 2.5f;
        }
        else
        {
            gaugeUpValue = 3f;
        }
        skillGaugeNow += gaugeUpValue;
        skillGaugeNow = Mathf.Clamp(skillGaugeNow, 0, skillGauge);

        UIGameManager.Instance.SetSkillFillAmount(SKILLGAUGERATIO);
    }
    /// <summary>
    /// Prefabs and sprites spawned or swapped in by the skill routines below.
    /// </summary>
    [SerializeField] GameObject magicCircleSrc;
    [SerializeField] GameObject magicBombSrc;

    [SerializeField] GameObject axeMan01Src;
    [SerializeField] GameObject axeMan02Src;
    [SerializeField] GameObject axeMan03Src;
    [SerializeField] GameObject axeMan04Src;

    [SerializeField] GameObject thunderBomb;
    [SerializeField] GameObject redSparkSrc01;
    [SerializeField] GameObject redSparkSrc02;
    [SerializeField] GameObject redSparkSrc03;
    [SerializeField] GameObject superExplosionSrc;
    [SerializeField] GameObject dragonHeadObj;
    [SerializeField] Sprite dragonSprite;

    /// <summary>
    /// Sprite saved by the giant buff, so SkillGianticBuffOff can put the weapon's own sprite back.
    /// </summary>
    Sprite prevSprite;

    [SerializeField] GameObject thunderParticleObj;

    /// <summary>
    /// The blue effect goes with the two buffs and the red effect with the two attacks; the routine
    /// is passed to GameManager.SkillAction to run, and any other skill value does nothing.
    /// </summary>
    protected virtual void Skill()
    {
        switch (weaponData.baseData.weaponSkill)
        {
            case ESkill.CRITICAL_BUFF:
                GameManager.Instance.BlueActiveEffect();
                GameManager.Instance.SkillAction(SkillCriticalBuff, false);
                break;
            case ESkill.GIGANTIC:
                GameManager.Instance.BlueActiveEffect();
                GameManager.Instance.SkillAction(SkillGianticBuff, false);
                break;
            case ESkill.ONEPUNCHMAN:
                GameManager.Instance.RedActiveEffect();
                GameManager.Instance.SkillAction(SkillOnePunchMan, true);
                break;
            case ESkill.SPELL_FLAME:
                GameManager.Instance.RedActiveEffect();
                GameManager.Instance.SkillAction(SkillMagicSpell, true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 4.7 matches the coroutine's realtime waits: 1 + 0.7 + 2.5 for the hit loop + 0.5 for fading.
    /// </summary>
    void SkillMagicSpell()
    {
        GameManager.Instance.SkillOverWaitTime = 4.7f;

        StartCoroutine(SkillMagicCoroutine());
    }

    /// <summary>
    /// Spawns the circle at the camera's position, moves it above the player, spawns the bomb, hits
    /// every spawned building many times, then fades and destroys both objects.
    /// </summary>
    IEnumerator SkillMagicCoroutine()
    {
        Vector3 pos = CameraFollow.Instance.transform.position;
        pos.z = 0;
        GameObject circleObj = Instantiate(magicCircleSrc, pos, Quaternion.identity);
        Transform magicTrans = circleObj.transform;
        MagicCircle magicCircle = circleObj.GetComponent<MagicCircle>();

        magicTrans.localScale = Vector3.one * 0.8f;
        
        // 마법진 스케일도 키우고 
        magicTrans.DOScale(1, 0.2f).SetUpdate(true);

        foreach (SpriteRenderer item in magicCircle.spriteRenderers)
        {
            item.color = new Color(1, 1, 1, 0);
            item.DOColor(Color.white, 0.2f).SetUpdate(true);
        }
        // 0.5초 뒤에 
        magicTrans.DOMove(PlayerController.Instance.transform.position + Vector3.up * 2, 0.5f).SetDelay(0.5f).SetUpdate(true);
        magicTrans.DORotate(new Vector3(88, 0, 0), 0.5f).SetDelay(0.5f).SetUpdate(true);
        // 뭔가 딜레이를 주고 
        yield return new WaitForSecondsRealtime(1f);
        GameObject bombObj = Instantiate(magicBombSrc, magicTrans.position, Quaternion.identity);
        Animator anim = bombObj.GetComponent<Animator>();


        // 폭발 두둥 
        yield return new WaitForSecondsRealtime(0.7f);

        AudioManager.Instance.PlaySFX("magic_bomb");
        GameManager.Instance.ShakeRotateCamera(3f, 3f);
        // 5 is the count only for a class outside C, B, A and S.
        int attackCount = 5;
        switch (weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                attackCount = 15;
                break;
            case EObjectClass.B:
                attackCount = 21;
                break;
            case EObjectClass.A:
                attackCount = 30;
                break;
            case EObjectClass.S:
                attackCount = 40;
                break;
            default:
                break;
        }

        // Spreads the hits over 2.5 realtime seconds whatever the count, e.g. class C with 15 hits
        // waits about 0.167 s between them.
        float intervalDelayTime = 2.5f / attackCount;

        // Random.Range with ints excludes 20, so the roll is -20 to 19 percent. For 1000 damage
        // and a roll of -20 this gives 800, and after the division by 5 each hit does 160, never
        // less than 1.
        BigInteger damage = MyDamage + UnityEngine.Random.Range(-20, 20) * MyDamage / 100;
        damage /= 5;
        if (damage <= 0)
            damage = 1;

        List<Building> list = BuildingManager.Instance.spawnBuildingList;

        // The copy fixes which buildings get hit even if the spawn list changes during the waits;
        // the null check skips buildings destroyed in between.
        Building[] buildings = new Building[list.Count];

        for (int i = 0; i < list.Count; i++)
        {
            buildings[i] = list[i];
        }


        for (int i = 0; i < attackCount; i++)
        {
            for (int j = 0; j < buildings.Length; j++)
            {
                if (buildings[j] != null)
                {
                    buildings[j].AllHit(damage);
                }
            }
            yield return new WaitForSecondsRealtime(intervalDelayTime);
        }
        // Plays the bomb's End state, then waits 0.5 s so the 0.3 s delayed, 0.2 s fade can finish
        // before both objects are destroyed.
        anim.Play("End");

        foreach (SpriteRenderer item in magicCircle.spriteRenderers)
        {
            item.DOColor(new Color(1, 1, 1, 0), 0.2f).SetUpdate(true).SetDelay(0.3f);
        }


        yield return new WaitForSecondsRealtime(0.5f);


        Destroy(bombObj);
        Destroy(circleObj);

        // Clears the gauge freeze and the black background, like the other skill endings.
        skillGaugeStop = false;
        BgReset();

        yield break;
    }

    /// <summary>
    /// Freezes the player in place and hides its sprites before the coroutine; both are restored at
    /// the coroutine's end.
    /// </summary>
    void SkillOnePunchMan()
    {
        skillGaugeStop = true;
        GameManager.Instance.SkillOverWaitTime = 4.8f;
        PlayerController.Instance.character.rigidbody2D.isKinematic = true;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector2.zero;
        foreach (var item in PlayerController.Instance.spriteRenderers)
        {
            item.color = new Color(1, 1, 1, 0);
        }
        StartCoroutine(SkillOnePunchManCoroutine());
    }


     
    IEnumerator SkillOnePunchManCoroutine()
    {
        int floorLayerMask = LayerMask.GetMask("Floor");
        // The ray starts half a unit below the weapon and reaches half a unit past the top of the
        // camera's view, and hits only the Floor layer.
        float dist = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 1)).y - transform.position.y + 0.5f;
        RaycastHit2D info = Physics2D.Raycast(transform.position + new Vector3(0, -0.5f), Vector2.up, dist, floorLayerMask);
        Vector3 pivotPos = Vector3.zero;
        // With a floor hit, the coroutine blacks out the building's other floors and lifts this
        // floor's sorting order by 100 so it stands out. It stops camera following, and lines the
        // camera up on the floor.
        if (info.collider != null)
        {
            // when floor exist
            Floor floor = info.collider.gameObject.GetComponentInParent<Floor>();

            List<Floor> list = floor.myBuilding.floorList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != floor)
                {
                    foreach (SpriteRenderer item in list[i].spriteRenderer)
                    {
                        item.color = Color.black;
                    }
                }
            }
            CameraFollow.Instance.isPause = true;
            float prev = CameraFollow.Instance.transform.position.y;
            CameraFollow.Instance.transform.DOMoveY(floor.transform.position.y + 1.5f, 0.5f).SetUpdate(true).SetEase(Ease.InOutSine);
            foreach (SpriteRenderer item in floor.spriteRenderer)
            {
                item.sortingOrder += 100;
            }
            pivotPos = floor.transform.position;

            yield return new WaitForSecondsRealtime(0.2f);
            float total = 0;
            // Damage is again varied from -20 to +19 percent. Class sets both the hit count and
            // the multiplier for the final blow, e.g. class C gives 10 hits and 10 times damage.
            BigInteger damage = MyDamage + UnityEngine.Random.Range(-20, 20) * MyDamage / 100;
            BigInteger powerDamage = 0;
            int count = 10;
            switch (weaponData.baseData.weaponClass)
            {
                case EObjectClass.C:
                    count = 10;
                    powerDamage = damage * 10;
                    break;
                case EObjectClass.B:
                    count = 14;
                    powerDamage = damage * 15;
                    break;
                case EObjectClass.A:
                    count = 18;
                    powerDamage = damage * 20;
                    break;
                case EObjectClass.S:
                    count = 26;
                    powerDamage = damage * 30;
                    break;
                default:
                    break;
            }
            for (int i = 0; i < count; i++)
            {
                // Waits shrink from 0.4 s by 0.035 s per hit down to 0.07 s. For class C's 10 hits
                // the total is 4 - 0.035 * 45 = 2.425 s, logged below.
                float delay = Mathf.Max(0.4f - i * 0.035f, 0.07f);
                total += delay;
                yield return new WaitForSecondsRealtime(delay);

                float randX = UnityEngine.Random.Range(-3f, 3f);
                float randY = UnityEngine.Random.Range(0f, 3f);
                GameManager.Instance.ShakePositionCamera(0.8f, 0.15f);
                Vector3 vec = new Vector3(randX, randY, 0);
                GameObject axeMan = null;
                // i % 4 cycles through the four axe prefabs in turn.
                switch (i % 4)
                {
                    case 0:
                        axeMan = Instantiate(axeMan01Src, pivotPos + vec, Quaternion.identity);
                        break;
                    case 1:
                        axeMan = Instantiate(axeMan02Src, pivotPos + vec, Quaternion.identity);
                        break;
                    case 2:
                        axeMan = Instantiate(axeMan03Src, pivotPos + vec, Quaternion.identity);
                        break;
                    case 3:
                        axeMan = Instantiate(axeMan04Src, pivotPos + vec, Quaternion.identity);
                        break;
                    default:
                        break;
                }

                if (axeMan != null)
                {
                    // 스피드 조절 
                    Animator anim = axeMan.GetComponent<Animator>();
                    if (anim != null)
                    {
                        // Lerp clamps its fraction, so speed goes 0.3, 0.44, 0.58 and reaches 1
                        // from the fifth hit on.
                        anim.speed = Mathf.Lerp(0.3f, 1f, i / 5f);
                    }
                }

                {

                    GameObject src = null;
                    Vector3 finalSpawnPos = pivotPos + vec;
                    // Three sparks, one from each prefab, each at its own random spot and angle
                    // around the floor.
                    for (int j = 0; j < 3; j++)
                    {
                        if (j == 0)
                        {
                            src = redSparkSrc01;
                        }
                        else if (j == 1)
                        {
                            src = redSparkSrc02;
                        }
                        else if (j == 2)
                        {
                            src = redSparkSrc03;
                        }

                        float randXx = UnityEngine.Random.Range(-3.5f, 3.5f);
                        float randYy = UnityEngine.Random.Range(0f, 3f);
                        Vector3 randPos = new Vector3(randXx, randYy, 0);

                        Instantiate(src, pivotPos + randPos, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
                        AudioManager.Instance.PlaySFX("player_lightning");
                    }
                }

                // Only numbers are shown during the loop: each shows powerDamage / count / 2, e.g.
                // 1000 / 10 / 2 = 50. The real damage is dealt once after the loop.
                UIGameManager.Instance.DamageUI(pivotPos, powerDamage / count / 2);
                if (floor != null)
                {
                    floor.fbe.HitSound();
                    floor.HitColor();
                }
                GameManager.Instance.PlayTempParticle(floor.transform.position + Vector3.up * 1.5f);
            }
            Debug.Log("total Time = " + total);

            foreach (var item in PlayerController.Instance.spriteRenderers)
            {
                item.color = new Color(1, 1, 1, 1);
            }

            // Undoes the blackout and the sorting lift, both made before the loop.
            foreach (var item in list)
            {
                if (item != floor)
                {
                    foreach (SpriteRenderer floorRenderer in item.spriteRenderer)
                    {
                        floorRenderer.color = Color.white;
                    }
                }
            }
            foreach (SpriteRenderer item in floor.spriteRenderer)
            {
                item.sortingOrder -= 100;
            }
            if (floor != null)
            {
                // Stops the building's motion, then deals the whole powerDamage to the chosen
                // floor in one Hit.
                floor.myBuilding.rigidbody2D.velocity = Vector2.zero;
                UIGameManager.Instance.FlashScreen(0.1f, 0.1f);
                GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
                if (floor.Hit(powerDamage, true, 0.5f, false, false))
                {

                }

                if (PlayerController.Instance.petAttackPowerPercent > 0)
                {
                    // The pet percent is a fraction scaled to an int percent, e.g. 0.25 becomes
                    // 25, so a damage of 400 adds a hit of 100; it uses the base damage, not
                    // powerDamage.
                    BigInteger hp = damage * ((int)(PlayerController.Instance.petAttackPowerPercent * 100)) / 100;
                    if (floor.Hit(hp, false, 1f, false, true))
                    {

                    }
                }

                Instantiate(superExplosionSrc, pivotPos + Vector3.up * 1.5f, Quaternion.identity);
                AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
            }

            
            // Camera following resumes; after 0.4 s the player is made physical again and placed 2
            // units below the floor.
            CameraFollow.Instance.isPause = false;
            yield return new WaitForSecondsRealtime(0.4f);
            PlayerController.Instance.character.collider2D.isTrigger = false;
            PlayerController.Instance.character.rigidbody2D.isKinematic = false;
            PlayerController.Instance.character.rigidbody2D.velocity = Vector3.zero;
            PlayerController.Instance.character.InAir();
            PlayerController.Instance.transform.position = pivotPos + Vector3.down * 2f;
        }
        else
        {
            // when isn't have floor 
            pivotPos = PlayerController.Instance.transform.position + Vector3.up * 2.5f;

            // Without a floor, only seven axe figures appear above the player at 0.1 s steps, and
            // no damage is dealt.
            Debug.Log("floor is null");
            yield return new WaitForSecondsRealtime(0.2f);
            for (int i = 0; i < 7; i++)
            {
                yield return new WaitForSecondsRealtime(0.1f);
                float randX = UnityEngine.Random.Range(-3f, 3f);
                float randY = UnityEngine.Random.Range(0f, 3f);
                Vector3 vec = new Vector3(randX, randY, 0);
                Vector3 finalSpawnPos = pivotPos + vec;

                switch (i % 4)
                {
                    case 0:
                        Instantiate(axeMan01Src, finalSpawnPos, Quaternion.identity);
                        break;
                    case 1:
                        Instantiate(axeMan02Src, finalSpawnPos, Quaternion.identity);
                        break;
                    case 2:
                        Instantiate(axeMan03Src, finalSpawnPos, Quaternion.identity);
                        break;
                    case 3:
                        Instantiate(axeMan04Src, finalSpawnPos, Quaternion.identity);
                        break;
                    default:
                        break;
                }
            }
            foreach (var item in PlayerController.Instance.spriteRenderers)
            {
                item.color = new Color(1, 1, 1, 1);
            }
        }

        // Runs for both branches: the player gets physics back and goes into its airborne state.
        PlayerController.Instance.character.collider2D.isTrigger = false;
        PlayerController.Instance.character.rigidbody2D.isKinematic = false;
        PlayerController.Instance.character.rigidbody2D.velocity = Vector3.zero;
        PlayerController.Instance.character.InAir();

        
        // Restores normal time, unfreezes the gauge, clears the background and touch block, and
        // tells GameManager the skill is over.
        Time.timeScale = 1f;
        skillGaugeStop = false;
        BgReset();
        UIGameManager.Instance.TouchBlockOff();
        GameManager.Instance.SkillCancel();
        yield break;
    }

    /// <summary>
    /// True from the start of the giant buff until SkillGianticBuffOffReal runs.
    /// </summary>
    public bool IsDragonMode { get; private set; }
    /// <summary>
    /// Adds 5.6 to the player's attack range and shows the dragon sprite, sparks and particles. It
    /// then schedules the off method after 3, 5, 8 or 12 seconds for classes C, B, A and S.
    /// </summary>
    void SkillGianticBuff()
    {
        PlayerController.Instance.GhostOn();
        skillGaugeStop = true;
        GameManager.Instance.SkillOverWaitTime = 0.8f;
        PlayerController.Instance.attackRange += 5.6f;
        // Saved before the swap so the off method can restore it.
        prevSprite = spriteRenderer.sprite;
        spriteRenderer.sprite = dragonSprite;
        Vector3 pos = CameraFollow.Instance.transform.position;
        pos.z = 0;
        Instantiate(dragonHeadObj, pos, Quaternion.identity);

        UIGameManager.Instance.FlashScreen(0.2f, 0.1f);
        
        AudioManager.Instance.PlaySFX("player_skill_thunder_bomb");
        
        for (int j = 0; j < 3; j++)
        {
            GameObject src = null;
            if (j == 0)
            {
                src = redSparkSrc01;
            }
            else if (j == 1)
            {
                src = redSparkSrc02;
            }
            else if (j == 2)
            {
                src = redSparkSrc03;
            }

            float randXx = UnityEngine.Random.Range(-3.5f, 3.5f);
            float randYy = UnityEngine.Random.Range(0f, 3f);
            Vector3 randPos = new Vector3(randXx, randYy, 0);

            Instantiate(src, PlayerController.Instance.transform.position + randPos, Quaternion.Euler(0, 0, UnityEngine.Random.Range(0f, 360f)));
            AudioManager.Instance.PlaySFX("player_lightning");
        }
        PlayerController.Instance.CharacterFlash();
        IsDragonMode = true;
        GameManager.Instance.ShakeRotateCamera(2.5f, 0.4f);
        PlayerController.Instance.spearChangeParticle.gameObject.SetActive(true);

        PlayerController.Instance.spearChangeParticle.Play();
        float skillOffTime = 3f;
        switch (weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                skillOffTime = 3f;
                break;
            case EObjectClass.B:
                skillOffTime = 5f;
                break;
            case EObjectClass.A:
                skillOffTime = 8f;
                break;
            case EObjectClass.S:
                skillOffTime = 12f;
                break;
        }

        // Invoke finds the method by its string name, so that string must keep matching the
        // method's name.
        Invoke("SkillGianticBuffOff", skillOffTime);
    }

    /// <summary>
    /// Takes back exactly the 5.6 range added at the start and restores the saved sprite.
    /// </summary>
    void SkillGianticBuffOff()
    {
        PlayerController.Instance.attackRange -= 5.6f;
        Time.timeScale = 0f;
        UIGameManager.Instance.TouchBlockOn();
        spriteRenderer.sprite = prevSprite;
        // StartCoroutine runs the body up to its first yield at once, so the touch block and the
        // zero time scale set above are lifted within this same call.
        StartCoroutine(SkillGianticBuffOffReal());
        PlayerController.Instance.spearChangeParticle.gameObject.SetActive(false);

    }

    /// <summary>
    /// Clears the gauge freeze, time scale, background, ghost effect and dragon flag, then yields
    /// once.
    /// </summary>
    IEnumerator SkillGianticBuffOffReal()
    {
        UIGameManager.Instance.TouchBlockOff();
        skillGaugeStop = false;
        
        Time.timeScale = 1f;
        BgReset();
        PlayerController.Instance.GhostOff();
        IsDragonMode = false;
        yield return null;
    }

    /// <summary>
    /// Raises the critical flag and spawns the thunder particle at the player. Like the giant buff,
    /// it schedules its end after 3, 5, 8 or 12 seconds by class.
    /// </summary>
    void SkillCriticalBuff()
    {
        PlayerController.Instance.GhostOn();
        GameManager.Instance.SkillOverWaitTime = 0.85f;
        skillGaugeStop = true;
        isCriticalMode = true;

        // 파티클 추가 
        Instantiate(thunderParticleObj, PlayerController.Instance.transform.position, Quaternion.identity);

        AudioManager.Instance.PlaySFX("player_skill_thunder");

        float skillOffTime = 3f;
        switch (weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                skillOffTime = 3f;
                break;
            case EObjectClass.B:
                skillOffTime = 5f;
                break;
            case EObjectClass.A:
                skillOffTime = 8f;
                break;
            case EObjectClass.S:
                skillOffTime = 12f;
                break;
        }
        
        // The Invoke string must match the off method's name exactly as it is spelled.
        Invoke("SkillCirticalBuffOff", skillOffTime);
    }

    /// <summary>
    /// Lowers the critical flag, unfreezes the gauge and undoes the player's blink and ghost
    /// effects.
    /// </summary>
    void SkillCirticalBuffOff()
    {
        isCriticalMode = false;
        skillGaugeStop = false;
        PlayerController.Instance.StopCharacterBlink();
        BgReset();
        PlayerController.Instance.GhostOff();
    }

    /// <summary>
    /// Every skill ending calls this to turn off GameManager's black background.
    /// </summary>
    void BgReset()
    {
        GameManager.Instance.BlackBGOff();
    }
}
