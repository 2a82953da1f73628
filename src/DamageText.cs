/*
 * Shows a damage number on a TextMeshPro label; the setters return the component so calls can be
 * chained.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class DamageText : MonoBehaviour
{
    [SerializeField]
    private Text myText;
    [SerializeField]
    private TextMeshProUGUI myTextPro;

    private void Awake()
    {
        // Replaces any serialized label with the first one found in the children.
        myTextPro = GetComponentInChildren<TextMeshProUGUI>();
    }

    public DamageText SetDamage(BigInteger damage)
    {
        myTextPro.text = damage.ToStringN0();
        return this;
    }

    public DamageText SetColor(Color color)
    {


        return this;
    }


}
