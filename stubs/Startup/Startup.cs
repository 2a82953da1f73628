// Stand-in for the publisher's analytics/receipt SDK Startup (global namespace): prints one line
// per event; receipts are never confirmed, as no validation server can be reached.
using UnityEngine;
using UnityEngine.Purchasing;

public class Startup
{
    public static readonly Startup Instance = new Startup();

    public void SendEvent(string eventName) { Debug.Log("Startup.SendEvent: " + eventName); }

    public void ValidateReceipt(string publicKey, PurchaseEventArgs args, string price, string type)
    {
        Debug.Log("Startup.ValidateReceipt: " + args.purchasedProduct.definition.id + " " + price + " " + type + ": not validated (no server)");
    }
}
