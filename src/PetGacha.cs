/*
 * Drives the egg-cracking popup. Each opening rebuilds the list of unowned pets, clears any
 * previously shown pet, restores the egg visuals and resets the tap counter to 100. Each pointer
 * press subtracts random damage, shakes the egg and spawns a floating number. When the counter
 * reaches zero, GetPet draws a random unowned pet, shows it above the UI, records and saves
 * ownership and refreshes the pet screens. The close button appears 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PetGacha : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] Transform numberParentTrans;
    [SerializeField] Transform petSpawnParentTrans;
    [SerializeField] RectTransform eggTrans;
    [SerializeField] GameObject textObj;
    [SerializeField] GameObject closeBtnObj;
    GameObject prevSpawnPetObj;
    [SerializeField] GameObject[] petSpawnDisableObjs;
    [SerializeField] Text countText;
    [SerializeField] Text getPetNameText;
    [SerializeField] ParticleSystem getPetParticle;
    int count = 1000;
    List<EPet> dontHaveList = new List<EPet>();
    /// <summary>
    /// When false, any tap skips the damage roll and awards a pet at once.
    /// </summary>
    [SerializeField] bool isTapToDamage = true;
    void OnEnable()
    {
        dontHaveList.Clear();
        
        // Only enum values 1 through 10 are ever offered; 0 and anything from 11 up never enter
        // the list.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                dontHaveList.Add((EPet)i);
            }
        }
        
        if (prevSpawnPetObj != null)
            Destroy(prevSpawnPetObj);
        // Restores the egg visuals that GetPet hid during the previous opening.
        foreach (var petSpawnDisableObj in petSpawnDisableObjs)
            petSpawnDisableObj.SetActive(true);

        // Every opening starts a fresh egg at 100, replacing the field's initial value.
        count = 100;
        countText.text = count.ToString();
        closeBtnObj.SetActive(false);
        getPetNameText.gameObject.SetActive(false);
    }

    void OnDisable()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // After the egg breaks the counter stays at 0, so taps do nothing until the popup is
        // enabled again.
        if (count == 0)
            return;
        GachaTapTap();
    }

    public void GachaTapTap(bool isDouble = false)
    {
        if (isTapToDamage)
        {
            {
                // The integer Random.Range excludes its maximum, so rolls are 1 to 5, and any roll
                // above 1 is rerolled. A 1 therefore comes up 1/5 + 4/5 × 1/5 = 36% of the time,
                // and each of 2 to 5 comes up 16%; isDouble turns, say, 3 into 6.
                int damage = Random.Range(1, 6);
                if (damage > 1)
                {
                    damage = Random.Range(1, 6);
                }
                if (isDouble)
                {
                    damage *= 2;
                }
                
                count = count - damage;

                // The float Random.Range includes both ends; these values set a random spot for
                // the damage number under numberParentTrans.
                float width = Random.Range(-200, 200f);
                float height = Random.Range(-300f, 400f);

                // Killing the running shake and zeroing the position before each new shake stops
                // rapid taps from leaving the egg off centre.
                eggTrans.DOKill();
                eggTrans.anchoredPosition = Vector3.zero;
                eggTrans.DOShakePosition(0.2f, 30, 20, 180).OnComplete(() =>
                {
                    eggTrans.anchoredPosition = Vector3.zero;
                });

                GameObject generateTextobj = Instantiate(textObj, numberParentTrans);
                RectTransform generateTextTransform = generateTextobj.transform as RectTransform;
                DamageText generateDamageText = generateTextobj.GetComponent<DamageText>();

                generateDamageText.SetDamage(damage);

                generateTextTransform.anchoredPosition3D = new Vector3(width, height);

                // The clamp keeps the display from going negative: 3 minus damage 5 shows 0, not
                // -2.
                if (count <= 0)
                {
                    count = 0;
                    GetPet();
                }
                countText.text = count.ToString();
            }
        }
        else
        {
            count = 0;
            GetPet();
        }
    }

    public void GetPet()
    {
        foreach (var petSpawnDisableObj in petSpawnDisableObjs)
            petSpawnDisableObj.SetActive(false);

        // With every offered pet owned there is nothing to draw, so the chest's 300 diamonds come
        // back, as the store gives them for a pet chest when every pet is owned.
        if (dontHaveList.Count == 0)
        {
            // The flag is cleared first, so AddDiamond's save includes it.
            PlayerInfo.Instance.myData.petGachaPlaying = false;
            PlayerInfo.Instance.AddDiamond(300, true, 0f, 0.2f);
            StartCoroutine(GetPetCoroutine());
            return;
        }

        // The integer Random.Range excludes its maximum, so every index of the unowned list is
        // equally likely.
        int randomIndex = Random.Range(0, dontHaveList.Count);
        EPet ePetResult = dontHaveList[randomIndex];
        
        PetData petData = DataManager.Instance.GetPetData(ePetResult);
        GameObject spawnPet = Instantiate(petData.petPrefabs, petSpawnParentTrans);
        SpriteRenderer[] spawnPetRenderers = spawnPet.GetComponentsInChildren<SpriteRenderer>();

        prevSpawnPetObj = spawnPet;
        getPetNameText.gameObject.SetActive(true);
        getPetNameText.text = LanguageManager.instance.translate(petData.name);
        getPetNameText.font = LanguageManager.instance.getLanguageFont();
        
        // Resets scale and position so the prefab appears centred under petSpawnParentTrans.
        spawnPet.transform.localScale = Vector3.one;
        spawnPet.transform.localPosition = Vector3.zero;
        foreach (var spawnPetRenderer in spawnPetRenderers)
        {
            // Moving every sprite to the FrontUI sorting layer lets the pet draw over the popup.
            spawnPetRenderer.sortingLayerID = SortingLayer.NameToID("FrontUI");
        }
        getPetParticle.Play();
        
        PlayerInfo.Instance.GetPet(ePetResult);
        // The flag is cleared before SaveData, so the saved data includes the change.
        PlayerInfo.Instance.myData.petGachaPlaying = false;
        PlayerInfo.Instance.SaveData();
        
        UI_Pet.Instance.PetRefresh();
        UI_Pet.Instance.PetSlotRefresh();
        
        StartCoroutine(GetPetCoroutine());
    }

    IEnumerator GetPetCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        closeBtnObj.SetActive(true);
    }
    public void Close()
    {
        gameObject.SetActive(false);
        AudioManager.Instance.PlaySFX("ui_popup_close");
    }
}
