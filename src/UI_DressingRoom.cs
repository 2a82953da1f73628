/*
 * The costume screen. Its tab buttons open one costume category of the slot manager. An unowned
 * slot opens the buy popup, coloured as the slot manager colours that kind of slot, and the
 * character previews that costume; closing the popup puts the saved costume back on. While the
 * popup is open the character stands at the popup's preview point (CharacterMoveOn/Off, called by
 * the popup itself). The selected slots show the equipped item of each category, on every enable
 * and after each equip. A watched ad for an ad costume is counted here (ShowCostumeAD); the popup
 * grants the costume once the views reach its price.
 */
using UnityEngine;

public class UI_DressingRoom : MonoBehaviour
{
    public static UI_DressingRoom Instance;

    public CharacterCostume characterCostume;
    public CostumeSlotManager slotManager;

    [SerializeField] private CostumeBuyPopup buyPopup;

    [SerializeField] private SelectedSlot headSelectedSlot;
    [SerializeField] private SelectedSlot clothesSelectedSlot;
    [SerializeField] private SelectedSlot pantsSelectedSlot;
    [SerializeField] private SelectedSlot hatSelectedSlot;
    [SerializeField] private SelectedSlot shieldSelectedSlot;

    /// <summary>
    /// The character object that moves, and the point it moves to while the buy popup is open.
    /// </summary>
    [SerializeField] private Transform characterTrans;
    [SerializeField] private Transform characterPopupPos;

    private Vector3 characterOriLocalPos;

    private void Awake()
    {
        Instance = this;
        characterOriLocalPos = characterTrans.localPosition;
    }

    private void OnEnable()
    {
        SelectedSlotRefresh();
    }

    #region Tabs
    public void OpenHead()
    {
        slotManager.OpenHead();
    }

    public void OpenClothes()
    {
        slotManager.OpenClothes();
    }

    public void OpenPants()
    {
        slotManager.OpenPants();
    }

    public void OpenHat()
    {
        slotManager.OpenHat();
    }

    public void OpenShield()
    {
        slotManager.OpenShield();
    }
    #endregion

    public void OpenBuyPopup(CostumeSlot slot)
    {
        EGetCostumeType getType = EGetCostumeType.GOLD;
        switch (slot.mySlotType)
        {
            case ECostumeType.Head:
                getType = slot.myHeadData.type;
                characterCostume.HeadRefresh(slot.myHeadData.key);
                break;
            case ECostumeType.Clothes:
                getType = slot.myClothesData.type;
                characterCostume.ClothesRefresh(slot.myClothesData.key);
                break;
            case ECostumeType.Pants:
                getType = slot.myPantsData.type;
                characterCostume.PantsRefresh(slot.myPantsData.key);
                break;
            case ECostumeType.HAT:
                getType = slot.myHatData.type;
                characterCostume.HatRefresh(slot.myHatData.key);
                break;
            case ECostumeType.SHIELD:
                getType = slot.myShieldData.type;
                characterCostume.ShieldRefresh(slot.myShieldData.key);
                break;
        }

        // The same colour per kind as CostumeSlotManager.SpawnCostumeList gives the slots.
        switch (getType)
        {
            case EGetCostumeType.ADVERTISEMENT:
                buyPopup.SetColor(slotManager.goldColor);
                break;
            case EGetCostumeType.DIAMOND:
                buyPopup.SetColor(slotManager.adColor);
                break;
            case EGetCostumeType.GOLD:
                buyPopup.SetColor(slotManager.diamondColor);
                break;
        }

        buyPopup.SetSlot(slot);
        buyPopup.gameObject.SetActive(true);
    }

    public void CloseBuyPopup()
    {
        buyPopup.gameObject.SetActive(false);
        characterCostume.RefreshCostume();
    }

    public void SelectedSlotRefresh()
    {
        MyData myData = PlayerInfo.Instance.myData;
        headSelectedSlot.SetCostumeData(DataManager.Instance.GetCostumeHead(myData.myCostumeHead));
        clothesSelectedSlot.SetCostumeData(DataManager.Instance.GetCostumeClothes(myData.myCostumeClothes));
        pantsSelectedSlot.SetCostumeData(DataManager.Instance.GetCostumePants(myData.myCostumePants));
        hatSelectedSlot.SetCostumeData(DataManager.Instance.GetCostumeHat(myData.myCostumeHat));
        shieldSelectedSlot.SetCostumeData(DataManager.Instance.GetCostumeShield(myData.myCostumeShield));
    }

    /// <summary>
    /// Counts one watched ad for the slot's costume; true once the views reach its price.
    /// </summary>
    public bool ShowCostumeAD(CostumeSlot slot)
    {
        switch (slot.mySlotType)
        {
            case ECostumeType.Head:
                return PlayerInfo.Instance.ShowCostumeAD(slot.myHeadData.key);
            case ECostumeType.Clothes:
                return PlayerInfo.Instance.ShowCostumeAD(slot.myClothesData.key);
            case ECostumeType.Pants:
                return PlayerInfo.Instance.ShowCostumeAD(slot.myPantsData.key);
            case ECostumeType.HAT:
                return PlayerInfo.Instance.ShowCostumeAD(slot.myHatData.key);
            default:
                return PlayerInfo.Instance.ShowCostumeAD(slot.myShieldData.key);
        }
    }

    public void CharacterMoveOn()
    {
        characterTrans.position = characterPopupPos.position;
    }

    public void CharacterMoveOff()
    {
        characterTrans.localPosition = characterOriLocalPos;
    }
}
