/*
 * Drives the credits and ending scenes through HostTest, advancing time with waits and checking
 * component fields and the printed "scene:" and "sound:" lines at set moments. Waits add up, so
 * each check happens at the sum of the waits before it in that test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : HostTest
{
    [Fact]
    public void CreditsShowTheVersionScrollAndReturnToTheMainMenu()
    {
        Start("credits");
        var credits = GameObject.Find("Credits").GetComponent<Credits>();
        Assert.Equal("Version " + Main.Version, credits.LabelVersion.text);
        // The black overlay is active at start and gone at 1.1 s; the logo is mid-fade then and
        // fully opaque at 2.1 s.
        Assert.True(Main.main.Black.gameObject.activeSelf);
        Wait(1.1f);
        Assert.False(Main.main.Black.gameObject.activeSelf);
        Assert.InRange(credits.LogoGroup.alpha, 0.5f, 0.9f);
        Wait(1);
        Assert.Equal(1, credits.LogoGroup.alpha);
        Wait(4.8f);
        // At 6.9 s the scroll is within 30 of MaxY and mainmenu has not loaded; by 7.1 s it has.
        Assert.InRange(credits.Scroll.anchoredPosition.y, credits.MaxY - 30, credits.MaxY);
        Assert.DoesNotContain("scene: mainmenu", Printed());
        Wait(0.2f);
        Assert.Contains("scene: mainmenu", Printed());
    }

    [Fact]
    public void CreditsGoBackToTheSceneAskedForAndATapEndsThem()
    {
        Start("credits");
        // While LoadingNow is true a click does nothing; once false, a click loads map and resets
        // NeedBackTo and LoadingNow, and the automatic return to mainmenu does not follow within 7
        // s.
        LoadingScreen.NeedBackTo = "map";
        LoadingScreen.LoadingNow = true;
        Run("click", "wait 0.1");
        Assert.DoesNotContain("scene: map", Printed());
        LoadingScreen.LoadingNow = false;
        Run("click", "wait 0.1");
        Assert.Contains("scene: map", Printed());
        Assert.Equal(string.Empty, LoadingScreen.NeedBackTo);
        Assert.False(LoadingScreen.LoadingNow);
        Wait(7);
        Assert.DoesNotContain("scene: mainmenu", Printed());
    }

    [Fact]
    public void EndingPlaysItsSequenceThenLoadsTheMap()
    {
        Start("ending");
        var ending = GameObject.Find("Ending").GetComponent<Ending>();
        Assert.False(ending.labelText.gameObject.activeSelf);
        // Checks fall at 5, 8, 10.5, 19.8 and 20.2 seconds into the sequence.
        Wait(5);
        Assert.Equal(0, ending.Black.color.a);
        Assert.False(ending.Amulet.gameObject.activeSelf);
        Wait(3);
        Assert.Equal(1, ending.Amulet.transform.localScale.x, 2);
        Assert.True(ending.AmuletParticle.isPlaying);
        Wait(2.5f);
        Assert.Equal(0, ending.Chain1.color.a);
        Assert.True(ending.Chain1.GetComponentsInChildren<ParticleSystem>().All(p => p.isPlaying));
        Assert.Equal(1, ending.Chain2.color.a);
        Wait(9.3f);
        Assert.Equal(0, ending.Witch.color.a);
        Assert.InRange(ending.Black.color.a, 0.9f, 1);
        // Reads Output without clearing it, so the full run of sounds is still there for the
        // ordered check below.
        Assert.DoesNotContain("scene: map", Output.ToString());
        Wait(0.4f);
        // Keeps only sound lines and the map load, trimmed, and compares them in order.
        var sounds = Printed().Split('\n').Where(l => l.StartsWith("sound: ") || l.StartsWith("scene: map")).Select(l => l.Trim());
        Assert.Equal(new[] {
            "sound: sfx_teleport", "sound: sfx_amulet_sparkle", "sound: chain_move", "sound: chain_move (delay 1s)",
            "sound: chain_break", "sound: sfx_amulet_sparkle", "sound: chain_move", "sound: chain_move (delay 1s)",
            "sound: chain_break", "sound: sfx_teleport", "sound: sfx_teleport", "scene: map" }, sounds);
    }

    [Fact]
    public void ShowTextTypesTheTermOverAThirdOfItsDuration()
    {
        Start("ending");
        var ending = GameObject.Find("Ending").GetComponent<Ending>();
        // For a three-second duration ShowText returns 3.3 and fills the label with the
        // unformatted term, all hidden; its 11 characters are typed over one second, a third of
        // the duration, so some show at 0.5 s and all by 1.05 s.
        Assert.Equal(3.3f, ending.ShowText("version", 3), 3);
        Assert.Equal("Version {0}", ending.labelText.text);
        Assert.Equal(0, ending.labelText.maxVisibleCharacters);
        Wait(0.5f);
        Assert.InRange(ending.labelText.maxVisibleCharacters, 1, 10);
        Wait(0.55f);
        Assert.Equal(11, ending.labelText.maxVisibleCharacters);
    }
}
