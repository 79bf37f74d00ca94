/*
 * Groups the board's goals, with separate Player2 copies of five of them, and reports whether each
 * player's set is completed. The constructor builds each goal with its gold value, and Start
 * reassigns most of those values on the existing objects.
 */
using System;

[Serializable]
public class BoardObjectives {
    public BoardObjective GoldTile;
    public BoardObjective GoldTilePlayer2;

    public BoardObjective Token1;
    public BoardObjective Token1Player2;
    public BoardObjective Token2;
    public BoardObjective Token2Player2;
    public BoardObjective Token3;
    public BoardObjective Token4;
    public BoardObjective Token5;

    public BoardObjective Gate;
    public BoardObjective GatePlayer2;

    public BoardObjective Web;
    public BoardObjective Ice;
    public BoardObjective Rock;
    public BoardObjective Imp;

    public BoardObjective Metal;
    public BoardObjective MetalPlayer2;

    public BoardObjectives() {
        Token1 = new BoardObjective(1);
        Token1Player2 = new BoardObjective(1);
        Token2 = new BoardObjective(1);
        Token2Player2 = new BoardObjective(1);
        Token3 = new BoardObjective(1);
        Token4 = new BoardObjective(1);
        Token5 = new BoardObjective(1);

        // Gold tiles are worth 2 per unit, and the other goals are worth 1.
        GoldTile = new BoardObjective(2);
        GoldTilePlayer2 = new BoardObjective(2);

        Gate = new BoardObjective(1);
        GatePlayer2 = new BoardObjective(1);

        Web = new BoardObjective(1);

        Ice = new BoardObjective(1);
        Rock = new BoardObjective(1);
        Imp = new BoardObjective(1);

        Metal = new BoardObjective(1);
        MetalPlayer2 = new BoardObjective(1);
    }

    /// <summary>
    /// Reassigns the per-unit gold values, which JSON does not carry because GoldValue is ignored
    /// there.
    /// </summary>
    public void Start() {
        Token1.GoldValue = 1;
        Token1Player2.GoldValue = 1;
        Token2.GoldValue = 1;
        Token3.GoldValue = 1;
        Token4.GoldValue = 1;
        Token5.GoldValue = 1;

        GoldTile.GoldValue = 2;
        GoldTilePlayer2.GoldValue = 2;

        Gate.GoldValue = 1;
        GatePlayer2.GoldValue = 1;

        Web.GoldValue = 1;

        Ice.GoldValue = 1;
        Rock.GoldValue = 1;
        Imp.GoldValue = 1;

        Metal.GoldValue = 1;
    }

    public void Clear() { }

    /// <summary>
    /// Player one's set is completed only when all twelve of these goals report completed; goals
    /// without a LevelObjective pass automatically.
    /// </summary>
    public bool Completed() {
        return GoldTile.Completed() &&
               Token1.Completed() &&
               Token2.Completed() &&
               Token3.Completed() &&
               Token4.Completed() &&
               Token5.Completed() &&
               Gate.Completed() &&
               Web.Completed() &&
               Rock.Completed() &&
               Imp.Completed() &&
               Metal.Completed() &&
               Ice.Completed();
    }

    /// <summary>
    /// The second player's set checks only the five Player2 goals.
    /// </summary>
    public bool CompletedPlayer2() {
        return Token1Player2.Completed() &&
               Token2Player2.Completed() &&
               MetalPlayer2.Completed() &&
               GoldTilePlayer2.Completed() &&
               GatePlayer2.Completed();
    }
}
