/*
 * Drives one costume shop cell that holds one item of one of five costume kinds, with mySlotType
 * choosing which data field every other method reads. SetCostumeData fills the icon, the
 * translated name, the price and the currency badge, and it also sets the slot type. Check
 * compares the item key with the player's owned and equipped costumes, sets the owned or unowned
 * look and the equipped mark, and then refills the labels. SelectThis either opens the dressing
 * room's buy popup or equips the item, saves, and has the slot manager recheck every slot of the
 * same kind. Check takes its tints from myColor, so when the colour comes from code, SetColor
 * should run before Check, as the manager does.
 */
using UnityEngine;
using NRC.Handlers;
using UnityEngine.UI;

public class CostumeSlot : MonoBehaviour
{
	private Button myButton;

	[SerializeField]
	public Image myImage,mySlotBgImage,myInsideImage;

	[SerializeField]
	public Text myNameText;

	[SerializeField]
	GameObject priceTextObj;

	[SerializeField]
	Text priceText;

	/// <summary>
	/// Currency badges. SetCostumeData turns all three off and then turns at most one back on.
	/// Check also reads whether adsObj is active.
	/// </summary>
	[SerializeField]
	GameObject coinObj,diamondObj,adsObj;

	/// <summary>
	/// Optional: EquippedMe and UnEquippedMe skip it when it is not assigned.
	/// </summary>
	[SerializeField]
	GameObject equippedTextObj;

	[SerializeField]
	SlotColor myColor;

	/// <summary>
	/// Only the data field that matches mySlotType is read. The other four keep whatever they last
	/// held.
	/// </summary>
	[HideInInspector]
	public CostumeHeadData myHeadData;

	public CostumeClothesData myClothesData;

	public CostumePantsData myPantsData;

	public CostumeHatData myHatData;

	public CostumeShieldData myShieldData;

	/// <summary>
	/// Each SetCostumeData overload sets this as its last step. Check, RefreshData, SelectThis, the
	/// buy methods and IsHave all switch on it.
	/// </summary>
	public ECostumeType mySlotType;


	void Awake()
	{
		myButton = GetComponent<Button> ();
	}


	/// <summary>
	/// The outline and the name text are tinted here. The inside fill is left to Check, which
	/// chooses between the have and have-not tints.
	/// </summary>
	public void SetColor(SlotColor slotColor)
	{
		myColor = slotColor;
		mySlotBgImage.color = myColor.outlineColor;
		myNameText.color = myColor.insideHaveColor;
	}


	/// <summary>
	/// Rechecks ownership every time the slot is activated, so a slot that was hidden while another
	/// kind was shown picks up purchases and equips made in the meantime.
	/// </summary>
	void OnEnable()
	{
		Check ();
	}

	/// <summary>
	/// Each branch reads the owned flag and the equipped key for the current kind, then updates the
	/// look, then refills the labels through RefreshData. A type that matches none of the branches
	/// leaves have false and the equipped mark unchanged.
	/// </summary>
	public void Check()
	{
		bool have = false;

		if(ECostumeType.Head == mySlotType)
		{
			have = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);
			// When the item is not owned and SJ.Instance.isShowADS returns false for this kind's
			// id, an active adsObj makes the slot count as owned. For example, an unowned head
			// item whose adsObj is on gets the owned tint and hides its price.
			if (!SJ.Instance.isShowADS("5-1") && have == false) {
				if (null != adsObj) {
					if (adsObj.activeSelf) {
						have = true;
					}
				}
			}

			// The equipped mark depends only on the saved key matching this item, not on whether
			// it is owned.
			if(PlayerInfo.Instance.myData.myCostumeHead == myHeadData.key)
			{
				EquippedMe();
			}
			else
			{
				UnEquippedMe();
			}
		}
		else if(ECostumeType.Clothes == mySlotType)
		{
			have = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);
			if (!SJ.Instance.isShowADS("5-2") && have == false) {
				if (null != adsObj) {
					if (adsObj.activeSelf) {
						have = true;
					}
				}
			}

