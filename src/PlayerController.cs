/*
 * Turns input into player actions in a three-lane layout: attack, jump, shield, skill and lane
 * moves. Keyboard reading in Update or outside callers trigger them, and most are gated on
 * game-over and the UIGameManager hitSpastic flag. An attack casts a ray upward for Floor
 * colliders and scales weapon damage by a random spread, the weapon modes, pet bonuses and a
 * critical roll. It then hits each floor and raises the combo and skill gauge. A shield starts a
 * coroutine that waits for a floor overhead and bounces it, and turning the shield off starts a
 * cooldown coroutine that blocks new shields. Pet data fills the bonus fields these paths read,
 * and coroutines drive a shared flash value on the sprite materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last component to wake is the one other code reaches; Attack and
    /// SkillCoroutine also go through it.
    /// </summary>
    public static PlayerController Instance;

    /// <summary>
    /// Filled in Awake with GetComponent; it hides the inherited Component.transform, so every use
    /// of transform in this class reads this field.
    /// </summary>
    [HideInInspector] public Transform transform;
    [HideInInspector] public WeaponBase myWeapon;
    private ShieldBase myShield;
    /// <summary>
    /// Base shield cooldown in seconds; the cooldown actually waited is this minus
    /// petShieldCoolTime.
    /// </summary>
    private float shieldCoolTime = 1.3f;
    /// <summary>
    /// Seconds counted toward the cooldown; Shield sets it to 0 and ShieldCoolTime adds to it each
    /// frame.
    /// </summary>
    private float shieldCoolTotaltime;

    /// <summary>
    /// True while ShieldCoolTime runs, and Shield returns early while it is set.
    /// </summary>
    private bool isShieldBlock;
    /// <summary>
    /// True from the second frame of ShieldCheck until ShieldOff or the end of ShieldCheck clears
    /// it.
    /// </summary>
    [HideInInspector] public bool isShielding;

    public Character character { get; private set; }

    private int floorLayerMask;
    /// <summary>
    /// Lane index 0 to 2, cast straight to EFloorAnchor in the move methods; it starts at 1 next to
    /// Mid.
    /// </summary>
    private int positionIndex = 1;

    public float SHIELDCOOLTIMERATIO
    {
        get
        {
            // Cooldown progress as a fraction, e.g. base 1.3, pet 0.3 and 0.5 s elapsed give 0.5 /
            // 1.0 = 0.5; it can pass 1 slightly on the last frame.
            return shieldCoolTotaltime / (shieldCoolTime - petShieldCoolTime);
        }
    }
    public EFloorAnchor myPosAnchor { get; private set; }

    [SerializeField] private Material[] ghostMaterials;

    /// <summary>
    /// One trail component per child sprite renderer, built in Start and switched together by
    /// GhostOn and GhostOff.
    /// </summary>
    private List<GhostSprites> ghostSpritesList = new List<GhostSprites>();

    public BigInteger MyDamage { get { return myWeapon.MyDamage; } }

    private PetData myPetData;

    public float petShieldCoolTime { get; private set; }
    public int petBonusHeart { get; private set; }
    public double petAttackPowerPercent { get; private set; }
    public float petCriticalPercent { get; private set; }
    public float petGoldBonus { get; private set; }

    /// <summary>
    /// SlideJumpSkill resets it to 0, and the slide button fill is jumpGauge / jumpMaxGauge.
    /// </summary>
    public int jumpGauge = 0;
    public int jumpMaxGauge = 3;

    [SerializeField]
    public bool isInvincible { get; private set; }

    [SerializeField]
    public bool isAutoAttackSkillMode { get; private set; }

    [HideInInspector] public Transform modelTrans;
    [HideInInspector] public SpriteRenderer[] spriteRenderers;

    /// <summary>
    /// Length in world units of the upward attack ray before rangeRatio is applied.
    /// </summary>
    public float attackRange = 4.8f;

    [SerializeField] private GameObject lightningPaGicPaGicObj;

    [SerializeField] public GameObject hitParticle01Src;
    [SerializeField] public GameObject hitParticle02Src;
    [SerializeField] public GameObject hitParticle03Src;
    [SerializeField] public ParticleSystem spearChangeParticle;

    [SerializeField] private GameObject skillEffectSrc;

    private void Awake()
    {
        Instance = this;

        transform = GetComponent<Transform>();
        // Both the attack ray and the shield ray only see colliders on the Floor layer.
        floorLayerMask = LayerMask.GetMask("Floor");
        positionIndex = 1;
        myPosAnchor = EFloorAnchor.Mid;
        isInvincible = false;
        isAutoAttackSkillMode = false;
        modelTrans = transform.Find("Model");

        // Pet bonuses start at zero so damage, critical and cooldown math work before SetPetData
        // is called.
        petShieldCoolTime = 0;
        petAttackPowerPercent = 0;
        petCriticalPercent = 0;
        petGoldBonus = 0;
        petBonusHeart = 0;
    }

    private void OnDestroy()
    {
        // The flash value is written to shared materials, so it is set back to 0 here rather than
        // left on them.
        SetCharacterWhite(0);
    }

    // Use this for initialization
    void Start()
    {
        character = GetComponent<Character>();
        myWeapon = GetComponentInChildren<WeaponBase>();
        myShield = GetComponentInChildren<ShieldBase>();
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();

        SetCharacterWhite(0);

        foreach (var item in spriteRenderers)
        {
            // Trails are added off and only come on during a lane move.
            var ghostSprites = item.gameObject.AddComponent<GhostSprites>();

            ghostSprites.color = Color.cyan;
            ghostSprites.isEnable = false;
            ghostSprites.trailSize = 16;
            ghostSprites.spacing = 2;

            foreach (var mat in ghostMaterials)
            {
                ghostSprites.AddToMaterialList(mat);
            }

            ghostSpritesList.Add(ghostSprites);
        }
    }

    public void GhostOn()
    {
        foreach (var item in ghostSpritesList)
        {
            item.isEnable = true;
        }
    }

    public void GhostOff()
    {
        // In weapon critical mode the trails stay on, so the end of a lane-move tween does not
        // clear them.
        if (myWeapon.isCriticalMode)
        {
            return;
        }

        foreach (var item in ghostSpritesList)
        {
            item.isEnable = false;
        }
    }

    // 일반 공격
    public void Attack()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        // During the auto attack skill, attacks are dropped while a shield check is running.
        if (isAutoAttackSkillMode == true && isShielding == true)
        {
            return;
        }

        AttackFloorRayCast();

        character.Attack();

        Instance.character.isBuildingOnGround = false;

        // Attacking cancels an active shield, which also starts the shield cooldown.
        if (character.isShield)
        {
            ShieldOff();
        }
    }

    public void AttackFloorRayCast(double damageRatio = 1, float rangeRatio = 1)
    {
        // The ray starts 0.5 below the player and points up, and RaycastAll returns every floor
        // within range, so each floor in reach is damaged separately.
        RaycastHit2D[] hits = Physics2D.RaycastAll((Vector2)(transform.position + new Vector3(0, -0.5f, 0)), Vector2.up, attackRange * rangeRatio, floorLayerMask);

        // Camera shake and screen flash happen once per attack, not once per floor.
        if (hits.Length > 0 && myWeapon != null && myWeapon.isCriticalMode == true)
        {
            GameManager.Instance.ShakePositionCamera(0.3f, 0.4f);
            UIGameManager.Instance.FlashScreen(0.25f, 0);
        }

        foreach (var item in hits)
        {
            var floor = item.collider.gameObject.GetComponentInParent<Floor>();

            if (floor != null)
            {
                // The integer Random.Range excludes its upper bound, so the spread is -20 to +19
                // percent; e.g. MyDamage 1000 and a roll of -20 give 1000 - 200 = 800.
                BigInteger damage = (MyDamage) + ((MyDamage) * Random.Range(-20, 20) / 100);
                
                // Critical mode triples and dragon mode then adds half, so 800 becomes 2400 and
                // then 3600.
                if (myWeapon.isCriticalMode == true)
                {
                    damage = damage * 3;
                }

                if (myWeapon.IsDragonMode == true)
                {
                    damage = damage + (damage / 2);
                }

                // damageRatio is cut to a whole percent first, e.g. 0.555 becomes 55, so 3600 * 55
                // / 100 = 1980.
                damage = (int)(damageRatio * 100) * damage / 100;

                FloorAttack(floor, damage);
            }
            else
            {
                Debug.LogError("floor is null");
            }
        }
    }

    public void FloorAttack(Floor floor, BigInteger damage)
    {
        // The roll falls between 0 and 100 and is compared with petCriticalPercent, so with no pet
        // bonus of 0 there is never a critical, and 25 gives about one hit in four.
        float criticalRoll = Random.Range(0f, 100f);
        bool isCritical = false;
        if (criticalRoll < petCriticalPercent)
        {
            isCritical = true;
            AudioManager.Instance.PlaySFX("player_critical");
            damage = damage * 2;
            GameManager.Instance.ShakePositionCamera(0.6f, 0.2f);
        }

        // A true result means the floor went down, and the character's Velocity is then called.
        bool isDown = floor.Hit(damage, myWeapon.isCriticalMode || myWeapon.IsDragonMode || isCritical, 1, isCritical);

        if (isDown)
        {
            character.Velocity();
        }

        if (petAttackPowerPercent > 0)
        {
            // The pet hit is a second hit on the same floor, using damage after the critical
            // doubling; e.g. 0.5 becomes 50 percent, so 2000 damage adds a 1000 pet hit.
            BigInteger petDamage = (int)((petAttackPowerPercent) * 100) * damage / 100;
            bool isPetDown = floor.Hit(petDamage, false, 1, false, true);

            if (isPetDown)
            {
                character.Velocity();
            }
        }
        
        // The skill gauge and the combo rise once for each floor hit, so one attack that reaches
        // two floors counts twice.
        myWeapon.SkillGaugeUp();

        GameManager.Instance.AddCombo();

        if (myWeapon.isCriticalMode == true)
        {
            GameObject hitParticle = null;

            // Spawns the three hit prefabs in turn, each at a random offset of ±3.5 in x and 0 to
            // 3 in y with a random rotation, and plays a sound with each.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    hitParticle = hitParticle01Src;
                }
                else if(i == 1)
                {
                    hitParticle = hitParticle02Src;
                }
                else if(i == 2)
                {
                    hitParticle = hitParticle03Src;
                }

                
                float randX = Random.Range(-3.5f, 3.5f);
                float randY = Random.Range(0f, 3f);
                Vector3 hitPos = new Vector3(randX, randY, 0);

                Instantiate(hitParticle, floor.transform.position + hitPos, Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                AudioManager.Instance.PlaySFX("player_lightning");
            }
        }
    }

    // 점프
    public void Jump()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        // Update calls JumpReady on key press and Jump on release, so a jump is split over the two
        // calls.
        character.Jump();
    }

    public void JumpReady()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        character.JumpReady();
    }

    // 방어 구르기
    public void Shield()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        // Shields are refused until ShieldCoolTime finishes.
        if (isShieldBlock)
        {
            return;
        }

        character.ShieldOn();

        // StopCoroutine with a string only stops coroutines started with that string, so both use
        // the name; restarting makes the floor check begin again.
        StopCoroutine("ShieldCheck");
        StartCoroutine("ShieldCheck");

        // Zeroed on each shield, so the cooldown counts from 0 once ShieldOff starts it.
        shieldCoolTotaltime = 0;
    }

    public void ShieldOff()
    {
        // Makes extra calls harmless; for example, releasing the key after ShieldCheck has already
        // turned the shield off does not restart the cooldown.
        if (!character.isShield)
        {
            return;
        }

        character.ShieldOff();

        isShielding = false;

        // Ends any pending floor check and starts one fresh cooldown run.
        StopCoroutine("ShieldCheck");
        StopCoroutine("ShieldCoolTime");
        StartCoroutine("ShieldCoolTime");
        UIGameManager.Instance.ShieldCoolTimeOn();
    }
    
    public void Skill()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        if (myWeapon == null)
        {
            Debug.LogError("weapon is null");
            return;
        }

        // The attack animation plays only when the weapon reports its skill went off.
        if (myWeapon.SkillActive())
        {
            character.Attack();
        }
    }

    /// <summary>
    /// Calls Attack over 3 seconds, but only once per frame, because the interval is taken away
    /// once per frame; on slow frames the leftover time carries into later frames.
    /// </summary>
    IEnumerator AttackAutoSkill()
    {
        isAutoAttackSkillMode = true;
        float totalTime = 0;
        float intervalTotalTime = 0;
        float duration = 3f;
        float interval = 0.04347826f;

        while (true)
        {
            totalTime += Time.deltaTime;
            intervalTotalTime += Time.deltaTime;

            // Duration is checked before the interval, so no attack fires on the frame the 3
            // seconds run out.
            if (totalTime >= duration)
            {
                break;
            }

            if (intervalTotalTime >= interval)
            {
                intervalTotalTime -= interval;
                Attack();
            }

            yield return null;
        }

        isAutoAttackSkillMode = false;

        yield break;
    }

    IEnumerator ShieldCoolTime()
    {
        isShieldBlock = true;

        while (true)
        {
            // Counts up from the 0 that Shield set until the base time minus the pet bonus is
            // reached, e.g. 1.3 - 0.3 = 1.0 s.
            shieldCoolTotaltime += Time.deltaTime;

            if (shieldCoolTotaltime >= shieldCoolTime - petShieldCoolTime)
            {
                break;
            }

            yield return null;
        }

        isShieldBlock = false;
    }

    IEnumerator ShieldCheck()
    {
        // Waits one frame before marking the shield active and checking.
        yield return null;
        WaitForFixedUpdate wait = new WaitForFixedUpdate();

        float dist = 2.4f;
        Ray2D ray;
        RaycastHit2D info;

        isShielding = true;

        // Checks once per physics step with a 2.4-unit upward ray; the loop ends only when a floor
        // is in range or the coroutine is stopped.
        while (true)
        {
            ray = new Ray2D((Vector2)(transform.position + new Vector3(0, -0.5f, 0)), Vector2.up);
            Debug.DrawRay(ray.origin, ray.direction * dist, Color.red, Time.fixedDeltaTime);
            info = Physics2D.Raycast(ray.origin, ray.direction, dist, floorLayerMask);
            if (info.collider != null)
            {
                break;
            }
            yield return wait;
        }

        // A poison floor is pushed sideways; any other floor gets a bounce if it belongs to a
        // Building.
        var floorPoison = info.collider.GetComponentInParent<FloorPoison>();

        if (floorPoison != null)
        {
            floorPoison.MoveSide();
            Debug.Log("!");
        }
        else
        {
            var building = info.collider.gameObject.GetComponentInParent<Building>();
            if (building)
            {
                building.BounceBuilding(1);
            }
        }

        // After contact the character bounces down and the shield turns off, which starts the
        // cooldown; the combo is reset only if the character is not jumping.
        character.DownBounce();
        ShieldOff();

        AudioManager.Instance.PlaySFX("player_shield");

        if (!character.isJump)
        {
            GameManager.Instance.ResetCombo();
        }

        isShielding = false;
        character.Velocity();

        yield break;
    }

    public void SlideJumpSkill()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }

        if (UIGameManager.Instance.hitSpastic)
        {
            return;
        }

        // Empties the gauge and updates the button fill to 0 before the skill starts.
        jumpGauge = 0;

        UIGameManager.Instance.jumpSlideCustomButton.SlideFillAmount((float)PlayerController.Instance.jumpGauge / PlayerController.Instance.jumpMaxGauge);
        UIGameManager.Instance.jumpSlideCustomButton.SlideOff();
        CameraFollow.Instance.CameraIdentity();
        AudioManager.Instance.PlaySFX("player_skill_left");

        StartCoroutine(SkillCoroutine());
    }
    
    IEnumerator SkillCoroutine()
    {
        // After a short delay, spawns the slash effect 1.8 above the player with hp of eight times
        // current damage, then sets every player sprite to fully transparent.
        yield return new WaitForSeconds(0.05f);

        GameObject skillEffectObj = Instantiate(skillEffectSrc, PlayerController.Instance.transform.position + new Vector3(0, 1.8f, 0), Quaternion.identity);
        SkillSlash skill = skillEffectObj.GetComponent<SkillSlash>();
        skill.SetHp(MyDamage * 8);

        foreach (var item in PlayerController.Instance.spriteRenderers)
        {
            item.color = new Color(1, 1, 1, 0);
        }

        yield break;
    }

    public void CharacterPositionReset()
    {
        // Puts the player at the spawn point in the middle column and stops all motion.
        transform.position = new Vector3(0, -2.9f, 0);
        character.rigidbody2D.velocity = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // Holding X attacks every frame; the arrow keys map to jump, shield and lane moves, and
        // releasing Down turns the shield off.
        if (Input.GetKey(KeyCode.X))
        {
            Attack();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            JumpReady();
        }
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            Jump();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Shield();
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            MoveLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            MoveRight();
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            ShieldOff();
        }
    }

    public void WeaponTimer()
    {
    }

    public void WeaponPassive()
    {
    }
    
    public void MoveLeft()
    {
        if (myPosAnchor == EFloorAnchor.Left)
        {
            return;
        }

        if (character.isCrossBuilding)
        {
            return;
        }

        GhostOn();

        positionIndex--;
        // The early return at the edge lane already stops this going out of range; the clamp keeps
        // the index between 0 and 2 anyway.
        positionIndex = Mathf.Clamp(positionIndex, 0, 2);
        myPosAnchor = (EFloorAnchor)positionIndex;
        PositionMove();
    }

    public void MoveRight()
    {
        if (myPosAnchor == EFloorAnchor.Right)
        {
            return;
        }

        if (character.isCrossBuilding)
        {
            return;
        }

        GhostOn();

        positionIndex++;
        positionIndex = Mathf.Clamp(positionIndex, 0, 2);
        myPosAnchor = (EFloorAnchor)positionIndex;
        PositionMove();
    }

    private void PositionMove()
    {
        // Kills a running move without completing it, so a quick second press takes over; the
        // killed tween's OnComplete does not run, and GhostOff comes from the new tween.
        transform.DOKill(false);
        AudioManager.Instance.PlaySFX("player_move");
        var endPos = transform.position;
        // Lane x positions: index 0 gives -2.8, 1 gives 0 and 2 gives 2.8.
        endPos.x = -2.8f + (2.8f * positionIndex);
        transform.DOMoveX(endPos.x, 0.15f)
            .OnComplete(() =>
            {
                GhostOff();
            });
    }

    public void SetCharacterWhite(float alpha)
    {
        foreach (var item in spriteRenderers)
        {
            // Writes to shared materials, so every renderer using them shows the same flash value.
            item.sharedMaterial.SetFloat("_FlashAmount", alpha);
        }
    }

    public void CharacterFlash()
    {
        // Restarting makes a repeated flash fade again from full.
        StopCoroutine("FlashCoroutine");
        StartCoroutine("FlashCoroutine");
    }

    public void CharacterBlink()
    {
        lightningPaGicPaGicObj.SetActive(true);
        // The blink keeps running until StopCharacterBlink is called.
        StopCoroutine("BlinkLoopCoroutine");
        StartCoroutine("BlinkLoopCoroutine");
    }

    public void StopCharacterBlink()
    {
        lightningPaGicPaGicObj.SetActive(false);
        StopCoroutine("BlinkLoopCoroutine");

        foreach (var item in spriteRenderers)
        {
            item.sharedMaterial.SetFloat("_FlashAmount", 0);
        }
    }
    
    /// <summary>
    /// Fades the flash value from 1 to 0 over 1.3 s of unscaled time, so it still runs when
    /// timeScale is 0; the last frame writes exactly 0.
    /// </summary>
    IEnumerator FlashCoroutine()
    {
        float totalTime = 0;
        float duration = 1.3f;

        while (true)
        {
            totalTime += Time.unscaledDeltaTime;

            float ratio = totalTime / duration;
            float alpha = 1 - Mathf.Clamp01(ratio);

            foreach (var item in spriteRenderers)
            {
                item.sharedMaterial.SetFloat("_FlashAmount", alpha);
            }

            if (totalTime >= duration)
            {
                break;
            }

            yield return null;
        }

        yield break;
    }

    /// <summary>
    /// Ramps the flash value down from 1 to 0 over 0.5 s, then back up, and repeats; e.g. at 0.2 s
    /// on the downward ramp it is 1 - 0.4 = 0.6.
    /// </summary>
    IEnumerator BlinkLoopCoroutine()
    {
        float totalTime = 0;
        float duration = 0.5f;
        bool isOn = false;

        while (true)
        {
            totalTime += Time.unscaledDeltaTime;

            float ratio = totalTime / duration;

            float alpha;

            if (isOn)
            {
                alpha = ratio;
            }
            else
            {
                alpha = 1 - ratio;
            }

            alpha = Mathf.Clamp01(alpha);

            foreach (var item in spriteRenderers)
            {
                item.sharedMaterial.SetFloat("_FlashAmount", alpha);
            }

            // Subtracting instead of zeroing keeps the overshoot, so the period does not drift.
            if (totalTime >= duration)
            {
                totalTime -= duration;
                isOn = !isOn;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Resets all pet bonuses and then fills them from abilities paired with values by index. If an
    /// ability appears twice, the last value is used, and abilities not listed are ignored.
    /// petAbilityValues must be at least as long as petAbilitys.
    /// </summary>
    public void SetPetData(PetData data)
    {
        myPetData = data;
        petAttackPowerPercent = 0;
        petCriticalPercent = 0;
        petShieldCoolTime = 0;
        petGoldBonus = 0;
        petBonusHeart = 0;

        for (int i = 0; i < myPetData.petAbilitys.Length; i++)
        {
            switch (myPetData.petAbilitys[i])
            {
                case EPetAbility.ATTACKPOWER:
                    petAttackPowerPercent = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.SHIELDCOOLTIME:
                    petShieldCoolTime = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.CRITICAL:
                    petCriticalPercent = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.GOLDBONUS:
                    petGoldBonus = myPetData.petAbilityValues[i];
                    break;
                case EPetAbility.BONUSHEART:
                    // The heart bonus is truncated to a whole number, e.g. 2.9 becomes 2.
                    petBonusHeart = (int)myPetData.petAbilityValues[i];
                    break;
            }
        }
    }
}
