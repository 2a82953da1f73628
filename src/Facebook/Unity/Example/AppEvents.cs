/*
 * An example menu button that logs an achievement-unlocked app event with one description
 * parameter, then writes a log line pointing to analytics for the current app id.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                Status = "Logged FB.AppEvent";
                // Passing null as the second argument leaves the event's value-to-sum unset.
                FB.LogAppEvent(
                    "fb_mobile_achievement_unlocked",
                    null,
                    new Dictionary<string, object>()
                    {
                            {
                                "fb_description", "Clicked 'Log AppEvent' button"
                            }
                    });
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
