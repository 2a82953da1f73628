/*
 * Applies costume sprites to the character's body-part renderers in two forms: the parameterless
 * refreshes read the player's saved selections from PlayerInfo, and the keyed overloads show any
 * given key. Each part looks up its data through DataManager and copies the sprites field by
 * field. RefreshCostume runs all five on Awake and on every enable, so the look follows the saved
 * data whenever the object is shown.
 */
using UnityEngine;


public class CharacterCostume : MonoBehaviour
{
    /// <summary>
    /// The hat renderer's whole object is toggled, unlike the other renderers, whose sprites are
    /// only swapped.
    /// </summary>
    [SerializeField] SpriteRenderer hatSR;
    [SerializeField] SpriteRenderer headSR;
    [SerializeField] SpriteRenderer shieldSR;
    
    [SerializeField] SpriteRenderer neckSR;
    [SerializeField] SpriteRenderer bodySR;
    [SerializeField] SpriteRenderer leftArmSR;
    [SerializeField] SpriteRenderer leftElbowSR;
    [SerializeField] SpriteRenderer leftHandSR;
    [SerializeField] SpriteRenderer rightArmSR;
    [SerializeField] SpriteRenderer rightElbowSR;
    [SerializeField] SpriteRenderer rightHandSR;
    [SerializeField] SpriteRenderer buttSR;
    [SerializeField] SpriteRenderer leftFootSR;
    [SerializeField] SpriteRenderer leftLeg2SR;
    [SerializeField] SpriteRenderer leftLeg1SR;
    [SerializeField] SpriteRenderer rightFootSR;
    [SerializeField] SpriteRenderer rightLeg2SR;
    [SerializeField] SpriteRenderer rightLeg1SR;

    /// <summary>
    /// Awake and OnEnable both refresh, so on first activation the sprites are set twice.
    /// </summary>
    private void Awake() {
        RefreshCostume();
    }

    private void OnEnable() {
        RefreshCostume();
    }

    public void RefreshCostume()
    {
        HeadRefresh();
        ClothesRefresh();
        PantsRefresh();
        HatRefresh();
        ShieldRefresh();
    }

    public void HeadRefresh()
    {
        // An entry without a head sprite leaves the head renderer blank, because the sprite is
        // assigned as is.
        CostumeHeadData info = DataManager.Instance.GetCostumeHead(PlayerInfo.Instance.myData.myCostumeHead);

        headSR.sprite = info.head;
    }

    public void ClothesRefresh()
    {
        // Clothes cover the torso and both arms: eight renderers change together from one data
        // entry.
        CostumeClothesData info = DataManager.Instance.GetCostumeClothes(PlayerInfo.Instance.myData.myCostumeClothes);

        bodySR.sprite = info.body;
        neckSR.sprite = info.neck;
        leftArmSR.sprite = info.left_arm;
        leftElbowSR.sprite = info.left_elbow;
        leftHandSR.sprite = info.left_hand;
        rightArmSR.sprite = info.right_arm;
        rightElbowSR.sprite = info.right_elbow;
        rightHandSR.sprite = info.right_hand;
    }

    public void PantsRefresh()
    {
        // Pants cover the butt, both legs and both feet: seven renderers from one entry.
        CostumePantsData info = DataManager.Instance.GetCostumePants(PlayerInfo.Instance.myData.myCostumePants);

        
        buttSR.sprite = info.butt;
        leftFootSR.sprite = info.left_foot;
        leftLeg2SR.sprite = info.left_leg2;
        leftLeg1SR.sprite = info.left_leg1;
        rightFootSR.sprite = info.right_foot;
        rightLeg2SR.sprite = info.right_leg2;
        rightLeg1SR.sprite = info.right_leg1;
    }

    public void HatRefresh()
    {
        CostumeHatData info = DataManager.Instance.GetCostumeHat(PlayerInfo.Instance.myData.myCostumeHat);
        // A hat entry without a sprite hides the hat object instead of showing an empty sprite; a
        // later hat with a sprite turns it back on.
        if (info.hat != null)
        {
            hatSR.gameObject.SetActive(true);
            hatSR.sprite = info.hat;
        }
        else
        {
            hatSR.gameObject.SetActive(false);
        }
    }
    public void ShieldRefresh()
    {
        CostumeShieldData info = DataManager.Instance.GetCostumeShield(PlayerInfo.Instance.myData.myCostumeShield);
        // Unlike the hat, a shield entry with no sprite keeps whatever shield sprite was shown
        // before and never hides the renderer.
        if (info.shield != null)
        {
            shieldSR.sprite = info.shield;
        }
    }







    /// <summary>
    /// Keyed overloads follow the same rules as the saved-selection versions but take the costume
    /// key directly, without reading PlayerInfo.
    /// </summary>
    public void HeadRefresh(ECostumeHead key)
    {
        CostumeHeadData info = DataManager.Instance.GetCostumeHead(key);

        headSR.sprite = info.head;
    }

    public void ClothesRefresh(ECostumeClothes key)
    {
        CostumeClothesData info = DataManager.Instance.GetCostumeClothes(key);

        bodySR.sprite = info.body;
        neckSR.sprite = info.neck;
        leftArmSR.sprite = info.left_arm;
        leftElbowSR.sprite = info.left_elbow;
        leftHandSR.sprite = info.left_hand;
        rightArmSR.sprite = info.right_arm;
        rightElbowSR.sprite = info.right_elbow;
        rightHandSR.sprite = info.right_hand;
    }

    public void PantsRefresh(ECostumePants key)
    {
        CostumePantsData info = DataManager.Instance.GetCostumePants(key);

        
        buttSR.sprite = info.butt;
        leftFootSR.sprite = info.left_foot;
        leftLeg2SR.sprite = info.left_leg2;
        leftLeg1SR.sprite = info.left_leg1;
        rightFootSR.sprite = info.right_foot;
        rightLeg2SR.sprite = info.right_leg2;
        rightLeg1SR.sprite = info.right_leg1;
    }

    public void HatRefresh(ECostumeHat key)
    {
        CostumeHatData info = DataManager.Instance.GetCostumeHat(key);
        if (info.hat != null)
        {
            hatSR.gameObject.SetActive(true);
            hatSR.sprite = info.hat;
        }
        else
        {
            hatSR.gameObject.SetActive(false);
        }
    }
    public void ShieldRefresh(ECostumeShield key)
    {
        CostumeShieldData info = DataManager.Instance.GetCostumeShield(key);
        if (info.shield != null)
        {
            shieldSR.sprite = info.shield;
        }
    }
}
