/*
 * Holds the board in one instance reached through Board.board, set in Awake. Update adds each
 * frame's time to the play time and the bonus multiplier counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class Board : MonoBehaviour {
    public static Board board;

    [Header("Editor")]
    public BoardInfo Info = new BoardInfo();
    public List<Sprite> TokenSprites = new List<Sprite>();

    [Header("Runtime")]
    public BoardStatistics Statistics = new BoardStatistics();
    public List<Token> TokenList = new List<Token>();
    public Token TokenEmFoco;
    public float BonusMultiplierTickCount;

    void Awake() {
        board = this;
    }

    void Update() {
        BonusMultiplierTickCount += Time.deltaTime;
        Statistics.TimePlaying += Time.deltaTime;
        Statistics.Update();
    }

    public Sprite getTokenSprite(string _id) {
        // Returns null when no sprite has that name.
        return TokenSprites.Find(s => s.name == _id);
    }
}
