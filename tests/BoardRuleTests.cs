/*
 * Checks board rules needing little or no scene: level objectives and level items deciding
 * completion and gold, star move thresholds taken from the move limit, and the Accordion
 * component's default setup. Objective and item types are built directly; AccordionTests runs
 * without booting any scene.
 */
using UnityEngine;
using Xunit;

public class BoardRuleTests : HostTest
{
    [Fact]
    public void ObjectivesCountOnlyWhenTheLevelHasThem()
    {
        Start("board");
        // An objective with a quantity but no LevelObjective is treated as absent, so Completed
        // stays true.
        var objectives = new BoardObjectives();
        objectives.Token1.Qtde = 5;
        Assert.False(objectives.Token1.ExistsAndNotCompleted());
        Assert.True(objectives.Completed());

        // Once a LevelObjective is attached the goal counts, and 0 of 5 done makes Completed
        // false, while the player-two check ignores Token1.
        objectives.Token1.LevelObjective = new GameObject("objective").AddComponent<LevelObjective>();
        objectives.Token1.spriteId = "token_02";
        Assert.True(objectives.Token1.ExistsAndNotCompleted());
        Assert.False(objectives.Completed());
        Assert.True(objectives.CompletedPlayer2());
        Assert.Equal("token_02", objectives.Token1.GetSprite().name);

        objectives.Token1.QtdeCompleted = 5;
        Assert.True(objectives.Completed());
        // Gold depends on the objective kind: a token goal of 5 gives 5, while a gold tile goal of
        // 5 gives 10.
        Assert.Equal(5, objectives.Token1.Gold());
        objectives.GoldTile.Qtde = 5;
        Assert.Equal(10, objectives.GoldTile.Gold());

        // GatePlayer2 counts only toward CompletedPlayer2, leaving Completed true.
        objectives.GatePlayer2.LevelObjective = objectives.Token1.LevelObjective;
        objectives.GatePlayer2.Qtde = 1;
        Assert.False(objectives.CompletedPlayer2());
        Assert.True(objectives.Completed());

        // Clear resets the sprite id to empty and both counts to 0.
        objectives.Token1.Clear();
        Assert.Equal(string.Empty, objectives.Token1.spriteId);
        Assert.Equal(0, objectives.Token1.Qtde + objectives.Token1.QtdeCompleted);
    }

    [Fact]
    public void LevelItemsAreAddedOnDemandAndCompleteAtTheirTargets()
    {
        var items = new BoardLevelItems();
        // An empty collection counts as completed. GetItem adds a missing item once and then
        // returns that same instance.
        Assert.True(items.Completed());
        var apple = items.GetItem("apple");
        Assert.Same(apple, items.GetItem("apple"));
        Assert.True(items.Completed());
        apple.Qtde = 2;
        apple.QtdeCompleted = 1;
        Assert.False(items.Completed());
        apple.QtdeCompleted = 2;
        Assert.True(items.Completed());
    }

    [Fact]
    public void StarMovesFollowTheBoardsMoveLimit()
    {
        Start("board");
        var info = Board.board.Info;
        // With a limit of 33 moves, the star thresholds come out as 33, 26 and 23 moves.
        info.MovementsLimit = 33;
        info.CalculateScore();
        Assert.Equal((33, 26, 23), (info.Star1Moves, info.Star2Moves, info.Star3Moves));
    }
}

public class AccordionTests
{
    [Fact]
    public void AccordionComesWithTheComponentsItRequires()
    {
        // AddComponent must bring a VerticalLayoutGroup, ContentSizeFitter and ToggleGroup along
        // with it, and the transition defaults to Instant with 0.3 seconds.
        var group = new GameObject("accordion").AddComponent<UnityEngine.UI.Extensions.Accordion>();
        Assert.NotNull(group.GetComponent<UnityEngine.UI.VerticalLayoutGroup>());
        Assert.NotNull(group.GetComponent<UnityEngine.UI.ContentSizeFitter>());
        Assert.NotNull(group.GetComponent<UnityEngine.UI.ToggleGroup>());
        Assert.Equal(UnityEngine.UI.Extensions.Accordion.Transition.Instant, group.transition);
        Assert.Equal(0.3f, group.transitionDuration);
        Object.Destroy(group.gameObject);
    }
}
