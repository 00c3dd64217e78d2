// Stand-in for the publisher's analytics client (Percent.Event.PercentTracker): logs each event and keeps nothing.
using UnityEngine;

namespace Percent.Event
{
    public class PercentTracker : MonoBehaviour
    {
        public void triggerInAppPurchase(string productId) { Debug.Log("PercentTracker triggerInAppPurchase " + productId); }

        public void triggerSeeAdsReward() { Debug.Log("PercentTracker triggerSeeAdsReward"); }
    }
}
