/*
 * Spawns weapon attack effects around the hero and, while the equipped weapon is in dragon mode, a
 * dragon effect with camera shake and a sound. A coroutine started in Start reads the weapon class
 * one frame later and stores a size ratio. The four public AttackEffect methods each spawn their
 * own prefab scaled by that ratio, then alternate between the left and right dragon spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroAttackSync : MonoBehaviour
{
    [SerializeField]
    GameObject attack01Src;
    [SerializeField]
    GameObject attack02Src;
    [SerializeField]
    GameObject attack03Src;
    [SerializeField]
    GameObject attack04Src;

    [SerializeField]
    GameObject dragonEffect;

    /// <summary>
    /// Scale applied to spawned attack effects; stays 1 until StartNext runs, and for any weapon
    /// class outside C, B, A and S.
    /// </summary>
    private float ratio = 1f;

    private void Start()
    {
        StartCoroutine(StartNext());
    }

    private IEnumerator StartNext()
    {
        // Waiting one frame lets PlayerController.Instance be assigned before it is read; if it is
        // still null the ratio stays 1.
        yield return null;
        if (PlayerController.Instance == null)
            yield break;
        switch (PlayerController.Instance.myWeapon.weaponData.baseData.weaponClass)
        {
            case EObjectClass.C:
                ratio = 1f;
                break;
            case EObjectClass.B:
                ratio = 1.2f;
                break;
            case EObjectClass.A:
                ratio = 1.5f;
                break;
            // Example: an S-class weapon gives ratio 1.8, so every attack effect is spawned at 1.8
            // times its prefab scale.
            case EObjectClass.S:
                ratio = 1.8f;
                break;
        }
    }

    public void AttackEffect01()
    {
        EffectGen(attack01Src);
        LeftDragon();
    }
    public void AttackEffect02()
    {
        EffectGen(attack02Src);
        RightDragon();
    }
    public void AttackEffect03()
    {
        EffectGen(attack03Src);
        LeftDragon();
    }
    public void AttackEffect04()
    {
        EffectGen(attack04Src);
        RightDragon();
    }

    void EffectGen(GameObject src)
    {
        if (src != null)
        {
            // Parented to the hero so the effect follows it and 0.3 units above its pivot; a null
            // source spawns nothing.
            GameObject gen = Instantiate(src, transform.position + new Vector3(0f, 0.3f, 0f), Quaternion.identity, transform);
            gen.transform.localScale = Vector3.one * ratio;
        }
    }

    void LeftDragon()
    {
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {

            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            // Unparented, about 6.34 units above and 0.7 left of the hero, jittered by up to 0.3
            // sideways and 0 to 0.8 upward.
            GameObject dragon = Instantiate(dragonEffect, transform.position + new Vector3(-0.7f, 6.34f, 0f) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0f, 0.8f), 0f), Quaternion.identity);
            dragon.transform.localScale = Vector3.one;
            dragon.transform.localRotation = Quaternion.Euler(0f, 0f, -145f);

            AudioManager.Instance.PlaySFX("tiger");
        }
    }

    void RightDragon()
    {
        if (PlayerController.Instance.myWeapon.IsDragonMode)
        {

            GameManager.Instance.ShakePositionCamera(0.3f, 0.8f);
            GameObject dragon = Instantiate(dragonEffect, transform.position + new Vector3(0.7f, 6.34f, 0f) + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0f, 0.7f), 0f), Quaternion.identity);
            dragon.transform.localScale = Vector3.one;
            // The 180 degree Y turn mirrors the left dragon, so this one faces the other way from
            // 0.7 units to the right.
            dragon.transform.localRotation = Quaternion.Euler(0f, 180f, -145f);

            AudioManager.Instance.PlaySFX("tiger");
        }
    }
}
