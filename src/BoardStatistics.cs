/*
 * Accumulates one level's play statistics and result, and formats the result as a comma-separated
 * row. It also raises the bonus multiplier and completes the combo achievements that the
 * multiplier unlocks. Update advances a timer by frame time and, in cheat mode, handles debug
 * keys.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardStatistics {
    public float BonusMultiplier = 1f;
    public int Box;
    public int Gold;
    public int Ice;
    //Game
    public int Matchs;
    public int Tokens;
    //Objectives
    public int Movements;
    //Level Result
    public int Score;
    public int Coins;
    public int Stars;
    public float CoinsAnimating;
    public int Shuffle;
    public int Bomb;
    public float TimePlaying;
    public int MovementsLeftOnLevelCompleted;
    public int MovementsOnLevelCompleted;
    public bool BoughtExtraMoves;
    public bool QuebrouBigRock;

    float LastBonusPowerUpTickCount;

    public void Update() {
        LastBonusPowerUpTickCount += Time.deltaTime;

        #region Cheats
        // With cheat mode on and a token in focus, the Z, X, C and V keys each set the token's
        // SpawnAoMorrer to a power-up name and then call Mata(1f, true) on it.
        if (Main.main.MainConfig.CheatMode && Board.board.TokenEmFoco) {
            if (Input.GetKeyDown(KeyCode.Z)) {
                Board.board.TokenEmFoco.SpawnAoMorrer = "PowerUp01";
                Board.board.TokenEmFoco.Mata(1f, true);
            }
            if (Input.GetKeyDown(KeyCode.X)) {
                Board.board.TokenEmFoco.SpawnAoMorrer = "PowerUp03A";
                Board.board.TokenEmFoco.Mata(1f, true);
            }
            if (Input.GetKeyDown(KeyCode.C)) {
                Board.board.TokenEmFoco.SpawnAoMorrer = "PowerUp03B";
                Board.board.TokenEmFoco.Mata(1f, true);
            }
            if (Input.GetKeyDown(KeyCode.V)) {
                Board.board.TokenEmFoco.SpawnAoMorrer = "PowerUp04";
                Board.board.TokenEmFoco.Mata(1f, true);
            }
        }
        #endregion
    }

    /// <summary>
    /// Produces nine comma-separated fields: level, whole seconds played, moves used, moves left at
    /// completion, score, stars, coins, whether the mode is challenge, and whether the difficulty
    /// is casual.
    /// </summary>
    public string ToExcel() {
        return $"{Board.board.Info.Level},{(int)TimePlaying},{MovementsOnLevelCompleted},{MovementsLeftOnLevelCompleted},{Score},{Stars},{Coins},{Main.main.player.SaveData.GameMode == GameMode.gmChallenge},{Main.main.player.SaveData.Difficulty == Difficulty.Casual}";
    }

    /// <summary>
    /// Each call adds 1 and resets the board's multiplier timer. Starting from 1, the 14th call
    /// reaches 15 and completes achiev_01, and later calls repeat SetQtde(1), which completed
    /// entries ignore.
    /// </summary>
    public void AddBonusMultiplier() {
        BonusMultiplier++;
        Board.board.BonusMultiplierTickCount = 0;

        if (BonusMultiplier >= 15f) {
            Achievements.GetAchievementSave("achiev_01").SetQtde(1);
        }
        if (BonusMultiplier >= 20f) {
            Achievements.GetAchievementSave("achiev_05").SetQtde(1);
        }
        if (BonusMultiplier >= 25f) {
            Achievements.GetAchievementSave("achiev_12").SetQtde(1);
        }
    }
}
