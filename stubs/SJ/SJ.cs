// Stand-in for the publisher's ad/billing bridge SJ (global namespace). Ads: prints the slot,
// counts it as watched and, for the three-argument form, answers at once by
// GameObject.Find(objectName).SendMessage(callbackMethod, slotId) as the SDK's UnitySendMessage
// would. Billing answers unpaid (prints, calls nothing) unless a test sets TestOnlyPaid.
// Flags and ad switches come from SdkSettings (file named by GAME_SDK_SETTINGS).
using System.Collections.Generic;
using UnityEngine;

public class SJ
{
    public static readonly SJ Instance = new SJ();

    /// Test-only switch: when true, pay() reports the purchase as paid (calls the callback with
    /// the product id). Nothing but tests may set it; the game always runs with it false.
    public static bool TestOnlyPaid;

    /// Slot ids of the ads shown (= watched), in order.
    public readonly List<string> WatchedAds = new List<string>();

    public bool isShowADS(string id) { return SdkSettings.ShowAds(); }

    public int getFlag(string key) { return SdkSettings.Flag(key); }

    public void showADS(string id)
    {
        Debug.Log("SJ.showADS: ad slot " + id + " shown and watched");
        WatchedAds.Add(id);
    }

    public void showADS(string objectName, string callbackMethod, string id)
    {
        showADS(id);
        Answer(objectName, callbackMethod, id);
    }

    public void pay(string objectName, string callbackMethod, string productId)
    {
        if (!TestOnlyPaid)
        {
            Debug.Log("SJ.pay: " + productId + " not paid (no store)");
            return;
        }
        Debug.Log("SJ.pay: " + productId + " paid (test switch)");
        Answer(objectName, callbackMethod, productId);
    }

    /// The SDK's exit dialog, answered "exit": calls the callback with param.
    public void exitGame(string objectName, string callbackMethod, string param)
    {
        Debug.Log("SJ.exitGame: exit confirmed");
        Answer(objectName, callbackMethod, param);
    }

    private static void Answer(string objectName, string method, string payload)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null) Debug.Log("SJ: no GameObject named " + objectName + " for " + method);
        else target.SendMessage(method, payload, SendMessageOptions.DontRequireReceiver);
    }
}
