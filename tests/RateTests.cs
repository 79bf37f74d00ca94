/*
 * Tests the rate prompt by starting the host through HostTest, moving RateControl's counters or
 * events, advancing time with waits and checking whether an object named formRate exists. Every
 * Start in one test passes the same data folder, so saved counters carry from one launch to the
 * next, and the launch-count tests rely on this. Answers go to the form as "send formRate"
 * commands, and opening a store page is seen in printed "open:" lines.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using Xunit;

public class RateTests : HostTest
{
    bool FormShown()
    {
        // GameObject.Find returns null when no active object has the name, so the form counts as
        // shown only while formRate is active.
        return GameObject.Find("formRate") != null;
    }

    /// <summary>
    /// Setting NeedShowRateScreen right after the start brings the form up without reaching any
    /// launch or event count; the wait lets it appear.
    /// </summary>
    void StartWithTheFormAsked(params string[] args)
    {
        Start(args);
        RateControl.instance.NeedShowRateScreen = true;
        Wait(1.5f);
    }

    [Fact]
    public void TheThirdLaunchShowsTheForm()
    {
        // Each Start and Quit pair is one launch in the same data folder, so the count builds up,
        // and only the third iteration expects the form.
        for (int launch = 1; launch <= 3; launch++)
        {
            Start("mainmenu");
            Wait(1.5f);
            Assert.Equal(launch == 3, FormShown());
            Quit();
        }
    }

    [Fact]
    public void LaterPromptsNeedEightLaunchesOrTenEvents()
    {
        Start("mainmenu");
        // After the saved values (one prompt, six launches), the next launch expects no form and
        // the one after expects it, with ShowCount rising to 2.
        RateControl.instance.ShowCount = 1;
        RateControl.instance.StartCount = 6;
        RateControl.instance.Save();
        Start("mainmenu");
        Wait(1.5f);
        Assert.False(FormShown());
        Start("mainmenu");
        Wait(1.5f);
        Assert.True(FormShown());
        Assert.Equal(2, RateControl.instance.ShowCount);

        Start("mainmenu");
        // Nine events in a run leave the form hidden and the tenth brings it up without a new
        // launch.
        for (int i = 0; i < 9; i++) RateControl.LogEvent();
        Wait(1.5f);
        Assert.False(FormShown());
        RateControl.LogEvent();
        Wait(1.5f);
        Assert.True(FormShown());
    }

    [Fact]
    public void TheFormWaitsForTheUiAndLeavesIgnoredScenes()
    {
        Start("map");
        RateControl.instance.LevelsToIgnore.Add("map");
        // For four seconds the form stays hidden, even after ten events, while the scene is in
        // LevelsToIgnore and the UI is blocked for three ticks; loading mainmenu lets it appear.
        Main.main.SetBlockedUITickCount(3);
        for (int i = 0; i < 10; i++) RateControl.LogEvent();
        Wait(4);
        Assert.False(FormShown());
        LoadingScreen.LoadLevel("mainmenu");
        Wait(1.5f);
        Assert.True(FormShown());
    }

    [Fact]
    public void KeyRShowsTheFormInTheEditorOnly()
    {
        Start("mainmenu");
        // The same key press is checked with isEditor false and then true, and only the second
        // shows the form.
        Run("key R", "wait 0.1");
        Assert.False(FormShown());
        Application.isEditor = true;
        Run("key R", "wait 0.1");
        Assert.True(FormShown());
    }

    [Fact]
    public void RateNowOpensTheStoreAndNeverAsksAgain()
    {
        StartWithTheFormAsked("mainmenu", "--publisher", "AndroidAmazon");
        // Clears earlier output so the check below sees only what RateNow printed.
        Printed();
        Run("send formRate RateNow");
        Assert.Contains("open: amzn://apps/android?p=" + Application.bundleIdentifier, Printed());
        Assert.False(FormShown());
        // LastVersionRated survives a restart, and ten later events still bring no form.
        Assert.Equal(Main.Version, RateControl.instance.LastVersionRated);
        Start("mainmenu");
        Assert.Equal(Main.Version, RateControl.instance.LastVersionRated);
        for (int i = 0; i < 10; i++) RateControl.LogEvent();
        Wait(1.5f);
        Assert.False(FormShown());
    }

    [Fact]
    public void EachPublisherGetsItsOwnStorePage()
    {
        // Each case gives the publisher, the OS string and the expected page prefix; null means no
        // page is opened. DontAsk is expected to be true in every case.
        var cases = new[] {
            ("GoogleAndroidFull", "Linux", "open: market://details?id="),
            ("iOSFree", "iPhone OS 9.3.2", "open: itms-apps://itunes.apple.com/app/id"),
            ("iOSFull", "iPhone OS 6.1", "open: itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id="),
            ("WindowsStore", "Linux", null),
        };
        foreach (var (publisher, os, page) in cases)
        {
            Start("mainmenu", "--publisher", publisher);
            SystemInfo.operatingSystem = os;
            Printed();
            RateControl.RateNow();
            var printed = Printed();
            if (page == null) Assert.DoesNotContain("open:", printed);
            else Assert.Contains(page + Application.bundleIdentifier, printed);
            Assert.True(RateControl.instance.DontAsk);
        }
    }

    [Fact]
    public void NoThanksStopsAskingAndRemindLaterKeepsCounting()
    {
        StartWithTheFormAsked("mainmenu");
        Run("send formRate RemindLater");
        // RemindLater closes the form but leaves DontAsk false, so ten events bring it back.
        Assert.False(FormShown() || RateControl.instance.DontAsk);
        for (int i = 0; i < 10; i++) RateControl.LogEvent();
        Wait(1.5f);
        Assert.True(FormShown());
        Run("send formRate NoThanks");
        Assert.False(FormShown());
        Assert.True(RateControl.instance.DontAsk);
    }

    [Fact]
    public void TheButtonPulsesWhileTheFormShows()
    {
        StartWithTheFormAsked("mainmenu");
        var button = RateControl.instance.formRate.btRateNow.transform;
        Wait(0.5f);
        // After half a second the button's x scale sits between 1.01 and 1.15; after NoThanks it
        // stops changing.
        Assert.InRange(button.localScale.x, 1.01f, 1.15f);
        Run("send formRate NoThanks");
        var scale = button.localScale.x;
        Wait(0.5f);
        Assert.Equal(scale, button.localScale.x);
    }
}
