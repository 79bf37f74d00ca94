/*
 * Serializable description of one board level: grid size, offsets, move limit, objective counts
 * and the move counts that earn one to three stars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BoardInfo {
    public List<String> AvailableTokens;
    public int Background = 1;
    public bool Expert;
    public int Level = -1;
    public int MovementsLimit = 100;
    public int LevelGold = 250;
    public int Offsetx;
    public int Offsety;
    public int SpidersMovements = 5;
    public int TabHeight;
    public int TabWidth;
    //Config
    public int TotalColunas;
    public int TotalLinhas;
    public int TotalMovimentos;
    public int Spiders;
    public int TotalGold;
    public int TotalMetal;
    public int TotalWeb;
    public int TotalIce;
    public int TotalGate;
    public int TotalImp;
    public int TotalRock;
    public bool AutoCalculateScore = true;
    public int Star1Moves;
    public int Star2Moves;
    public int Star3Moves;
    public int MaxLevelItems = 4;
    public int TotalLevelItems;
    public int TotalObjectivesNoLevelItem;
    public bool TwoPlayer;

    /// <summary>
    /// Star thresholds come from the limit in Board.board.Info, truncated to whole moves: a limit
    /// of 55 gives 55, 44 and 38 moves.
    /// </summary>
    public void CalculateScore() {
        Star1Moves = Board.board.Info.MovementsLimit;
        Star2Moves = (int)(Board.board.Info.MovementsLimit * 0.8f);
        Star3Moves = (int)(Board.board.Info.MovementsLimit * 0.7f);
    }
}
