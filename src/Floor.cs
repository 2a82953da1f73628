/*
 * One breakable floor of a Building. Awake gives it hp times BuildingManager.BUILDINGHP, so a
 * floor of hp 10 has 80 at level 4. Hit takes the damage, shows its text (critical, bonus for
 * strong and pet hits, else normal; ratio is the part of the damage the text shows), flashes the
 * sprites, plays the hit sound and, when its building is the nearest, fills the HP bar. At 0 HP the
 * floor breaks: effect and sound, score, coins with the pet gold bonus (doubled when bought), then
 * it leaves its building's floorList and is destroyed; Hit then returns true. Every hit ends with
 * the building's AfterHit. A broken floor ignores further hits.
 */
using System.Collections;
using UnityEngine;

public class Floor : MonoBehaviour
{
    public BigInteger nowHp;
    public BigInteger maxHp;

    public SpriteRenderer[] spriteRenderer;
    public Building myBuilding;
    public FloorBreakEffect fbe;

    /// <summary>
    /// HP in units of BuildingManager.BUILDINGHP, and the score and coins paid when it breaks.
    /// </summary>
    public int hp = 10;
    public int score = 10;
    public int coin = 10;

    protected virtual void Awake()
    {
        if (fbe == null)
        {
            fbe = GetComponent<FloorBreakEffect>();
        }
        if (spriteRenderer == null || spriteRenderer.Length == 0)
        {
            spriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        }
        maxHp = hp * BuildingManager.Instance.BUILDINGHP;
        nowHp = maxHp;
    }

    public void SetHp(BigInteger nowHp, BigInteger maxHp)
    {
        this.nowHp = nowHp;
        this.maxHp = maxHp;
    }

    public bool Hit(BigInteger damage, bool isStrong, float ratio, bool isCritical, bool isPet = false)
    {
        if (nowHp <= 0)
        {
            return false;
        }

        nowHp -= damage;
        if (nowHp <= 0)
        {
            nowHp = 0;
        }

        BigInteger shown = (int)(ratio * 100) * damage / 100;
        Vector3 pos = transform.position;
        if (isCritical)
        {
            UIGameManager.Instance.CriticalDamageUI(pos, shown);
            GameManager.Instance.HitCriticalParticle(pos, Quaternion.identity);
        }
        else if (isStrong || isPet)
        {
            UIGameManager.Instance.BonusDamageUI(pos, shown);
        }
        else
        {
            UIGameManager.Instance.DamageUI(pos, shown);
        }

        if (!isPet)
        {
            fbe.HitSound();
            HitColor();
        }

        if (myBuilding != null && BuildingManager.Instance.IsBetterNearBuilding(myBuilding))
        {
            UIGameManager.Instance.FloorSetActive(true);
            UIGameManager.Instance.FloorHp(nowHp, maxHp);
        }

        bool isBroken = nowHp <= 0;
        if (isBroken)
        {
            Broken();
        }

        if (myBuilding != null)
        {
            myBuilding.AfterHit();
        }
        return isBroken;
    }

    void Broken()
    {
        fbe.BrokenEffect();
        fbe.BrokenSound();

        GameManager.Instance.AddScore(score);

        // The pet gold bonus is in percent, e.g. 20 pays 12 for a coin value of 10.
        int gold = coin + (int)(coin * PlayerController.Instance.petGoldBonus / 100);
        if (PlayerInfo.Instance.myData.isDoubleCoin)
        {
            gold *= 2;
        }
        PlayerInfo.Instance.AddCoin(gold, false);
        UIGameManager.Instance.GetCoin(gold);
        GameManager.Instance.CoinEffect(transform.position);

        if (myBuilding != null)
        {
            myBuilding.floorList.Remove(this);
        }
        Destroy(gameObject);
    }

    public void HitColor()
    {
        StopCoroutine("HitColorCoroutine");
        StartCoroutine("HitColorCoroutine");
    }

    IEnumerator HitColorCoroutine()
    {
        // Real time, since skills hit while time scale is 0; alpha is kept for fading sprites.
        Tint(0.5f);
        yield return new WaitForSecondsRealtime(0.1f);
        Tint(1f);
    }

    void Tint(float value)
    {
        foreach (SpriteRenderer item in spriteRenderer)
        {
            item.color = new Color(1f, value, value, item.color.a);
        }
    }
}