			if(PlayerInfo.Instance.myData.myCostumeClothes == myClothesData.key)
			{
				EquippedMe();
			}
			else
			{
				UnEquippedMe();
			}
		}
		else if(ECostumeType.Pants == mySlotType)
		{
			have = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
			if (!SJ.Instance.isShowADS("5-3") && have == false) {
				if (null != adsObj) {
					if (adsObj.activeSelf) {
						have = true;
					}
				}
			}

			if(PlayerInfo.Instance.myData.myCostumePants == myPantsData.key)
			{
				EquippedMe();
			}
			else
			{
				UnEquippedMe();
			}
		}
		else if(ECostumeType.HAT == mySlotType)
		{
			have = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
			if (!SJ.Instance.isShowADS("5-4") && have == false) {
				if (null != adsObj) {
					if (adsObj.activeSelf) {
						have = true;
					}
				}
			}

			if(PlayerInfo.Instance.myData.myCostumeHat == myHatData.key)
			{
				EquippedMe();
			}
			else
			{
				UnEquippedMe();
			}
		}
		else if(ECostumeType.SHIELD == mySlotType)
		{
			have = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
			if (!SJ.Instance.isShowADS("5-5") && have == false) {
				if (null != adsObj) {
					if (adsObj.activeSelf) {
						have = true;
					}
				}
			}

			if(PlayerInfo.Instance.myData.myCostumeShield == myShieldData.key)
			{
				EquippedMe();
			}
			else
			{
				UnEquippedMe();
			}
		}

		// Exactly one of the two looks is applied: either the name is shown or the price object is
		// shown.
		if(true == have)
		{
			HaveAction();
		}
		else
		{
			DontHaveAction();
		}

		// This must come after the ownership test. The adsObj read above therefore sees the state
		// left by the previous fill, because RefreshData resets adsObj again.
		RefreshData();
	}

	/// <summary>
	/// Owned look: the inside fill uses insideHaveColor, the price is hidden and the name is shown.
	/// </summary>
	void HaveAction()
	{
		myInsideImage.color = myColor.insideHaveColor;

		priceTextObj.SetActive (false);
		myNameText.gameObject.SetActive (true);
	}

	/// <summary>
	/// Unowned look: the inside fill uses insideHaveNotColor, the name is hidden and the price is
	/// shown.
	/// </summary>
	void DontHaveAction()
	{
		myInsideImage.color = myColor.insideHaveNotColor;
		myNameText.gameObject.SetActive (false);
		priceTextObj.SetActive (true);
	}

	void EquippedMe()
	{
		if(equippedTextObj) equippedTextObj.SetActive(true);
	}

	void UnEquippedMe()
	{
		if(equippedTextObj) equippedTextObj.SetActive(false);
	}

	/// <summary>
	/// Reapplies the data already stored for the current kind. Each overload writes back the same
	/// mySlotType, so the kind does not change here.
	/// </summary>
	void RefreshData()
	{
		switch (mySlotType) 
		{
			case ECostumeType.Head:
				SetCostumeData(myHeadData);
				break;
			case ECostumeType.Clothes:
				SetCostumeData(myClothesData);
				break;
			case ECostumeType.Pants:
				SetCostumeData(myPantsData);
				break;
			case ECostumeType.HAT:
				SetCostumeData(myHatData);
				break;
			case ECostumeType.SHIELD:
				SetCostumeData(myShieldData);
				break;

		}
	}

	/// <summary>
	/// Stores the head data, fills the visuals, and then marks the slot as a head slot. The four
	/// overloads below repeat these steps for their own kind.
	/// </summary>
	public void SetCostumeData(CostumeHeadData data)
	{
		myHeadData = data;

		// A missing icon hides the image object instead of showing an empty sprite.
		if (myHeadData.icon != null) 
		{
			myImage.gameObject.SetActive(true);
			myImage.sprite = myHeadData.icon;
		}
		else
		{
			myImage.gameObject.SetActive(false);
		}
		myNameText.text = LanguageManager.instance.translate(myHeadData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();
		// N0 adds group separators and no decimals. For example, 12500 becomes 12,500 under a
		// culture that uses commas.
		priceText.text = myHeadData.price.ToString("N0");

		// All three badges are switched off first, so refilling a slot never leaves the previous
		// item's badge visible.
		diamondObj.SetActive (false);
		coinObj.SetActive (false);
		adsObj.SetActive (false);


		switch (myHeadData.type) 
		{
			case EGetCostumeType.DIAMOND:
				diamondObj.SetActive (true);
				break;
			case EGetCostumeType.GOLD: coinObj.SetActive(true);
				break;
			case EGetCostumeType.ADVERTISEMENT:
				// For ad items, the number shown is price minus the ad views counted so far. With
				// price 3 and 1 view the result is 2, which takes the else branch and turns adsObj
				// on. With 3 views the result is 0, which hides priceText and leaves adsObj off. A
				// negative result also takes the else branch.
				if (myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount (myHeadData.key) == 0) {
					priceText.gameObject.SetActive(false);
				} else {
					priceText.text = (myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount (myHeadData.key)).ToString ();
					adsObj.SetActive (true);
					priceText.text = priceText.text + " " + LanguageManager.instance.translate ("LEFT");
					priceText.text = "";
				}
				break;
		}

		// Set last, so the stored data and the slot kind always agree once this returns.
		mySlotType = ECostumeType.Head;
	}

	/// <summary>
	/// Same steps as the head overload, for clothes data and the Clothes kind.
	/// </summary>
	public void SetCostumeData(CostumeClothesData data)
	{
		myClothesData = data;
		if (myClothesData.icon != null) 
		{
			myImage.gameObject.SetActive(true);
			myImage.sprite = myClothesData.icon;
		}
		else
		{
			myImage.gameObject.SetActive(false);
		}
		myNameText.text = LanguageManager.instance.translate(myClothesData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();
		priceText.text = myClothesData.price.ToString("N0");

		diamondObj.SetActive (false);
		coinObj.SetActive (false);
		adsObj.SetActive (false);

		switch (myClothesData.type) 
		{
		case EGetCostumeType.DIAMOND:
			diamondObj.SetActive (true);
			break;
		case EGetCostumeType.GOLD: coinObj.SetActive(true);
			break;
		case EGetCostumeType.ADVERTISEMENT:
			if (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount (myClothesData.key) == 0) {
				priceText.gameObject.SetActive(false);
			} else {
				priceText.text = (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount (myClothesData.key)).ToString ();
				adsObj.SetActive (true);
				priceText.text = priceText.text + " " + LanguageManager.instance.translate ("LEFT");
				priceText.text = "";
			}
			break;
		}

		mySlotType = ECostumeType.Clothes;
	}

	/// <summary>
	/// Same steps as the head overload, for pants data and the Pants kind.
	/// </summary>
	public void SetCostumeData(CostumePantsData data)
	{
		myPantsData = data;

		if (myPantsData.icon != null) 
		{
			myImage.gameObject.SetActive(true);
			myImage.sprite = myPantsData.icon;
		}
		else
		{
			myImage.gameObject.SetActive(false);
		}
		myNameText.text = LanguageManager.instance.translate(myPantsData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();
		priceText.text = myPantsData.price.ToString("N0");

		diamondObj.SetActive (false);
		coinObj.SetActive (false);
		adsObj.SetActive (false);

		switch (myPantsData.type) 
		{
		case EGetCostumeType.DIAMOND:
			diamondObj.SetActive (true);
			break;
		case EGetCostumeType.GOLD: coinObj.SetActive(true);
			break;
		case EGetCostumeType.ADVERTISEMENT:
			if (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount (myPantsData.key) == 0) {
				priceText.gameObject.SetActive(false);
			} else {
				priceText.text = (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount (myPantsData.key)).ToString ();
				adsObj.SetActive (true);
				priceText.text = priceText.text + " " + LanguageManager.instance.translate ("LEFT");
				priceText.text = "";
			}
			break;
		}

		mySlotType = ECostumeType.Pants;
	}

	/// <summary>
	/// Same steps as the head overload, for hat data and the HAT kind.
	/// </summary>
	public void SetCostumeData(CostumeHatData data)
	{
		myHatData = data;

		if (myHatData.icon != null) 
		{
			myImage.gameObject.SetActive(true);
			myImage.sprite = myHatData.icon;
		}
		else
		{
			myImage.gameObject.SetActive(false);
		}
		myNameText.text = LanguageManager.instance.translate(myHatData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();
		priceText.text = myHatData.price.ToString("N0");

		diamondObj.SetActive (false);
		coinObj.SetActive (false);
		adsObj.SetActive (false);

		switch (myHatData.type) 
		{
		case EGetCostumeType.DIAMOND:
			diamondObj.SetActive (true);
			break;
		case EGetCostumeType.GOLD: coinObj.SetActive(true);
			break;
		case EGetCostumeType.ADVERTISEMENT:
			if (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount (myHatData.key) == 0) {
				priceText.gameObject.SetActive(false);
			} else {
				priceText.text = (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount (myHatData.key)).ToString ();
				adsObj.SetActive (true);
				priceText.text = priceText.text + " " + LanguageManager.instance.translate ("LEFT");
				priceText.text = "";
			}
			break;
		}

		mySlotType = ECostumeType.HAT;
	}

	/// <summary>
	/// Same steps as the head overload, for shield data and the SHIELD kind.
	/// </summary>
	public void SetCostumeData(CostumeShieldData data)
	{
		myShieldData = data;

		if (myShieldData.icon != null) 
		{
			myImage.gameObject.SetActive(true);
			myImage.sprite = myShieldData.icon;
		}
		else
		{
			myImage.gameObject.SetActive(false);
		}
		myNameText.text = LanguageManager.instance.translate(myShieldData.name);
		myNameText.font = LanguageManager.instance.getLanguageFont();
		priceText.text = myShieldData.price.ToString("N0");

		diamondObj.SetActive (false);
		coinObj.SetActive (false);
		adsObj.SetActive (false);

		switch (myShieldData.type) 
		{
		case EGetCostumeType.DIAMOND:
			diamondObj.SetActive (true);
			break;
		case EGetCostumeType.GOLD: coinObj.SetActive(true);
			break;
		case EGetCostumeType.ADVERTISEMENT:
			if (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount (myShieldData.key) == 0) {
				priceText.gameObject.SetActive(false);
			} else {
				priceText.text = (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount (myShieldData.key)).ToString ();
				adsObj.SetActive (true);
				priceText.text = priceText.text + " " + LanguageManager.instance.translate ("LEFT");
				priceText.text = "";
			}
			break;
		}

		mySlotType = ECostumeType.SHIELD;
	}



	/// <summary>
	/// An unowned item opens the buy popup with this slot. An owned item is equipped by writing its
	/// key into the player data. The preview, the save file, this kind's slot list and the
	/// selected-slot view are then refreshed, in that order.
	/// </summary>
	public void SelectThis()
	{
		Debug.Log ("--------------1--------------");
		string adSlotId = "5";
		switch (mySlotType) {
			case ECostumeType.Head:
				adSlotId = "5-1";
				Debug.Log ("--------------1--------------this.myHeadData.key：" + myHeadData.key);
				break;
			case ECostumeType.Clothes:
				adSlotId = "5-2";
				Debug.Log ("--------------1--------------this.myClothesData.key：" + myClothesData.key);
				break;
			case ECostumeType.Pants:
				adSlotId = "5-3";
				Debug.Log ("--------------1--------------this.myPantsData.key：" + myPantsData.key);
				break;
			case ECostumeType.HAT:
				adSlotId = "5-4";
				Debug.Log ("--------------1--------------this.myHatData.key：" + myHatData.key);
				break;
			case ECostumeType.SHIELD:
				adSlotId = "5-5";
				Debug.Log ("--------------1--------------this.myShieldData.key：" + myShieldData.key);
				break;
		}
		// IsHave asks PlayerInfo only and does not use the adsObj rule from Check. An item that
		// Check shows as owned through that rule still opens the buy popup here.
		if (IsHave () == false) {
			UI_DressingRoom.Instance.OpenBuyPopup (this);
			AudioManager.Instance.PlaySFX ("ui_card_select");
		} else {
			Debug.Log ("--------------2--------------");
			AudioManager.Instance.PlaySFX ("ui_equip");

			switch (mySlotType) 
			{
				case ECostumeType.Head:
					PlayerInfo.Instance.myData.myCostumeHead = myHeadData.key;
					break;
				case ECostumeType.Clothes:
					PlayerInfo.Instance.myData.myCostumeClothes = myClothesData.key;
					break;
				case ECostumeType.Pants:
					PlayerInfo.Instance.myData.myCostumePants = myPantsData.key;
					break;
				case ECostumeType.HAT:
					PlayerInfo.Instance.myData.myCostumeHat = myHatData.key;
					break;
				case ECostumeType.SHIELD:
					PlayerInfo.Instance.myData.myCostumeShield = myShieldData.key;
					break;
			}

			// The preview is rebuilt from the new key before saving. The manager's Refresh then
			// reruns Check on every slot of this kind, which clears the equipped mark from the
			// previously equipped slot.
			UI_DressingRoom.Instance.characterCostume.RefreshCostume();
		
			PlayerInfo.Instance.SaveData();
			UI_DressingRoom.Instance.slotManager.Refresh(mySlotType);
			UI_DressingRoom.Instance.SelectedSlotRefresh();
		}
	}
	/// <summary>
	/// Equips the current item with no ownership test, then runs the same refresh and save sequence
	/// as the owned branch of SelectThis.
	/// </summary>
	public void Success_ShowADSuccess (string msg) {
		switch (mySlotType) 
		{
		case ECostumeType.Head:
			PlayerInfo.Instance.myData.myCostumeHead = myHeadData.key;
			break;
		case ECostumeType.Clothes:
			PlayerInfo.Instance.myData.myCostumeClothes = myClothesData.key;
			break;
		case ECostumeType.Pants:
			PlayerInfo.Instance.myData.myCostumePants = myPantsData.key;
			break;
		case ECostumeType.HAT:
			PlayerInfo.Instance.myData.myCostumeHat = myHatData.key;
			break;
		case ECostumeType.SHIELD:
			PlayerInfo.Instance.myData.myCostumeShield = myShieldData.key;
			break;
		}

		UI_DressingRoom.Instance.characterCostume.RefreshCostume();

		PlayerInfo.Instance.SaveData();
		UI_DressingRoom.Instance.slotManager.Refresh(mySlotType);
		UI_DressingRoom.Instance.SelectedSlotRefresh();
	}
	/// <summary>
	/// Records the purchase and then goes through SelectThis. That equips the item if IsHave now
	/// reports it as owned, and otherwise opens the buy popup again.
	/// </summary>
	public void BuyThis()
	{
		switch (mySlotType) 
		{
			case ECostumeType.Head:
				PlayerInfo.Instance.BuyCostume(myHeadData.key);
				break;
			case ECostumeType.Clothes:
				PlayerInfo.Instance.BuyCostume(myClothesData.key);
				break;
			case ECostumeType.Pants:
				PlayerInfo.Instance.BuyCostume(myPantsData.key);
				break;
			case ECostumeType.HAT:
				PlayerInfo.Instance.BuyCostume(myHatData.key);
				break;
			case ECostumeType.SHIELD:
				PlayerInfo.Instance.BuyCostume(myShieldData.key);
				break;
		}

		SelectThis();
	}


	/// <summary>
	/// Records the purchase only. Nothing is equipped, saved or refreshed here, so the caller has
	/// to update the display.
	/// </summary>
	public void BuyThis2()
	{
		switch (mySlotType) 
		{
		case ECostumeType.Head:
			PlayerInfo.Instance.BuyCostume(myHeadData.key);
			break;
		case ECostumeType.Clothes:
			PlayerInfo.Instance.BuyCostume(myClothesData.key);
			break;
		case ECostumeType.Pants:
			PlayerInfo.Instance.BuyCostume(myPantsData.key);
			break;
		case ECostumeType.HAT:
			PlayerInfo.Instance.BuyCostume(myHatData.key);
			break;
		case ECostumeType.SHIELD:
			PlayerInfo.Instance.BuyCostume(myShieldData.key);
			break;
		}
	}



	public void UnSelect()
	{
	}

	/// <summary>
	/// Ownership as PlayerInfo reports it for the current kind. Returns false when mySlotType
	/// matches none of the five cases.
	/// </summary>
	bool IsHave()
	{
		bool isHave = false;

		switch (mySlotType) 
		{
		case ECostumeType.Head:
			isHave = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);
			break;
		case ECostumeType.Clothes:
			isHave = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);
			break;
		case ECostumeType.Pants:
			isHave = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
			break;
		case ECostumeType.HAT:
			isHave = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
			break;
		case ECostumeType.SHIELD:
			isHave = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
			break;
		}

		return isHave;
	}
}
