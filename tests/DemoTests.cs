/*
 * Drives the demo scene reached from the main menu. Each test boots, waits for the menu, loads
 * DemoScene, clicks its buttons, and then checks the printed console output, the view dump or
 * LogView's lines. The stage-tool tests click execute and execute2 in both orders. They show that
 * loading finds a stage only after one has been saved as Base64 text under the test's own data
 * folder, which the fixture empties for every test.
 */
using System;
using System.Linq;
using System.IO;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

public class DemoTests : GameTest
{
    /// Boots to the main menu, loads DemoScene and runs the commands; returns what was printed from the load on.
    static string InDemo(params string[] commands)
    {
        GameHost.Start();
        GameHost.Execute("wait 4");
        return Run(new[] { "load DemoScene" }.Concat(commands).ToArray());
    }

    [Fact]
    public void DemoSceneShowsTheLocaleAnAdAndTheGdprWindowAndTriggersTheTracker()
    {
        string log = InDemo("click showGDPRWindow");
        Assert.Contains("LANGUAGE ID: en_US \nLANGUAGE: en \n", GameHost.Show());
        Assert.Contains("CrossPromotion.showAds: cross-promotion ad shown", log);
        Assert.Contains("CrossPromotion.showPrivacyWindow(False)", log);
        Assert.Contains("PercentTracker.trigger: TestEventCaller", log);
    }

    [Fact]
    public void FacebookMenuButtonsLogTheirResults()
    {
        // Counts the lines already logged, so that only the four lines these clicks add are
        // compared, in click order.
        int before = LogView.Lines.Count;
        InDemo("click Refresh Access Token", "click Log FB App Event", "click Get App Link", "click Fetch Deferred App Link");
        Assert.Equal(new[] { "Error Response:\nNo access token to refresh: no user is signed in",
            "You may see results showing up at https://www.facebook.com/analytics/", "Success Response:\n{}", "Success Response:\n{}" },
            new System.Collections.Generic.List<string>(LogView.Lines).GetRange(before, LogView.Lines.Count - before));
    }

    [Fact]
    public void StageToolFindsNoStageBeforeItSavesOneEncrypted()
    {
        string log = InDemo("click execute2", "click execute");
        string saved = File.ReadAllText(Path.Combine(dataDir, "Resources", "StageJson", "Stage_1.json"));
        // Decoding only shows that the saved file is non-empty Base64; the stage data inside it is
        // not examined here.
        Assert.NotEmpty(Convert.FromBase64String(saved));
        Assert.Contains("Json is Null", log);
        Assert.Null(StageDataManager.Instance.stageData);
    }

    [Fact]
    public void StageToolLoadsTheStageItSaved()
    {
        // Saving first and then loading must run without the null-json message or any exception
        // text in the printed output.
        string log = InDemo("click execute", "click execute2");
        Assert.DoesNotContain("Json is Null", log);
        Assert.DoesNotContain("Exception", log);
    }
}
