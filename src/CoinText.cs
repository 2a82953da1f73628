/*
 * Writes a coin amount such as 1234 as "+1,234" into a Text, found among children if unassigned.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinText : MonoBehaviour
{
    [SerializeField] Text myText;

    private void Awake()
    {
        if (myText == null)
        {
            myText = GetComponentInChildren<Text>();
        }
    }

    public void SetCoin(int coin)
    {
        myText.text = "+" + coin.ToString("N0");
    }
}
