/*
 * At start, calls CrossPromotion.showAds with true, and exposes a method that opens its privacy
 * window with false.
 */
using UnityEngine;

public class TestCaller : MonoBehaviour
{
    void Start()
    {
        Percent.CrossPromotion.showAds(true);
    }

    public void showGDPRWindow() {
        Percent.CrossPromotion.showPrivacyWindow(false);
    }
}
