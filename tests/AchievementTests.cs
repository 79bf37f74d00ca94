using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests : HostTest
{
    void WriteSave(string json)
    {
        File.WriteAllText(Path.Combine(Data, "savedata.json"), json);
    }

    [Fact]
    public void ProgressClampsAtTheTargetAndCompletesOnce()
    {
        Start("mainmenu");
        var save = Achievements.GetAchievementSave("achiev_02");
        save.SetQtde(9);
        Assert.False(save.Completed);
        save.PlusOne();
        Assert.True(save.Completed && save.JustCompleted && save.NeedShowAchievementUnlocked);
        save.NeedShowAchievementUnlocked = false;
        save.SetQtde(25);
        Assert.Equal(10, save.Qtde);
        Assert.False(save.NeedShowAchievementUnlocked);
        var stars = Achievements.GetAchievementSave("achiev_04");
        stars.SetQtde(250);
        Assert.Equal(200, stars.Qtde);
    }

    [Fact]
    public void SteamNeverAsksForThePopUp()
    {
        Start("mainmenu", "--publisher", "Steam");
        var save = Achievements.GetAchievementSave("achiev_01");
        save.PlusOne();
        Assert.True(save.Completed);
        Assert.False(save.NeedShowAchievementUnlocked);
    }

    [Fact]
    public void EntriesKeepTheirOwnTargetsAndALongListLosesItsFirst36()
    {
        WriteSave("{\"AchievementsList\":[{\"Name\":\"achiev_04\",\"QtdeMax\":5,\"Qtde\":2}]}");
        Start("mainmenu");
        var list = Main.main.SaveData.AchievementsList;
        Assert.Equal(36, list.Count);
        Assert.Equal(5, Achievements.GetAchievementSave("achiev_04").QtdeMax);
        Assert.Equal(10, Achievements.GetAchievementSave("achiev_02").QtdeMax);
        Assert.Equal(300, Achievements.GetAchievementSave("achiev_21").QtdeMax);
        list.Add(new AchievementSave { Name = "extra", Qtde = 4 });
        Assert.Equal(4, Achievements.GetAchievementSave("extra").Qtde);
        Assert.Equal(new[] { "extra" }, list.Select(s => s.Name));
    }

    [Fact]
    public void JustCompletedIsReportedUntilDisabled()
    {
        Start("mainmenu");
        Assert.False(Achievements.HaveJustCompleted());
        Achievements.GetAchievementSave("achiev_03").SetQtde(1);
        Assert.True(Achievements.HaveJustCompleted());
        Achievements.DisableJustCompleted();
        Assert.False(Achievements.HaveJustCompleted());
    }
}
