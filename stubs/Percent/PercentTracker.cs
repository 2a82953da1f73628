// Stand-in for the Percent SDK's PercentTracker component (Percent.Event): prints each event.
using UnityEngine;

namespace Percent.Event
{
    public class PercentTracker : MonoBehaviour
    {
        public void trigger() { Debug.Log("PercentTracker.trigger: " + gameObject.name); }

        public void triggerInAppPurchase(string productId) { Debug.Log("PercentTracker.triggerInAppPurchase: " + productId); }
    }
}
