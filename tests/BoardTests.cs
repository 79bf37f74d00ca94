/*
 * Boots the board scene and checks the board's effects. The score pop-up, rocket, torch, wand,
 * explosion and falling sprite come from the BoardItems pool; glow, fades, clouds, the typed-out
 * ingredient name, selection effects, the help panel, statistics and cheat keys are checked too.
 * Pooled effects are spawned at (0, 300), are expected to deactivate when done, and come back as
 * the same object on the next spawn. Sounds and scene changes are checked through printed console
 * lines.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class BoardTests : HostTest
{
    /// <summary>
    /// A copy taken right after boot, so indexes stay valid after tokens leave TokenList. The tests
    /// rely on the booted layout: tokens[2] is a cocoon, tokens[3] resists torch and wand, and
    /// tokens[1] and tokens[3] survive a leftward rocket.
    /// </summary>
    Token[] tokens;

    SpawnPool Pool { get { return PoolManager.Pools["BoardItems"]; } }
    bool OnBoard(Token token) { return Board.board.TokenList.Contains(token); }

    void StartBoard()
    {
        Start("board");
        tokens = Board.board.TokenList.ToArray();
    }

    T Spawn<T>(string prefab) where T : Component
    {
        // Spawns the named prefab from the pool at (0, 300) and returns its component of type T.
        return Pool.Spawn(prefab, new Vector3(0, 300), Quaternion.identity).GetComponent<T>();
    }

    [Fact]
    public void ScorePopUpAddsScoreTimesMultiplierAndReturnsToThePool()
    {
        StartBoard();
        int before = Main.main.player.SaveData.Score;
        // 50 points at multiplier 2 show as +100 with an x 2 label, and add 100 to both the
        // player's score and the board statistics. On the board, the label uses the Board layer.
        ScoreEffect.Spawn(50, new Vector3(10, 20), 2);
        var pop = GameObject.Find("prefab_score(Clone)").GetComponent<ScoreEffect>();
        Assert.Equal(("+100", "x 2"), (pop.label.text, pop.labelMultiplier.text));
        Assert.True(pop.labelMultiplier.gameObject.activeSelf);
        Assert.Equal(before + 100, Main.main.player.SaveData.Score);
        Assert.Equal(100, Board.board.Statistics.Score);
        Assert.Equal(LayerMask.NameToLayer("Board"), pop.label.gameObject.layer);
        Wait(1);
        // The pop-up drifts 30 units down over about 2 seconds, then returns to the pool,
        // deactivated at y -30.
        Assert.InRange(pop.transform.position.y, -30, 0);
        Wait(1.1f);
        Assert.False(pop.gameObject.activeSelf);
        Assert.Equal(-30, pop.transform.position.y, 2);

        // A second spawn reuses the same object. With multiplier 1 and the last argument false,
        // the multiplier label hides, the label moves to the UIGlobal layer and its alpha is 1.
        ScoreEffect.Spawn(10, Vector3.zero, 1, false);
        Assert.True(pop.gameObject.activeSelf);
        Assert.False(pop.labelMultiplier.gameObject.activeSelf);
        Assert.Equal(LayerMask.NameToLayer("UIGlobal"), pop.label.gameObject.layer);
        Assert.Equal(1, pop.label.color.a);
    }

    [Fact]
    public void RocketClearsTheTokensItCrossesByTheirKind()
    {
        StartBoard();
        Printed();
        // A rocket fired left from tokens[4]'s tab explodes four times. Tokens 0, 2 and 4 are
        // removed, with token 0 faded to alpha 0. Tokens 1 and 3 stay, and token 1 is neither
        // dying nor keeps a pattern. The rocket flies on to x -1000 and is back in the pool two
        // seconds later.
        PowerUp3.Spawn(RockectDirection.Left, tokens[4].AnexadoEm);
        var rocket = GameObject.Find("Rocket(Clone)");
        Wait(2.5f);
        Assert.Equal(4, Printed().Split('\n').Count(l => l == "sound: sfx_rocket_explode"));
        Assert.False(OnBoard(tokens[0]) || OnBoard(tokens[2]) || OnBoard(tokens[4]));
        Assert.Equal(0, tokens[0].Alpha);
        Assert.True(OnBoard(tokens[1]) && OnBoard(tokens[3]));
        Assert.Equal(TokenPattern.None, tokens[1].PresoPattern);
        Assert.False(tokens[1].Morrendo);
        Assert.Equal(-1000, rocket.transform.position.x, 1);
        Wait(2);
        Assert.False(rocket.activeSelf);
    }

    [Fact]
    public void RocketLeavesDyingBlockedAndSameTabTokens()
    {
        StartBoard();
        // Setup: token 4 is already dying, token 2 is blocked, and token 1 is moved onto token 0's
        // tab without a pattern. The rocket then explodes only once, removing token 1 and leaving
        // tokens 0, 2, 3 and 4.
        tokens[4].Mata(5, false);
        tokens[2].SetBlocked("test");
        tokens[1].PresoPattern = TokenPattern.None;
        tokens[1].AnexadoEm = tokens[0].AnexadoEm;
        Printed();
        PowerUp3.Spawn(RockectDirection.Left, tokens[4].AnexadoEm);
        Wait(2.5f);
        Assert.Single(Printed().Split('\n'), l => l == "sound: sfx_rocket_explode");
        Assert.False(OnBoard(tokens[1]));
        Assert.True(OnBoard(tokens[0]) && OnBoard(tokens[2]) && OnBoard(tokens[3]) && OnBoard(tokens[4]));
    }

    [Fact]
    public void TorchKillsTheTokenOnArrivalOrLiftsTheBlock()
    {
        StartBoard();
        var torch = Spawn<TorchParticle>("TorchParticle");
        // The torch blocks its target at once, kills it on arrival within 0.6 seconds and stops
        // its particles. Two seconds later the token is gone and the torch is back in the pool.
        torch.Mata(tokens[0]);
        Assert.True(tokens[0].Blocked);
        Wait(0.6f);
        Assert.True(tokens[0].Morrendo);
        Assert.False(torch.GetComponent<ParticleSystem>().isPlaying);
        Wait(2);
        Assert.False(OnBoard(tokens[0]) || torch.gameObject.activeSelf);

        // The next spawn returns the same torch; on tokens[3] it lifts the block instead of
        // killing.
        Assert.Same(torch, Spawn<TorchParticle>("TorchParticle"));
        torch.Mata(tokens[3]);
        Wait(0.6f);
        Assert.False(tokens[3].Blocked || tokens[3].Morrendo);
    }

    [Fact]
    public void WandShrinksTheTokenBeforeKillingIt()
    {
        StartBoard();
        // The wand shrinks the token over about a second and only marks it dying once its scale
        // reaches 0.
        Spawn<WandParticle>("WandParticle").Mata(tokens[2]);
        Wait(0.8f);
        Assert.InRange(tokens[2].transform.localScale.x, 0.01f, 0.99f);
        Assert.False(tokens[2].Morrendo);
        Wait(0.2f);
        Assert.Equal(0, tokens[2].transform.localScale.x);
        Assert.True(tokens[2].Morrendo);

        // On tokens[3] the wand lifts the block and leaves the token on the board at full scale.
        Spawn<WandParticle>("WandParticle").Mata(tokens[3]);
        Wait(1);
        Assert.False(tokens[3].Blocked);
        Assert.True(OnBoard(tokens[3]));
        Assert.Equal(1, tokens[3].transform.localScale.x);
    }

    [Fact]
    public void ExplosionGoesBackToThePoolOnceItsParticlesDie()
    {
        StartBoard();
        // The explosion is still active at 1.4 seconds and back in the pool by 1.6.
        var explosion = Spawn<TokenMatchScript>("ExplodePowerUp2");
        Wait(1.4f);
        Assert.True(explosion.gameObject.activeSelf);
        Wait(0.2f);
        Assert.False(explosion.gameObject.activeSelf);
    }

    [Fact]
    public void FallingSpriteWaitsHalfASecondThenFallsAndFades()
    {
        StartBoard();
        var fall = Spawn<FallSprite>("FallSprite");
        // SpeedY is random, within about 220 to 330. For the first half second the sprite holds
        // its place while scaling down; after that it moves up (y above 300) and fades.
        Assert.InRange(fall.SpeedY, 220, 330);
        Wait(0.4f);
        Assert.Equal(new Vector3(0, 300), fall.transform.position);
        Assert.True(fall.transform.localScale.x < 1);
        Wait(0.3f);
        Assert.True(fall.transform.position.y > 300);
        Assert.InRange(fall.sprite.color.a, 0.5f, 0.99f);
        // Back in the pool after about 4.7 seconds; the next spawn returns the same object with
        // alpha, scale and TickTime reset.
        Wait(4);
        Assert.False(fall.gameObject.activeSelf);
        Assert.Same(fall, Spawn<FallSprite>("FallSprite"));
        Assert.Equal((1f, 1f, 0f), (fall.sprite.color.a, fall.transform.localScale.x, fall.TickTime));
    }

    [Fact]
    public void GlowPulsesForItsDurationThenHides()
    {
        StartBoard();
        var glow = Find<Glow>("Glow");
        var sprite = glow.GetComponent<SpriteRenderer>();
        // With a duration of 1.5, the glow pulses (alpha near 0.5 at 0.5 seconds) and its sprite
        // is disabled by 1.6. Without a duration it keeps running until Stop.
        glow.Play(1.5f);
        Wait(0.5f);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
        Wait(1.1f);
        Assert.False(sprite.enabled);
        glow.Play();
        Wait(3);
        Assert.True(sprite.enabled);
        glow.Stop();
        Wait(0.1f);
        Assert.False(sprite.enabled);
    }

    [Fact]
    public void SpriteFadesCallBackOnceAndBlockTheUi()
    {
        StartBoard();
        var go = new GameObject("fade");
        // The component is added while the object is inactive, so activating it runs its setup,
        // which zeroes the alpha; the 0.8 set before is what FadeIn later restores.
        go.SetActive(false);
        var sprite = go.AddComponent<SpriteRenderer>();
        sprite.color = new Color(1, 1, 1, 0.8f);
        var fade = go.AddComponent<SpriteFadeInOut>();
        go.SetActive(true);
        Assert.Equal(0, sprite.color.a);
        int calls = 0;
        fade.FadeIn(() => calls++);
        Wait(0.5f);
        Assert.InRange(sprite.color.a, 0.3f, 0.5f);
        // The UI stays blocked during the fade. After about a second, the alpha is back at 0.8,
        // the callback has run once and the block is released.
        Assert.True(Main.main.BlockedUITickCount > 0);
        Wait(0.6f);
        Assert.Equal((0.8f, 1, 0f), (sprite.color.a, calls, Main.main.BlockedUITickCount));
        // FadeOutAll reaches this component too, leaving its sprite at alpha 0 and its object
        // deactivated. FadeOut on the already inactive object still runs its callback, bringing
        // calls to 2.
        SpriteFadeInOut.FadeOutAll();
        Wait(1.1f);
        Assert.False(go.activeSelf);
        Assert.Equal(0, sprite.color.a);
        fade.FadeOut(() => calls++);
        Wait(1.1f);
        Assert.Equal(2, calls);
    }

    [Fact]
    public void CloudDriftsAndWrapsToTheLeft()
    {
        StartBoard();
        var cloud = Find<Cloud>("Cloud").Nuvem;
        // From x 295 the cloud moves about 10 units per second (299 after 0.4 seconds). Once it
        // passes the right edge it reappears near -300.
        cloud.anchoredPosition = new Vector2(295, 0);
        Wait(0.4f);
        Assert.Equal(299, cloud.anchoredPosition.x, 0);
        Wait(0.6f);
        Assert.InRange(cloud.anchoredPosition.x, -300, -294);
    }

    [Fact]
    public void IngredientNameTypesOutEachTimeItShows()
    {
        StartBoard();
        var label = Find<TMPro.TextMeshProUGUI>("IngredientName");
        // The label types out, with 10 characters visible after 0.6 seconds. Reactivating it
        // restarts at 0, and all 5 characters of the new text are visible 0.6 seconds later.
        Wait(0.6f);
        Assert.Equal(10, label.maxVisibleCharacters);
        label.gameObject.SetActive(false);
        label.text = "Apple";
        label.gameObject.SetActive(true);
        Assert.Equal(0, label.maxVisibleCharacters);
        Wait(0.6f);
        Assert.Equal(5, label.maxVisibleCharacters);
    }

    [Fact]
    public void SelectedTokensWaveAndCocoonsShowTheirSprite()
    {
        StartBoard();
        Wait(0.1f);
        // When selected, a plain token swaps its colour effect for the wave effect. The cocoon at
        // tokens[2] hides its sprite and shows its Key until selection reverses both.
        var plain = tokens[0].tokenSprite;
        var cocoon = tokens[2];
        Assert.False(plain.GetComponent<_2dxFX_Wave>().enabled);
        Assert.True(plain.GetComponent<_2dxFX_ColorRGB>().enabled);
        Assert.False(cocoon.tokenSprite.enabled);
        Assert.True(cocoon.Key.gameObject.activeSelf);
        tokens[0].GetComponent<TokenSelecionadoEffect>().Active = true;
        cocoon.GetComponent<TokenSelecionadoEffect>().Active = true;
        Wait(0.1f);
        Assert.True(plain.GetComponent<_2dxFX_Wave>().enabled);
        Assert.False(plain.GetComponent<_2dxFX_ColorRGB>().enabled);
        Assert.True(cocoon.tokenSprite.enabled);
        Assert.False(cocoon.Key.gameObject.activeSelf);
    }

    [Fact]
    public void HelpPanelLiftsThePowerUpsAboveTheTutorial()
    {
        StartBoard();
        var help = Board.board.GetComponentsInChildren<HelpBonusPowerUp>(true).Single();
        var rect = help.GetComponent<RectTransform>();
        // Opening the help panel lifts tokens[4]'s sprite to the UIGlobal layer while other tokens
        // stay on Board, and closing the panel restores Board. The panel sits at y 220, or at -220
        // when that sprite is high up (y 600).
        help.gameObject.SetActive(true);
        Assert.Equal(LayerMask.NameToLayer("UIGlobal"), tokens[4].tokenSprite.gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("Board"), tokens[0].gameObject.layer);
        Assert.Equal(220, rect.anchoredPosition.y);
        help.gameObject.SetActive(false);
        Assert.Equal(LayerMask.NameToLayer("Board"), tokens[4].tokenSprite.gameObject.layer);
        tokens[4].tokenSprite.transform.localPosition = new Vector3(0, 600);
        help.gameObject.SetActive(true);
        Assert.Equal(-220, rect.anchoredPosition.y);
    }

    [Fact]
    public void StatisticsRowCountsTheTimePlayed()
    {
        StartBoard();
        // About 2 seconds of play; the expected row includes the score 300 and the 2 stars set
        // below, with the other fields exactly as the string gives them.
        Wait(2.05f);
        var statistics = Board.board.Statistics;
        statistics.Score = 300;
        statistics.Stars = 2;
        Main.main.player.SaveData.GameMode = GameMode.gmChallenge;
        Assert.Equal("1,2,0,0,300,2,0,True,False", statistics.ToExcel());
    }

    [Fact]
    public void BonusMultiplierCompletesItsAchievementsAndResetsTheTimer()
    {
        StartBoard();
        Wait(1);
        var statistics = Board.board.Statistics;
        // achiev_01 completes at the 14th bonus multiplier, achiev_05 at the 19th and achiev_12 at
        // the 24th. Adding a multiplier resets the board's bonus timer to 0.
        for (int i = 0; i < 13; i++) statistics.AddBonusMultiplier();
        Assert.False(Achievements.GetAchievementSave("achiev_01").Completed);
        statistics.AddBonusMultiplier();
        Assert.Equal(0, Board.board.BonusMultiplierTickCount);
        Assert.True(Achievements.GetAchievementSave("achiev_01").Completed);
        Assert.False(Achievements.GetAchievementSave("achiev_05").Completed);
        for (int i = 0; i < 5; i++) statistics.AddBonusMultiplier();
        Assert.True(Achievements.GetAchievementSave("achiev_05").Completed);
        Assert.False(Achievements.GetAchievementSave("achiev_12").Completed);
        for (int i = 0; i < 5; i++) statistics.AddBonusMultiplier();
        Assert.True(Achievements.GetAchievementSave("achiev_12").Completed);
    }

    [Fact]
    public void CheatKeysReplaceTheFocusedTokenInCheatModeOnly()
    {
        StartBoard();
        Board.board.TokenEmFoco = tokens[0];
        // Without cheat mode, the Z key leaves the focused token in place.
        Run("key Z", "wait 1.2");
        Assert.True(OnBoard(tokens[0]));
        Main.main.MainConfig.CheatMode = true;
        // Each cheat key replaces the focused token with its power-up prefab on the same tab, and
        // the new token points back to that tab.
        foreach (var (key, token, powerUp) in new[] { ("Z", 0, "PowerUp01"), ("X", 1, "PowerUp03A"), ("C", 2, "PowerUp03B"), ("V", 4, "PowerUp04") })
        {
            var tab = tokens[token].AnexadoEm;
            Board.board.TokenEmFoco = tokens[token];
            Run("key " + key, "wait 1.2");
            Assert.False(OnBoard(tokens[token]));
            Assert.Equal(powerUp + "(Clone)", tab.Token.name);
            Assert.True(OnBoard(tab.Token));
            Assert.Same(tab, tab.Token.AnexadoEm);
        }
    }
}
