/*
 * One board goal, made of a required count, a JSON-ignored completed count and a gold value per
 * unit. Gold multiplies the two, so Qtde 5 at GoldValue 2 gives 10.
 */
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class BoardObjective {
    [JsonIgnore]
    public LevelObjective LevelObjective;
    public int Qtde;
    [JsonIgnore]
    public int QtdeCompleted;
    [JsonIgnore]
    public int GoldValue;
    public string spriteId = string.Empty;

    public BoardObjective(int _gold) {
        GoldValue = _gold;
    }

    public Sprite GetSprite() {
        return Board.board.getTokenSprite(spriteId);
    }

    public void Clear() {
        spriteId = string.Empty;
        Qtde = 0;
        QtdeCompleted = 0;
    }

    public bool ExistsAndNotCompleted() {
        return LevelObjective && Qtde > 0 && QtdeCompleted < Qtde;
    }

    public bool Completed() {
        // A goal whose LevelObjective converts to false counts as completed, so unused goals never
        // block completion.
        return LevelObjective ? QtdeCompleted >= Qtde : true;
    }

    public int Gold() {
        return Qtde * GoldValue;
    }
}
