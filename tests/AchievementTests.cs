/*
 * Checks achievement progress, its saving and the pop-ups that announce it by booting scenes
 * through the HostTest helpers. Start loads a scene with command-line style options, Wait lets
 * game time run, and Printed returns the console text printed since it was last called. Quit ends
 * the game so that a later Start boots again. Tests read and change state through the static
 * Main.main and Achievements entry points, then assert on save entries, UI objects and printed
 * lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : HostTest
{
    /// <summary>
    /// Must be called before Start, since the save is read when the scene boots; the JSON holds
    /// only the fields a test needs.
    /// </summary>
    void WriteSave(string json)
    {
        File.WriteAllText(Path.Combine(Data, "savedata.json"), json);
    }

    [Fact]
    public void ProgressClampsAtTheTargetAndCompletesOnce()
    {
        // achiev_02 has a target of 10 (its QtdeMax, checked in the next test), so 9 leaves it one
        // short, and PlusOne completes it, setting Completed, JustCompleted and
        // NeedShowAchievementUnlocked together.
        Start("mainmenu");
        var save = Achievements.GetAchievementSave("achiev_02");
        save.SetQtde(9);
        Assert.False(Achievements.HaveJustCompleted());
        Assert.False(save.Completed);
        save.PlusOne();
        Assert.True(save.Completed && save.JustCompleted && save.NeedShowAchievementUnlocked);
        // Clearing the pop-up flag and then overshooting with 25 shows that progress is clamped to
        // the target of 10 and that a second completion does not queue the pop-up again.
        save.NeedShowAchievementUnlocked = false;
        save.SetQtde(25);
        Assert.Equal(10, save.Qtde);
        Assert.False(save.NeedShowAchievementUnlocked);
        // HaveJustCompleted keeps reporting the completion until DisableJustCompleted clears it.
        Assert.True(Achievements.HaveJustCompleted());
        Achievements.DisableJustCompleted();
        Assert.False(Achievements.HaveJustCompleted());

        // A fresh boot with the Steam publisher option: achiev_04 (target 200) clamps 250 down to
        // 200 and completes, but the test expects no in-game pop-up to be queued for it under this
        // publisher.
        Start("mainmenu", "--publisher", "Steam");
        var steam = Achievements.GetAchievementSave("achiev_04");
        steam.SetQtde(250);
        Assert.Equal(200, steam.Qtde);
        Assert.True(steam.Completed);
        Assert.False(steam.NeedShowAchievementUnlocked);
    }

    [Fact]
    public void EntriesKeepTheirOwnTargetsAndALongListLosesItsFirst36()
    {
        // The stored entry carries QtdeMax 5, which takes the place of achiev_04's default target;
        // entries missing from the save are added with their own targets, giving 36 in all.
        WriteSave("{\"AchievementsList\":[{\"Name\":\"achiev_04\",\"QtdeMax\":5,\"Qtde\":2}]}");
        Start("mainmenu");
        var list = Main.main.SaveData.AchievementsList;
        Assert.Equal(36, list.Count);
        Assert.Equal(5, Achievements.GetAchievementSave("achiev_04").QtdeMax);
        Assert.Equal(10, Achievements.GetAchievementSave("achiev_02").QtdeMax);
        Assert.Equal(300, Achievements.GetAchievementSave("achiev_21").QtdeMax);
        // A 37th entry is added directly. The lookup still finds it with its Qtde of 4, and the
        // assertion after it expects the list to hold only that entry, so the first 36 are gone.
        list.Add(new AchievementSave { Name = "extra", Qtde = 4 });
        Assert.Equal(4, Achievements.GetAchievementSave("extra").Qtde);
        Assert.Equal(new[] { "extra" }, list.Select(s => s.Name));
    }

    [Fact]
    public void BootStartsFreshAndGetsBackWhatQuitSaved()
    {
        // With no save file the boot builds the full list of 36 entries.
        Start("mainmenu");
        Assert.Equal(36, Main.main.SaveData.AchievementsList.Count);
        Achievements.GetAchievementSave("achiev_08").SetQtde(3);
        Main.main.player.GetPowerUpSave(LevelPowerUps.Torch).Level = 2;
        // The second Start must read back both the achievement progress and the power-up level
        // that were set before Quit.
        Quit();
        Start("mainmenu");
        Assert.Equal(3, Achievements.GetAchievementSave("achiev_08").Qtde);
        Assert.Equal(2, Main.main.player.GetPowerUpSave(LevelPowerUps.Torch).Level);
    }

    [Fact]
    public void TheBlackCoverFadesOutWhileTheUiIsBlocked()
    {
        Start("mainmenu");
        var black = Main.main.Black.GetComponent<SpriteRenderer>();
        // The fade lasts about a second. Halfway through, the alpha is near 0.5 and UI input is
        // blocked. Once it ends, the cover is fully transparent and deactivated, and the block
        // counter is back at 0.
        Main.main.FadeOutBlack();
        Wait(0.5f);
        Assert.InRange(black.color.a, 0.4f, 0.6f);
        Assert.True(Main.main.BlockedUITickCount > 0);
        Wait(0.6f);
        Assert.Equal(0, black.color.a);
        Assert.False(black.gameObject.activeSelf);
        Assert.Equal(0, Main.main.BlockedUITickCount);
        // BlockedUITickCount counts down in seconds: 2 is about 1 after one second and is exactly
        // 0 after 2.1, never going below it.
        Main.main.SetBlockedUITickCount(2);
        Wait(1);
        Assert.InRange(Main.main.BlockedUITickCount, 0.9f, 1.1f);
        Wait(1.1f);
        Assert.Equal(0, Main.main.BlockedUITickCount);
    }

    [Fact]
    public void StarsInTheSaveCompleteAchiev04AndShowItsPopUp()
    {
        // Seventy levels with 3 stars each give 210 stars. That is enough for achiev_04 (target
        // 200), while achiev_21 (target 300) only records 210. No call is made after Start, so the
        // boot itself runs the check, and achiev_04's pop-up is up within 1.5 seconds.
        WriteSave("{\"Stars\":[" + string.Join(",", Enumerable.Repeat(3, 70)) + "]}");
        Start("mainmenu");
        Wait(1.5f);
        Assert.True(Achievements.GetAchievementSave("achiev_04").Completed);
        Assert.Equal(210, Achievements.GetAchievementSave("achiev_21").Qtde);
        Assert.True(Main.main.formAchievementUnlocked.gameObject.activeSelf);
        Assert.Equal("achiev_04", Main.main.formAchievementUnlocked.labelTitle.text);
    }

    [Fact]
    public void PopUpsWaitForTheUiTheDialogsAndEachOther()
    {
        Start("mainmenu");
        var form = Main.main.formAchievementUnlocked;
        // Three seconds of UI block plus two completions: the pop-up stays hidden while the block
        // runs, and again while a dialog is open, however long that lasts.
        Main.main.SetBlockedUITickCount(3);
        Achievements.GetAchievementSave("achiev_01").SetQtde(1);
        Achievements.GetAchievementSave("achiev_03").SetQtde(1);
        Wait(2);
        Assert.False(form.gameObject.activeSelf);
        var dialog = new GameObject("dialog");
        Dialogs.ShowDialog(dialog);
        Wait(2);
        Assert.False(form.gameObject.activeSelf);
        // After the dialog closes, the first pop-up (achiev_01) shows within 1.1 seconds while
        // achiev_03 keeps its pending flag. Pop-ups show one at a time, and the second replaces
        // the first between 5 and 10 seconds later.
        Dialogs.CloseDialog(dialog);
        Wait(1.1f);
        Assert.Equal("achiev_01", form.labelTitle.text);
        Assert.True(Achievements.GetAchievementSave("achiev_03").NeedShowAchievementUnlocked);
        Wait(5);
        Assert.Equal("achiev_01", form.labelTitle.text);
        Wait(5);
        Assert.Equal("achiev_03", form.labelTitle.text);
    }

    [Fact]
    public void ProfileFillsChallengeAndPowerUpAchievements()
    {
        Start("mainmenu");
        // UnlockedLevel 31 counts as 30 levels for achiev_06. The check recomputes the
        // profile-based achievements but leaves achiev_02, set by hand, at 3.
        var profile = Main.main.player.SaveData;
        profile.UnlockedLevel = 31;
        Achievements.GetAchievementSave("achiev_02").SetQtde(3);
        Achievements.CheckAchievementsCompleted();
        Assert.Equal(30, Achievements.GetAchievementSave("achiev_06").Qtde);
        Assert.Equal(3, Achievements.GetAchievementSave("achiev_02").Qtde);
        Assert.Equal(0, Achievements.GetAchievementSave("achiev_20").Qtde);
        // achiev_20 only takes the level count once the profile is in challenge mode, and setting
        // Ending then completes it.
        profile.GameMode = GameMode.gmChallenge;
        Achievements.CheckAchievementsCompleted();
        Assert.Equal(30, Achievements.GetAchievementSave("achiev_20").Qtde);
        profile.Ending = true;
        // With Wand at level 3 and Lightning at level 2, the expected results are achiev_14
        // completed at 2, achiev_19 at 1 and achiev_15 still at 0.
        Main.main.player.GetPowerUpSave(LevelPowerUps.Wand).Level = 3;
        Main.main.player.GetPowerUpSave(LevelPowerUps.Lightning).Level = 2;
        Achievements.CheckAchievementsCompleted();
        Assert.True(Achievements.GetAchievementSave("achiev_20").Completed);
        Assert.True(Achievements.GetAchievementSave("achiev_14").Completed);
        Assert.Equal(2, Achievements.GetAchievementSave("achiev_14").Qtde);
        Assert.Equal(1, Achievements.GetAchievementSave("achiev_19").Qtde);
        Assert.Equal(0, Achievements.GetAchievementSave("achiev_15").Qtde);
    }

    [Fact]
    public void PopUpSlidesInWithTitleIconSoundAndOneEvent()
    {
        Start("mainmenu");
        // Discards the boot's output so the following call returns only what Show printed.
        Printed();
        var form = Main.main.formAchievementUnlocked;
        // Show is called directly, outside the queue. It plays the unlock sound, sends exactly one
        // analytics event, and takes the description key and icon sprite from the achievement's
        // name.
        form.Show(Achievements.GetAchievementSave("achiev_07"));
        var printed = Printed();
        Assert.Contains("sound: sfx_achievementunlocked", printed);
        Assert.Single(printed.Split('\n'), l => l.StartsWith("analytics: Achievement Unlocked Achievement=achiev_07"));
        Assert.Equal("achiev_07_desc", form.labelDescription.text);
        Assert.Equal("achiev_07", form.Icon.sprite.name);
        var rect = form.GetComponent<RectTransform>();
        // The panel starts 250 units below its shown place (-136 against 114) and slides up within
        // about 2 seconds. By 9.1 seconds it has slid back down and been hidden.
        Assert.Equal(-136, rect.anchoredPosition.y);
        Wait(2.1f);
        Assert.Equal(114, rect.anchoredPosition.y, 1);
        Wait(7);
        Assert.False(form.gameObject.activeSelf);
        Assert.Equal(-136, rect.anchoredPosition.y, 1);
    }

    [Fact]
    public void ListEntryShowsProgressThenTheCompletedCheck()
    {
        Start("achievements");
        // The achievements scene builds one entry per achievement, each object named after its
        // achievement.
        Assert.Equal(36, GameObject.Find("Achievements").GetComponentsInChildren<Achievement>().Length);
        var entry = GameObject.Find("achiev_08").GetComponent<Achievement>();
        Achievements.GetAchievementSave("achiev_08").SetQtde(3);
        // The waits allow the entry to refresh on its own; the test only requires each change to
        // show within 1.1 seconds.
        Wait(1.1f);
        // Progress reads current/target (3 of 100), and the image stays dimmed at alpha 0.4 until
        // completion. At completion the image turns opaque, the check and the completed label
        // appear, and the progress label hides.
        Assert.Equal("3/100", entry.labelProgress.text);
        Assert.Equal("achiev_08", entry.labelTitle.text);
        Assert.Equal(0.4f, entry.Image.color.a);
        Assert.False(entry.Check.gameObject.activeSelf || entry.labelCompleted.gameObject.activeSelf);
        Achievements.GetAchievementSave("achiev_08").SetQtde(100);
        Wait(1.1f);
        Assert.Equal(1, entry.Image.color.a);
        Assert.True(entry.Check.gameObject.activeSelf && entry.labelCompleted.gameObject.activeSelf);
        Assert.False(entry.labelProgress.gameObject.activeSelf);
    }
}
