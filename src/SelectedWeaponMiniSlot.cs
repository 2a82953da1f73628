/*
 * Shows the name, damage and bonus damage of one weapon. On enable it loads the player's selected
 * weapon from InventoryManager, and SetWeaponData can swap the weapon and redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedWeaponMiniSlot : MonoBehaviour
{
    private MyWeaponData selectedWeapon;
    [SerializeField]
    private Image weaponImage;
    [SerializeField]
    private Text weaponNameText;
    [SerializeField]
    private Text weaponDamageText;
    [SerializeField]
    private Text weaponBonusDamageText;
    [SerializeField]
    private Text totalBonusText;

    private void OnEnable()
    {
        SetWeaponData(InventoryManager.Instance.GetWeaponData(InventoryManager.Instance.myData.selectWeaponKey));
    }

    public void SetWeaponData(MyWeaponData data)
    {
        selectedWeapon = data;
        Refresh();
    }

    public void Refresh()
    {
        // With no weapon set, the texts keep whatever they showed before.
        if(selectedWeapon == null)
        {
            return;
        }
        weaponNameText.text = selectedWeapon.baseData.weaponName;
        weaponDamageText.text = selectedWeapon.Damage.ToStringN0();
        BigInteger bonus = InventoryManager.Instance.GetBonusPercent();
        // Bonus damage is Damage * bonus / 100; for example, Damage 250 and bonus 20 give "+50
        // (20%)".
        weaponBonusDamageText.text = string.Format("+{0} ({1}%)", selectedWeapon.Damage * bonus / 100, bonus);
        totalBonusText.text = string.Format("+{0}%", bonus);
    }

    
}
