/*
 * Keeps one persistent catalogue of game data and answers lookups by enum key. The first instance
 * to wake becomes Instance, survives scene loads and copies each inspector list into a dictionary;
 * any later instance destroys itself. Each getter returns the matching entry, or the type's
 * default (null for a class) when the key is absent, so callers must check the result.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first DataManager to run Awake and never cleared here.
    /// </summary>
    public static DataManager Instance;

    /// <summary>
    /// These lists are read once in Awake, so entries added to them later are not seen by the
    /// getters.
    /// </summary>
    public List<WeaponDataBase> weaponDataList;
    public List<CostumeHeadData> costumeHeadDataList;
    public List<CostumeClothesData> costumeClothesDataList;
    public List<CostumePantsData> costumePantsDataList;
    public List<CostumeHatData> costumeHatDataList;
    public List<CostumeShieldData> costumeShieldDataList;

    public List<PetData> petDataList;
    public List<SkillData> skillDataList;

    /// <summary>
    /// Each dictionary is keyed by its entries' own key field and is filled only in Awake.
    /// </summary>
    private Dictionary<EWeapon, WeaponDataBase> weaponDataBase = new Dictionary<EWeapon, WeaponDataBase>();
    private Dictionary<ECostumeHead, CostumeHeadData> headDataBase = new Dictionary<ECostumeHead, CostumeHeadData>();
    private Dictionary<ECostumeClothes, CostumeClothesData> clothesDataBase = new Dictionary<ECostumeClothes, CostumeClothesData>();
    private Dictionary<ECostumePants, CostumePantsData> pantsDataBase = new Dictionary<ECostumePants, CostumePantsData>();
    private Dictionary<ECostumeHat, CostumeHatData> hatDataBase = new Dictionary<ECostumeHat, CostumeHatData>();
    private Dictionary<ESkill, SkillData> skillDataBase = new Dictionary<ESkill, SkillData>();
    private Dictionary<ECostumeShield, CostumeShieldData> shieldDataBase = new Dictionary<ECostumeShield, CostumeShieldData>();
    private Dictionary<EPet, PetData> petDataBase = new Dictionary<EPet, PetData>();
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // When two entries share a key, the first in list order wins and the rest are skipped
            // instead of throwing. Example: two weapons with the same weaponKey leave only the
            // earlier one reachable.
            foreach (var weaponData in weaponDataList)
            {
                if (!weaponDataBase.ContainsKey(weaponData.weaponKey))
                {
                    weaponDataBase.Add(weaponData.weaponKey, weaponData);
                }
            }

            foreach (CostumeShieldData shield in costumeShieldDataList)
            {
                if (!shieldDataBase.ContainsKey(shield.key))
                {
                    shieldDataBase.Add(shield.key, shield);
                }
            }

            foreach (CostumeHeadData head in costumeHeadDataList)
            {
                if (!headDataBase.ContainsKey(head.key))
                {
                    headDataBase.Add(head.key, head);
                }
            }

            foreach (CostumeClothesData clothes in costumeClothesDataList)
            {
                if (!clothesDataBase.ContainsKey(clothes.key))
                {
                    clothesDataBase.Add(clothes.key, clothes);
                }
            }

            foreach (CostumePantsData pants in costumePantsDataList)
            {
                if (!pantsDataBase.ContainsKey(pants.key))
                {
                    pantsDataBase.Add(pants.key, pants);
                }
            }

            foreach (CostumeHatData hat in costumeHatDataList)
            {
                if (!hatDataBase.ContainsKey(hat.key))
                {
                    hatDataBase.Add(hat.key, hat);
                }
            }

            // Skills are keyed by skillType rather than a key field.
            foreach (SkillData skill in skillDataList)
            {
                if (!skillDataBase.ContainsKey(skill.skillType))
                {
                    skillDataBase.Add(skill.skillType, skill);
                }
            }

            foreach (PetData pet in petDataList)
            {
                if (!petDataBase.ContainsKey(pet.key))
                {
                    petDataBase.Add(pet.key, pet);
                }
            }

        }
        else
        {
            // Any later copy removes its own GameObject, so only the first instance's lists are
            // used.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Checking ContainsKey before the indexer avoids an exception on a missing key, which yields
    /// default instead.
    /// </summary>
    public SkillData GetSkillData(ESkill skillType)
    {
        if (skillDataBase.ContainsKey(skillType))
        {
            return skillDataBase[skillType];
        }
        else
        {
            return default(SkillData);
        }
    }

    /// <summary>
    /// Follows the same pattern as GetSkillData: a missing weapon key returns default rather than
    /// throwing.
    /// </summary>
    public WeaponDataBase GetWeaponData(EWeapon key)
    {
        if (weaponDataBase.ContainsKey(key))
        {
            return weaponDataBase[key];
        }

        return default(WeaponDataBase);
    }

    /// <summary>
    /// All the costume getters follow this pattern, with one dictionary per slot.
    /// </summary>
    public CostumeHeadData GetCostumeHead(ECostumeHead key)
    {
        if (headDataBase.ContainsKey(key))
        {
            return headDataBase[key];
        }

        return default(CostumeHeadData);
    }

    public CostumeClothesData GetCostumeClothes(ECostumeClothes key)
    {
        if (clothesDataBase.ContainsKey(key))
        {
            return clothesDataBase[key];
        }

        return default(CostumeClothesData);
    }

    public CostumePantsData GetCostumePants(ECostumePants key)
    {
        if (pantsDataBase.ContainsKey(key))
        {
            return pantsDataBase[key];
        }

        return default(CostumePantsData);
    }

    public CostumeHatData GetCostumeHat(ECostumeHat key)
    {
        if (hatDataBase.ContainsKey(key))
        {
            return hatDataBase[key];
        }

        return default(CostumeHatData);
    }

    public CostumeShieldData GetCostumeShield(ECostumeShield key)
    {
        if (shieldDataBase.ContainsKey(key))
        {
            return shieldDataBase[key];
        }

        return default(CostumeShieldData);
    }

    /// <summary>
    /// Pet lookups work the same way; an EPet not in petDataList returns default.
    /// </summary>
    public PetData GetPetData(EPet key)
    {
        if (petDataBase.ContainsKey(key))
        {
            return petDataBase[key];
        }

        return default(PetData);
    }
}
