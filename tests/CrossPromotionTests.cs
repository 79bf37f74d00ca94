/*
 * Boots the cross-promotion scene with a --url option that names where the game list lives. It
 * checks downloading, the saved copy, the shipped fallback list, the carousel and the links.
 * Source builds a folder with games.txt and one avatar, while NoSource names a folder that does
 * not exist, so every download from it fails. Carousel and Order read the scene's avatars in their
 * current display order, and links are checked through the printed open: lines.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrossPromotionTests : HostTest
{
    /// <summary>
    /// The shipped assets folder, kept so a test that redirects Application.streamingAssetsPath can
    /// restore it.
    /// </summary>
    readonly string shipped = Application.streamingAssetsPath;
    const string NoSource = "file:///nonexistent/";

    crosspromotion_games Carousel()
    {
        return GameObject.Find("crosspromotion_games").GetComponent<crosspromotion_games>();
    }

    string[] Order()
    {
        return Carousel().Avatars.Select(a => a.name).ToArray();
    }

    /// <summary>A source folder as the server lays it out: games.txt and avatar/.</summary>
    string Source()
    {
        // Three games: River Run has its avatar in the folder, Lost's avatar is missing, and
        // Escape's avatar name climbs out of the avatar folder.
        var source = Directory.CreateTempSubdirectory("match3-source").FullName;
        Directory.CreateDirectory(Path.Combine(source, "avatar"));
        File.WriteAllText(Path.Combine(source, "games.txt"), "{\"Games\":[" +
            "{\"Name\":\"River Run\",\"AvatarImageName\":\"river.png\",\"Platforms\":[{\"GamePlatform\":0}]}," +
            "{\"Name\":\"Lost\",\"AvatarImageName\":\"lost.png\",\"Platforms\":[{\"GamePlatform\":0}]}," +
            "{\"Name\":\"Escape\",\"AvatarImageName\":\"../../escape.png\",\"Platforms\":[{\"GamePlatform\":0}]}]}");
        File.Copy(Path.Combine(shipped, "Avatar", "gem_garden.png"), Path.Combine(source, "avatar", "river.png"));
        return source;
    }

    [Fact]
    public void UpdateDownloadsTheListAndTheMissingAvatars()
    {
        // The list and River Run's avatar are copied into Data. Lost's missing avatar leaves no
        // file, and nothing is written or printed for Escape's avatar.
        Start("crosspromotion", "--url", "file://" + Source() + "/");
        Wait(0.5f);
        Assert.True(File.Exists(Path.Combine(Data, "crosspromotion", "games.txt")));
        Assert.True(File.Exists(Path.Combine(Data, "crosspromotion", "avatar", "river.png")));
        Assert.False(File.Exists(Path.Combine(Data, "crosspromotion", "avatar", "lost.png")));
        Assert.False(File.Exists(Path.Combine(Data, "escape.png")));
        Assert.DoesNotContain("escape.png", Printed());

        // Booting again with no source reads the copy saved by the first run, so Web is true and
        // River Run shows the 128-wide avatar it downloaded.
        Start("crosspromotion", "--url", NoSource);
        Wait(0.5f);
        Assert.True(Carousel().Web);
        var avatar = Carousel().Avatars.Single(a => a.name == "River Run");
        Assert.Equal(128, avatar.GameImage.sprite.rect.width);
    }

    [Fact]
    public void TheShippedListShowsThePublishersOtherGames()
    {
        // With no download and no saved copy, the shipped list is used: three games in its order,
        // Candy Caves with its discount badge, Gem Garden marked new, and avatars of 128 by 96.
        Start("crosspromotion", "--url", NoSource);
        Wait(0.5f);
        Assert.False(Carousel().Web);
        Assert.Equal(new[] { "Tile Tales", "Gem Garden", "Candy Caves" }, Order());
        var candy = Carousel().Avatars.Single(a => a.name == "Candy Caves");
        Assert.Equal("50% OFF", candy.OffPorcentage.text);
        Assert.True(candy.OffPorcentage.transform.parent.gameObject.activeSelf);
        Assert.False(candy.NewGame.gameObject.activeSelf);
        var gem = Carousel().Avatars.Single(a => a.name == "Gem Garden");
        Assert.False(gem.OffPorcentage.transform.parent.gameObject.activeSelf);
        Assert.True(gem.NewGame.gameObject.activeSelf);
        Assert.Equal((128f, 96f), (gem.GameImage.sprite.rect.width, gem.GameImage.sprite.rect.height));

        // Left rotates the order by one and places the new first avatar at (167, -92), and Right
        // undoes it. Left alone for 5 seconds, the carousel steps once the way Right does.
        Run("send crosspromotion_games Left", "wait 0.6");
        Assert.Equal(new[] { "Gem Garden", "Candy Caves", "Tile Tales" }, Order());
        Assert.Equal(new Vector3(167, -92), Carousel().Avatars[0].transform.localPosition);
        Run("send crosspromotion_games Right", "wait 0.6");
        Assert.Equal(new[] { "Tile Tales", "Gem Garden", "Candy Caves" }, Order());
        Wait(5);
        Assert.Equal(new[] { "Candy Caves", "Tile Tales", "Gem Garden" }, Order());
    }

    [Fact]
    public void WithNoListAtAllItGoesBackToTheMainMenu()
    {
        // Points the assets folder at Data, which holds no list. The finally block restores it
        // because the property is static and other tests rely on it.
        Application.streamingAssetsPath = Data;
        try
        {
            Start("crosspromotion", "--url", NoSource);
            Wait(0.1f);
            Assert.Contains("scene: mainmenu", Printed());
        }
        finally { Application.streamingAssetsPath = shipped; }
    }

    [Fact]
    public void LinksAndButtonsOpenTheirAddresses()
    {
        Start("crosspromotion", "--url", NoSource);
        Wait(0.5f);
        Printed();
        Carousel().Avatars.Single(a => a.name == "Candy Caves").OpenGameLink();
        Run("send crosspromotion SendEmail", "send crosspromotion Facebook", "send crosspromotion Twitter");
        var printed = Printed();
        Assert.Contains("open: http://store.example/android/candy-caves", printed);
        Assert.Contains("open: mailto:contact@studio-games.example?subject=Match%203&body=", printed);
        Assert.Contains("open: https://facebook.example/studio-games", printed);
        Assert.Contains("open: https://twitter.example/studio-games", printed);

        // GetLink depends on the publisher: here it gives the studio's site, and once the
        // publisher is iOSFree it returns DefaultLink.
        var game = new cross_game("Other", "other.png", false, 0);
        Assert.Equal("http://www.studio-games.example", game.GetLink());
        Main.main.MainConfig.Publisher = Publisher.iOSFree;
        Assert.Equal(game.DefaultLink, game.GetLink());

        var cross = GameObject.Find("crosspromotion").GetComponent<crosspromotion>();
        // Close starts leaving at once, setting Closing and LoadingNow, and the main menu loads
        // within 0.1 seconds.
        Run("send crosspromotion Close");
        Assert.True(cross.Closing && LoadingScreen.LoadingNow);
        Wait(0.1f);
        Assert.Contains("scene: mainmenu", Printed());
    }
}
