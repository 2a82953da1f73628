/*
 * Reveals a reward chest's contents one weapon at a time. Enabling the panel clears slots from the
 * last opening, resets the scroll position and shows the chest sprite chosen by SetWoodBox,
 * SetSilverBox or SetGoldBox. Each ShowNextWeapon call hides the chest and the previously revealed
 * slot, so only the newest slot is visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaSystem : MonoBehaviour
{
	[SerializeField]
	private GameObject getItemSlotSrc;

	[SerializeField]
	private RectTransform contentTrans;

	[SerializeField]
	private Image chestImage;

	[SerializeField]
	private GameObject okButton;

	private GameObject prevSpawnObj;

	[SerializeField]
	private Sprite woodBoxSprite;

	[SerializeField]
	private Sprite silverBoxSprite;

	[SerializeField]
	private Sprite goldBoxSprite;

	/// <summary>
	/// Holds every slot spawned since the panel was last enabled, so that OnEnable can destroy them
	/// all.
	/// </summary>
	private List<GetItemSlot> getItemSlotList = new List<GetItemSlot>();

	private void OnEnable()
	{
		contentTrans.anchoredPosition3D = Vector3.zero;
		foreach (GetItemSlot getItemSlot in getItemSlotList)
		{
			Destroy(getItemSlot.gameObject);
		}
		getItemSlotList.Clear();
		UIMainManager.Instance.OnlyScrollBlockOn();
		chestImage.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		UIMainManager.Instance.OnlyScrollBlockOff();
	}

	public void ShowNextWeapon(EWeapon key)
	{
		if (chestImage.gameObject.activeSelf)
		{
			chestImage.gameObject.SetActive(false);
		}
		if (prevSpawnObj != null)
		{
			prevSpawnObj.SetActive(false);
		}
		GameObject slotObj = Instantiate(getItemSlotSrc, contentTrans);
		GetItemSlot getItemSlot = slotObj.GetComponent<GetItemSlot>();
		getItemSlot.SetData(key);
		prevSpawnObj = slotObj;
		getItemSlotList.Add(getItemSlot);
	}

	public void SetWoodBox()
	{
		chestImage.sprite = woodBoxSprite;
	}

	public void SetSilverBox()
	{
		chestImage.sprite = silverBoxSprite;
	}

	public void SetGoldBox()
	{
		chestImage.sprite = goldBoxSprite;
	}
}
