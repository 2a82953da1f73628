/*
 * Builds the equipment grid from inventory weapon data and keeps a check panel for four upgraded
 * weapons in step with their levels. Refresh is the entry point: it updates the check marks and
 * may grant the royal blade, then destroys the old slot objects and creates sixteen new ones.
 * Other code reaches the manager through the static Instance to deselect slots or look one up by
 * id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EquipmentSlotManager : MonoBehaviour {

    public static EquipmentSlotManager Instance;

    [SerializeField] private Transform[] gridTrans;
    [SerializeField] private GameObject equipmentSlotSrc;

    /// <summary>
    /// These are parallel arrays indexed 0 to 3 as sword, axe, spear and stick, and for each index
    /// only one of the pair is shown.
    /// </summary>
    [SerializeField] private Text[] checkTextActives;
    [SerializeField] private Text[] checkTextInActives;

    private Dictionary<int, EquipmentSlot> weaponSlotDic = new Dictionary<int, EquipmentSlot>();
    private List<GameObject> blankSlotList = new List<GameObject>();

    void Awake() {
        Instance = this;
    }

    void Start() {
       
    }

    public void Refresh() {
        // The check runs before the respawn, so a royal blade granted here is already in the
        // inventory when the slots read it. AllRemove must come before spawning because
        // Dictionary.Add throws on a key that is still present.
        CheckLegendaryRoyalBlade();
        AllRemove();
        SpawnEquipmentList();
    }

    private void CheckLegendaryRoyalBlade() {

        MyWeaponData swordData = InventoryManager.Instance.GetWeaponData(EWeapon.SWORD_04);
        MyWeaponData axeData = InventoryManager.Instance.GetWeaponData(EWeapon.AXE_04);
        MyWeaponData spearData = InventoryManager.Instance.GetWeaponData(EWeapon.SPEAR_04);
        MyWeaponData stickData = InventoryManager.Instance.GetWeaponData(EWeapon.STICK_04);

        // A weapon counts as full at level 5, and any lower level shows the inactive text and
        // clears this flag.
        bool isAllFullLevel = true;

        if (swordData.Level < 5) {
            checkTextActives[0].gameObject.SetActive(false);
            checkTextInActives[0].gameObject.SetActive(true);
            isAllFullLevel = false;
        } else {
            checkTextActives[0].gameObject.SetActive(true);
            checkTextInActives[0].gameObject.SetActive(false);
        }

        if (axeData.Level < 5) {
            checkTextActives[1].gameObject.SetActive(false);
            checkTextInActives[1].gameObject.SetActive(true);
            isAllFullLevel = false;
        } else {
            checkTextActives[1].gameObject.SetActive(true);
            checkTextInActives[1].gameObject.SetActive(false);
        }

        if (spearData.Level < 5) {
            checkTextActives[2].gameObject.SetActive(false);
            checkTextInActives[2].gameObject.SetActive(true);
            isAllFullLevel = false;
        } else {
            checkTextActives[2].gameObject.SetActive(true);
            checkTextInActives[2].gameObject.SetActive(false);
        }

        if (stickData.Level < 5) {
            checkTextActives[3].gameObject.SetActive(false);
            checkTextInActives[3].gameObject.SetActive(true);
            isAllFullLevel = false;
        } else {
            checkTextActives[3].gameObject.SetActive(true);
            checkTextInActives[3].gameObject.SetActive(false);
        }

        // The blade is granted with quantity 1, and the IsHave check stops repeated refreshes from
        // adding it again.
        if (isAllFullLevel) {
            MyWeaponData royalBladeData = InventoryManager.Instance.GetWeaponData(EWeapon.ROYALBLADE);
            if (!royalBladeData.IsHave) {
                InventoryManager.Instance.AddNewWeapon(EWeapon.ROYALBLADE, 1);
            }
        }
    }

    private void SpawnEquipmentList() {

        if (equipmentSlotSrc == null)
            return;
        
        
        for(int i= 0; i < 17;i++) {
            if (i >= 16)
                return;

            // Each parent gets four slots: i / 4 sends index 5 to gridTrans[1] and index 15 to
            // gridTrans[3], so gridTrans needs four entries.
            GameObject slot = Instantiate(equipmentSlotSrc, gridTrans[i/4]);
            EquipmentSlot equipmentSlot = slot.GetComponent<EquipmentSlot>();
            equipmentSlot.SetEquipmentSlot(InventoryManager.Instance.myWeaponDataDic[(EWeapon)i]);
            weaponSlotDic.Add(i, equipmentSlot);
        }   
    }

    private void AllRemove() {
        // The values are copied to a list first, so the dictionary is not read while its objects
        // are being destroyed.
        List<EquipmentSlot> removeList = new List<EquipmentSlot>(weaponSlotDic.Values);
        for (int i = 0; i < removeList.Count; i++)
            Destroy(removeList[i].gameObject);
        weaponSlotDic.Clear();
    }

    public void AllUnSelectSlot(MyWeaponData selectWeapon) {

        foreach (var item in weaponSlotDic) {

            // This is a reference comparison, so every slot except the one holding the same data
            // object is deselected.
            if (item.Value.weaponData != selectWeapon) {
                item.Value.UnSelect();
            }
        }
    }

    public EquipmentSlot GetWeaponSlot(int id) {

        // Returns null for an id with no slot, including before the first Refresh.
        if (weaponSlotDic.ContainsKey(id)) {
            return weaponSlotDic[id];
        } 

        return null;
    }
}
