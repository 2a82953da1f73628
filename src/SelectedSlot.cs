/*
 * Shows the icon of one costume piece in a UI slot. There is one overload per costume data type
 * (head, clothes, pants, hat, shield), and each runs the same switch. When the data has no icon,
 * the Image is hidden and oriIconObj is shown in its place. Otherwise the Image gets the icon
 * sprite and oriIconObj is hidden, so after any call exactly one of the two is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedSlot : MonoBehaviour
{
    /// <summary>
    /// Image that displays the costume's own sprite; its whole GameObject is toggled, not just the
    /// sprite.
    /// </summary>
    [SerializeField]
    private Image myImage;
    /// <summary>
    /// Object shown instead of myImage whenever the data carries no icon.
    /// </summary>
    [SerializeField]
    private GameObject oriIconObj;

    public void SetCostumeData(CostumeHeadData data)
    {
        // A null icon means there is nothing to draw, so the fallback object takes the slot.
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumeClothesData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumePantsData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumeHatData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
    public void SetCostumeData(CostumeShieldData data)
    {
        if (data.icon == null)
        {
            myImage.gameObject.SetActive(false);
            oriIconObj.SetActive(true);
        }
        else
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = data.icon;
            oriIconObj.SetActive(false);
        }
    }
}
