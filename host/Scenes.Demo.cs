// The demo scene: the locale text, the cross-promotion caller (with its GDPR window button), the event
// caller and its tracker, the Facebook sample menus (one Button per menu button, named after its label,
// that presses that label on the menu), and buttons named after StageDataManager's inspector tool
// methods execute and execute2 (nothing in the game calls them). The project's Assets folder holds
// Resources/StageJson/, where execute writes and execute2 reads.
using System.IO;
using Facebook.Unity.Example;
using Percent.Event;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    static void Demo()
    {
        Directory.CreateDirectory(Application.dataPath + "/Resources/StageJson");
        Root("EventSystem", false, typeof(EventSystem));
        Transform canvas = Root("Canvas", true, typeof(Canvas)).transform;
        Go("LocaleText", canvas, typeof(Text), typeof(PreciseLocaleText));
        TestCaller caller = Go("TestCaller", canvas, typeof(TestCaller)).GetComponent<TestCaller>();
        OnClick(Go("showGDPRWindow", canvas), caller.showGDPRWindow);
        GameObject events = Go("TestEventCaller", canvas, typeof(PercentTracker), typeof(TestEventCaller));
        Set(events.GetComponent<TestEventCaller>(), "tracker", events);
        foreach (string type in new[] { "AccessTokenMenu", "AppEvents", "AppLinks" })
        {
            MenuBase menu = Go(type, canvas, typeof(PreciseLocale).Assembly.GetType("Facebook.Unity.Example." + type)).GetComponent<MenuBase>();
            foreach (string label in menu.Buttons()) OnClick(Go(label, menu.transform), () => menu.Press(label));
        }
        OnClick(Go("execute", canvas), () => StageDataManager.Instance.execute());
        OnClick(Go("execute2", canvas), () => StageDataManager.Instance.execute2());
        Activate();
    }
}
