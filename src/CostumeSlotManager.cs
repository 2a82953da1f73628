/*
 * Builds and switches the costume shop grid. On Awake it creates one slot for every entry in each
 * of DataManager's five costume lists. Each slot is filled, tinted and moved under the gold, ad or
 * diamond grid according to the entry's purchase type, and is kept in a list per kind. Head slots
 * are left active after spawning, while the other four kinds are deactivated. OpenSlot hides the
 * kind shown last and shows the requested one, and Refresh reruns Check on every slot of one kind
 * after an equip or a purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NRC.Handlers;

public class CostumeSlotManager : MonoBehaviour {

	/// <summary>
	/// Slot prefab; it must carry a CostumeSlot component. When it is unset, SpawnCostumeList
	/// returns at once and every list stays empty.
	/// </summary>
	[SerializeField]
	private GameObject costumeSlotSrc;
	[SerializeField]
	private Transform gridTransGold;
	[SerializeField]
	private Transform gridTransAD;
	[SerializeField]
	private Transform gridTransDia;
	[SerializeField]
	private GameObject lineTemp;

	/// <summary>
	/// In SpawnCostumeList, ad items get goldColor, diamond items get adColor and gold items get
	/// diamondColor.
	/// </summary>
	public SlotColor diamondColor;
	public SlotColor goldColor;
	public SlotColor adColor;

	/// <summary>
	/// Each list holds the slots of one kind in DataManager order. Refresh and OpenSlot walk these
	/// lists, not the grid children.
	/// </summary>
	List<CostumeSlot> headSlotList = new List<CostumeSlot>();
	List<CostumeSlot> clothesSlotList = new List<CostumeSlot>();
	List<CostumeSlot> pantsSlotList = new List<CostumeSlot>();
	List<CostumeSlot> hatSlotList = new List<CostumeSlot>();
	List<CostumeSlot> shieldSlotList = new List<CostumeSlot>();

	/// <summary>
	/// The kind currently shown. It starts at the enum's default value, and OpenSlot returns early
	/// when asked for the kind it already holds.
	/// </summary>
	ECostumeType myLastSelectType;

	void Awake()
	{
		SpawnCostumeList();
	}

	/// <summary>
	/// Only the given kind is rechecked. Calling Check on an inactive slot still updates it, and
	/// that slot checks again through OnEnable when it is shown.
	/// </summary>
	public void Refresh(ECostumeType refreshType)
	{
		switch (refreshType) 
		{
		case ECostumeType.Head:
			foreach (var iter in headSlotList) 
			{
				iter.Check();
			}
			break;
		case ECostumeType.Clothes:
			foreach (var iter in clothesSlotList) 
			{
				iter.Check();
			}
			break;
		case ECostumeType.Pants:
			foreach (var iter in pantsSlotList) 
			{
				iter.Check();
			}
			break;
		case ECostumeType.HAT:
			foreach (var iter in hatSlotList) 
			{
				iter.Check();
			}
			break;
		case ECostumeType.SHIELD:
			foreach (var iter in shieldSlotList) 
			{
				iter.Check();
			}
			break;

		}
	}

	void SpawnCostumeList()
	{
		if(costumeSlotSrc == null) return;

		List<CostumeHeadData> headList = DataManager.Instance.costumeHeadDataList;

		for(int i = 0; i< headList.Count; i++)
		{
			// Each slot is created under the gold grid first and reparented by type below. An
			// entry whose type matches none of the three keeps the gold grid and the prefab's own
			// colour.
			GameObject slot = Instantiate(costumeSlotSrc,gridTransGold);

			CostumeSlot slotScript = slot.GetComponent<CostumeSlot>();

			// The data is set before SetColor and Check, because Check needs both the stored data
			// and myColor.
			slotScript.SetCostumeData(headList[i]);

			headSlotList.Add(slotScript);

			if (headList [i].type == EGetCostumeType.ADVERTISEMENT) {
				slotScript.SetColor (goldColor);
				slotScript.transform.SetParent (gridTransAD);
			} else if (headList [i].type == EGetCostumeType.DIAMOND) {
				slotScript.SetColor (adColor);
				slotScript.transform.SetParent (gridTransDia);
			} else if (headList [i].type == EGetCostumeType.GOLD) {
				slotScript.SetColor (diamondColor);
				slotScript.transform.SetParent (gridTransGold);
			}
			// Head slots are never deactivated in this method, unlike the other four kinds.
			slotScript.Check ();

		}

		List<CostumeClothesData> clothesList = DataManager.Instance.costumeClothesDataList;

		for(int i = 0; i< clothesList.Count; i++)
		{
			GameObject slot = Instantiate(costumeSlotSrc,gridTransGold);

			CostumeSlot slotScript = slot.GetComponent<CostumeSlot>();

			slotScript.SetCostumeData(clothesList[i]);
			// Deactivated right after filling. OnEnable runs Check again when OpenSlot later shows
			// this slot.
			slot.SetActive (false);

			clothesSlotList.Add(slotScript);

			if (clothesList [i].type == EGetCostumeType.ADVERTISEMENT) {
				slotScript.SetColor (goldColor);
				slotScript.transform.SetParent (gridTransAD);
			} else if (clothesList [i].type == EGetCostumeType.DIAMOND) {
				slotScript.SetColor (adColor);
				slotScript.transform.SetParent (gridTransDia);
			} else if (clothesList [i].type == EGetCostumeType.GOLD) {
				slotScript.SetColor (diamondColor);
				slotScript.transform.SetParent (gridTransGold);
			}
			// Still needed while the slot is inactive: it sets the equipped mark and the owned
			// look before the slot is first shown.
			slotScript.Check ();

		}
		List<CostumePantsData> pantsList = DataManager.Instance.costumePantsDataList;

		for(int i = 0; i< pantsList.Count; i++)
		{
			GameObject slot = Instantiate(costumeSlotSrc,gridTransGold);

			CostumeSlot slotScript = slot.GetComponent<CostumeSlot>();

			slotScript.SetCostumeData(pantsList[i]);
			slot.SetActive (false);

			pantsSlotList.Add(slotScript);

			if (pantsList [i].type == EGetCostumeType.ADVERTISEMENT) {
				slotScript.SetColor (goldColor);
				slotScript.transform.SetParent (gridTransAD);
			} else if (pantsList [i].type == EGetCostumeType.DIAMOND) {
				slotScript.SetColor (adColor);
				slotScript.transform.SetParent (gridTransDia);
			} else if (pantsList [i].type == EGetCostumeType.GOLD) {
				slotScript.SetColor (diamondColor);
				slotScript.transform.SetParent (gridTransGold);
			}
			slotScript.Check ();

		}
		List<CostumeHatData> hatList = DataManager.Instance.costumeHatDataList;

		for(int i = 0; i< hatList.Count; i++)
		{
			GameObject slot = Instantiate(costumeSlotSrc,gridTransGold);

			CostumeSlot slotScript = slot.GetComponent<CostumeSlot>();

			slotScript.SetCostumeData(hatList[i]);
			slot.SetActive (false);

			hatSlotList.Add(slotScript);

			if (hatList [i].type == EGetCostumeType.ADVERTISEMENT) {
				slotScript.SetColor (goldColor);
				slotScript.transform.SetParent (gridTransAD);
			} else if (hatList [i].type == EGetCostumeType.DIAMOND) {
				slotScript.SetColor (adColor);
				slotScript.transform.SetParent (gridTransDia);
			} else if (hatList [i].type == EGetCostumeType.GOLD) {
				slotScript.SetColor (diamondColor);
				slotScript.transform.SetParent (gridTransGold);
			}
			slotScript.Check ();

		}
		List<CostumeShieldData> shieldList = DataManager.Instance.costumeShieldDataList;

		for(int i = 0; i< shieldList.Count; i++)
		{
			GameObject slot = Instantiate(costumeSlotSrc,gridTransGold);

			CostumeSlot slotScript = slot.GetComponent<CostumeSlot>();

			slotScript.SetCostumeData(shieldList[i]);
			slot.SetActive (false);

			shieldSlotList.Add(slotScript);

			if (shieldList [i].type == EGetCostumeType.ADVERTISEMENT) {
				slotScript.SetColor (goldColor);
				slotScript.transform.SetParent (gridTransAD);
			} else if (shieldList [i].type == EGetCostumeType.DIAMOND) {
				slotScript.SetColor (adColor);
				slotScript.transform.SetParent (gridTransDia);
			} else if (shieldList [i].type == EGetCostumeType.GOLD) {
				slotScript.SetColor (diamondColor);
				slotScript.transform.SetParent (gridTransGold);
			}
			slotScript.Check ();

		}
	}

	public void OpenHead()
	{
		OpenSlot (ECostumeType.Head);
	}

	public void OpenClothes()
	{
		OpenSlot (ECostumeType.Clothes);
	}

	public void OpenPants()
	{
		OpenSlot (ECostumeType.Pants);
	}

	public void OpenHat()
	{
		OpenSlot (ECostumeType.HAT);
	}

	public void OpenShield()
	{
		OpenSlot (ECostumeType.SHIELD);
	}


	/// <summary>
	/// For example, with Head shown, OpenPants hides every head slot, records Pants, activates
	/// every pants slot and sets each one's world position to zero. Asking for the kind already
	/// recorded does nothing.
	/// </summary>
	public void OpenSlot(ECostumeType selectType)
	{
		if(myLastSelectType == selectType)
		{
			return;
		}

		switch (myLastSelectType) 
		{
			case ECostumeType.Head:
				foreach (var iter in headSlotList) 
				{
					iter.gameObject.SetActive(false);
				}
				break;
			case ECostumeType.Clothes:
				foreach (var iter in clothesSlotList) 
				{
					iter.gameObject.SetActive(false);
				}
				break;
			case ECostumeType.Pants:
				foreach (var iter in pantsSlotList) 
				{
					iter.gameObject.SetActive(false);
				}
				break;
			case ECostumeType.HAT:
				foreach (var iter in hatSlotList) 
				{
					iter.gameObject.SetActive(false);
				}
				break;
			case ECostumeType.SHIELD:
				foreach (var iter in shieldSlotList) 
				{
					iter.gameObject.SetActive(false);
				}
				break;
		}

		// Recorded between the hide pass and the show pass, so the next call knows which list to
		// hide.
		myLastSelectType = selectType;

		switch (myLastSelectType) 
		{
			case ECostumeType.Head:
				foreach (var iter in headSlotList) 
				{
					// Activation fires each slot's OnEnable, which rechecks ownership and the
					// equipped state.
					iter.gameObject.SetActive(true);
					iter.transform.position = Vector3.zero;
				}
				break;
			case ECostumeType.Clothes:
				foreach (var iter in clothesSlotList) 
				{
					iter.gameObject.SetActive(true);
					iter.transform.position = Vector3.zero;
				}
				break;
			case ECostumeType.Pants:
				foreach (var iter in pantsSlotList) 
				{
					iter.gameObject.SetActive(true);
					iter.transform.position = Vector3.zero;
				}
				break;
			case ECostumeType.HAT:
				foreach (var iter in hatSlotList) 
				{
					iter.gameObject.SetActive(true);
					iter.transform.position = Vector3.zero;
				}
				break;
			case ECostumeType.SHIELD:
				foreach (var iter in shieldSlotList) 
				{
					iter.gameObject.SetActive(true);
					iter.transform.position = Vector3.zero;
				}
				break;
		}
		// Runs after every slot of the new kind has been activated.
		StartCoroutine (NextFrame ());
	}



	/// <summary>
	/// Turns lineTemp off, waits one frame with yield return null, then turns it on again, so it is
	/// re-enabled one frame after the switch.
	/// </summary>
	IEnumerator NextFrame(){
		lineTemp.SetActive (false);
		yield return null;
		lineTemp.SetActive (true);
	}
}
