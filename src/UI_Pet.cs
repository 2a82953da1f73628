/*
 * Runs the pet screen. At startup it builds one slot per pet definition into a common, unique or
 * legendary list, and each time the screen opens it refreshes the shown pet, the owned-state
 * arrows for two legendary pets, and the draw buttons. PetRefresh grants PEGASUS whenever both
 * DRAGONREAPER and ANGELCAT are owned, before the spawner and info panel update. A draw spends 300
 * crystals and sets petGachaPlaying in the player data to show the gacha overlay. OnEnable reads
 * that flag to show the overlay again while it is set.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Pet : MonoBehaviour
{
    public static UI_Pet Instance;
    [SerializeField] private Transform contentTrans;//펫 목록 부모
    [SerializeField] private Transform contentUniqueTrans;//펫 목록 부모
    [SerializeField] private Transform contentLegendaryTrans;//펫 목록 부모

    //펫 정보
    [SerializeField] private Image selectedPetIconImage;
    [SerializeField] private Image legendLeftArrowImage;
    [SerializeField] private Image legendRightArrowImage;
    [SerializeField] private Text selectedPetNameText;
    [SerializeField] private Text selectedPetContentText;

    [SerializeField] private PetSpawner petSpawner;

    [SerializeField] private GameObject petSlotSrc;
    [SerializeField] private GameObject petLegendSlotSrc;
    private List<PetSlot> petSlotList = new List<PetSlot>();

    [SerializeField] private GameObject gachaObject;

    [SerializeField] private GameObject getButtonObj;
    [SerializeField] private GameObject getFullButtonObj;

    private PetData selectedPetData;

    //아무것도 없을때 보이는 표시
    [SerializeField] private GameObject infoObj;
    [SerializeField] private GameObject messageObj;

    void Awake()
    {
        Instance = this;
        // Walks enum values 1 up to END minus 1, skipping value 0. Each value must have pet data,
        // because grade is read without a null check.
        for (int i = 1; i < (int)EPet.END; i++)
        {
            PetData petData = DataManager.Instance.GetPetData((EPet)i);
            Transform parent = contentTrans;

            //유니크, 전설 펫이면 다른 판넬에 넣어줌
            if (petData.grade == EObjectClass.A)
            {
                // Grade A pets go to the unique list and grade S pets to the legendary list. All
                // others stay in the common list.
                parent = contentUniqueTrans;
            }
            else if (petData.grade == EObjectClass.S)
            {
                parent = contentLegendaryTrans;
            }

            //슬롯 생성
            GameObject petSlotObj;
            // Only grade S pets use the legendary slot prefab. Grade A pets use the normal prefab
            // inside the unique list.
            if (petData.grade == EObjectClass.S)
            {
                petSlotObj = Instantiate(petLegendSlotSrc, parent);
            }
            else
            {
                petSlotObj = Instantiate(petSlotSrc, parent);
            }
            PetSlot petSlot = petSlotObj.GetComponent<PetSlot>();
            //pet정보 세팅
            petSlot.SetPetData(petData);
            // The list keeps every slot built here so PetSlotRefresh can update them all later
            // without searching the hierarchy.
            petSlotList.Add(petSlot);
        }
    }

    private void OnEnable()
    {
        PetRefresh();
        // Shows the gacha overlay again when a draw was started and the flag has not been cleared
        // yet.
        if (PlayerInfo.Instance.myData.petGachaPlaying)
        {
            gachaObject.SetActive(true);
        }
        else
        {
            gachaObject.SetActive(false);
        }
    }

    public void SetPetData(PetData data)
    {
        selectedPetData = data;
        selectedPetIconImage.color = Color.white;
        selectedPetIconImage.sprite = selectedPetData.icon;
        selectedPetNameText.text = LanguageManager.instance.translate(selectedPetData.name);
        selectedPetNameText.font = LanguageManager.instance.getLanguageFont();
        selectedPetContentText.text = LanguageManager.instance.translate(selectedPetData.content);
        selectedPetContentText.font = LanguageManager.instance.getLanguageFont();
    }

    /// <summary>
    /// 갱신 (front)
    /// </summary>
    public void PetRefresh()
    {
        //조합 됨
        if (PlayerInfo.Instance.IsHavePet(EPet.DRAGONREAPER) && PlayerInfo.Instance.IsHavePet(EPet.ANGELCAT))
        {
            // Runs on every refresh while both parent pets are owned. Granting comes first, so the
            // spawner and the full check below already count PEGASUS.
            PlayerInfo.Instance.GetPet(EPet.PEGASUS);
        }

        petSpawner.Refresh();
        if (PlayerInfo.Instance.myData.myPet == EPet.NONE)
        {
            // With no equipped pet, the icon is cleared and made fully transparent, and the
            // placeholder message replaces the info panel.
            selectedPetIconImage.sprite = null;
            selectedPetIconImage.color = new Color(1, 1, 1, 0);
            selectedPetNameText.text = string.Empty;
            selectedPetContentText.text = string.Empty;
            infoObj.SetActive(false);
            messageObj.SetActive(true);
        }
        else
        {
            infoObj.SetActive(true);
            messageObj.SetActive(false);
            SetPetData(DataManager.Instance.GetPetData(PlayerInfo.Instance.myData.myPet));
        }

        // Runs after the combination grant, so a newly granted PEGASUS counts toward the full set.
        PetFullCheck();

        //DRAGONREAPER 보유 여부
        if (PlayerInfo.Instance.IsHavePet(EPet.DRAGONREAPER))
        {
            // A white arrow marks the pet as owned. A missing pet gets a fixed dark colour from
            // myColor.
            legendLeftArrowImage.color = Color.white;
        }
        else
        {
            legendLeftArrowImage.color = myColor.GetColor(35, 28, 56, byte.MaxValue);
        }

        //ANGELCAT 보유 여부
        if (PlayerInfo.Instance.IsHavePet(EPet.ANGELCAT))
        {
            legendRightArrowImage.color = Color.white;
        }
        else
        {
            legendRightArrowImage.color = myColor.GetColor(35, 28, 56, byte.MaxValue);
        }
    }

    private void PetFullCheck()
    {
        bool fullCheck = true;
        // Counts the collection as full only when every enum value from 1 to 10 is owned. One
        // missing pet keeps the draw button shown.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
                fullCheck = false;
        }

        if (fullCheck)
        {
            getButtonObj.SetActive(false);
            getFullButtonObj.SetActive(true);
        }
        else
        {
            getButtonObj.SetActive(true);
            getFullButtonObj.SetActive(false);
        }
    }

    public void PetSlotRefresh()
    {
        for(int i = 0; i < petSlotList.Count;i++)
        {
            // Each slot refreshes its own view of the pet it was given in Awake.
            petSlotList[i].Refresh();
        }
    }

    /// <summary>
    /// 뽑기 (Front)
    /// </summary>
    public void PetGaCha()
    {
        // The draw needs at least 300 crystals. The flag is set before the deduction and before
        // the overlay opens, so OnEnable can show the overlay again if the screen is reopened.
        if (PlayerInfo.Instance.myData.crystal >= 300)
        {
            PlayerInfo.Instance.myData.petGachaPlaying = true;
            PlayerInfo.Instance.AddDiamond(-300, true, 0f, 0.2f);
            gachaObject.SetActive(true);
        }
        else
        {
            // With too few crystals nothing is spent, and only the translated centre message is
            // shown.
            UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
        }
    }
}
