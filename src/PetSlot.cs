/*
 * Shows one collection slot for a pet. An owned pet shows its icon and a selected marker when
 * equipped. An unowned pet shows an egg, and four listed pets also show an ad label when
 * SJ.Instance.isShowADS returns true for the pet's key. The name is translated and the background
 * sprite is chosen by grade. SelectThis toggles equipping an owned pet, then saves and refreshes
 * all pet views through UI_Pet. For an unowned pet it either calls showADS for the four listed
 * pets or shows a not-owned message.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetSlot : MonoBehaviour
{
    /// <summary>
    /// adsText is null-checked before every use, so a slot with no label still refreshes.
    /// </summary>
    public Text adsText;
    [SerializeField] private Image slotBackGround;
    [SerializeField] private Image petIcon;
    [SerializeField] private GameObject eggIconObj;
    [SerializeField] private GameObject selectedObj;
    [SerializeField] private Text nameText;

    [SerializeField] private Sprite bgNormalSprite;
    [SerializeField] private Sprite bgEpicSprite;
    [SerializeField] private Sprite bgUniqueSprite;
    [SerializeField] private Sprite bgLegendSprite;

    PetData myPet;

    public void SetPetData(PetData petData)
    {
        myPet = petData;
        Refresh();
    }

    public void Refresh()
    {
        // The label starts hidden on every refresh and is shown again only in the unowned branch
        // below.
        if(null != adsText)
        {
            adsText.gameObject.SetActive(false);
        }

        if (IsHave())
        {
            eggIconObj.SetActive(false);
            
            petIcon.gameObject.SetActive(true);
            petIcon.sprite = myPet.icon;

            // Player data stores one equipped key, so at most one slot shows as selected.
            if (PlayerInfo.Instance.myData.myPet == myPet.key)
            {
                selectedObj.SetActive(true);
            }
            else
            {
                selectedObj.SetActive(false);
            }

            // Owned and unowned names are drawn in different colours.
            nameText.color = myColor.GetColor(159,99,169,255);
        }
        else
        {
            petIcon.gameObject.SetActive(false);
            eggIconObj.SetActive(true);

            selectedObj.SetActive(false);
            
            nameText.color = myColor.GetColor(55,36,60,255);
            
            if(SJ.Instance.isShowADS(myPet.key.ToString()))
            {
                
                // Only these four keys get the label, and SelectThis repeats the same list, so the
                // two lists must change together.
                switch (myPet.key)
                {
                    case EPet.DRAGON:
                    case EPet.GHOST:
                    case EPet.FAIRY:
                    case EPet.CAT:
                    {
                        if(null != adsText)
                        {
                            adsText.gameObject.SetActive(true);
                        }
                        break;
                    }
                    default:
                        break;
                }
               
            }
        }
        nameText.text = LanguageManager.instance.translate(myPet.name);
        nameText.font = LanguageManager.instance.getLanguageFont();
        
        // Grades C, B, A and S map to the normal, epic, unique and legend backgrounds; any other
        // grade keeps whatever sprite the slot already had.
        switch (myPet.grade)
        {
            case EObjectClass.C:
                slotBackGround.sprite = bgNormalSprite;
                break;
            case EObjectClass.B:
                slotBackGround.sprite = bgEpicSprite;
                break;
            case EObjectClass.A:
                slotBackGround.sprite = bgUniqueSprite;
                break;
            case EObjectClass.S:
                slotBackGround.sprite = bgLegendSprite;
                break;
        }
    }

    bool IsHave()
    {
        return PlayerInfo.Instance.IsHavePet(myPet.key);
    }

    public void SelectThis()
    {
        if (IsHave())
        {
            AudioManager.Instance.PlaySFX("ui_equip");

            // Tapping the equipped pet again unequips it by storing NONE; otherwise this pet
            // replaces the previous one. Both branches save before refreshing the views.
            if (PlayerInfo.Instance.myData.myPet == myPet.key)
            {
                PlayerInfo.Instance.myData.myPet = EPet.NONE;
                PlayerInfo.Instance.SaveData();
                UI_Pet.Instance.PetRefresh();
                UI_Pet.Instance.PetSlotRefresh();
            }
            else
            {
                PlayerInfo.Instance.myData.myPet = myPet.key;
                PlayerInfo.Instance.SaveData();

                UI_Pet.Instance.PetRefresh();
                UI_Pet.Instance.PetSlotRefresh();
            }
        }
        else
        {
            Debug.Log("---------------广告位6");
                if(SJ.Instance.isShowADS( myPet.key.ToString()))
                {
                    switch (myPet.key)
                    {
                        case EPet.DRAGON:
                        case EPet.GHOST:
                        case EPet.FAIRY:
                        case EPet.CAT:
                        {
                            // Passes a receiver name, a callback name and the pet key, and returns
                            // early so the not-owned message is skipped.
                            SJ.Instance.showADS("@IAPManager", "Success_GetPet", myPet.key.ToString());
                            return;
                        }
                        default:
                            break;
                    }
                    
                }
                
            // Reached for unowned pets outside the four listed, or when isShowADS returns false.
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("nohavepet"));
        }
    }
}
