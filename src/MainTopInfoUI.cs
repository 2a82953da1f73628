/*
 * Shows the player's coin and crystal counts with digit grouping, and rewrites each Text only when
 * its value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainTopInfoUI : MonoBehaviour
{
    [SerializeField] private Text coinText;
    [SerializeField] private Text crystalText;

    private int prevCoin;
    private int prevCrystal;
    /// <summary>
    /// Reading the values on enable makes the texts correct at once, because LateUpdate writes only
    /// on a change.
    /// </summary>
    void OnEnable()
    {
        prevCoin = PlayerInfo.Instance.SHOWCOIN;
        prevCrystal = PlayerInfo.Instance.SHOWCRYSTAL;
        coinText.text = PlayerInfo.Instance.SHOWCOIN.ToString("N0");
        crystalText.text = PlayerInfo.Instance.SHOWCRYSTAL.ToString("N0");
    }

    private void LateUpdate()
    {
        // Each frame compares against the last shown value. For example, SHOWCOIN changing to
        // 12000 is written once as "12,000" under a culture that groups with commas.
        if (prevCoin != PlayerInfo.Instance.SHOWCOIN && coinText != null)
        {
            coinText.text = PlayerInfo.Instance.SHOWCOIN.ToString("N0");
            prevCoin = PlayerInfo.Instance.SHOWCOIN;
        }

        if (prevCrystal != PlayerInfo.Instance.SHOWCRYSTAL && crystalText != null)
        {
            crystalText.text = PlayerInfo.Instance.SHOWCRYSTAL.ToString("N0");
            prevCrystal = PlayerInfo.Instance.SHOWCRYSTAL;
        }
        
    }
}
