using UnityEngine;

/// <summary>
/// The board cell that holds a token.
/// </summary>
public class BoardTab : MonoBehaviour {
    public Token Token;

    /// <summary>
    /// Frees the token from what traps it and says whether there was anything to break. The player
    /// (0 or 1 on two-player boards) is the one who broke it.
    /// </summary>
    public bool QuebraSeTiverAlgo(int _player) {
        if (!Token || Token.PresoPattern == TokenPattern.None) {
            return false;
        }

        Token.PresoPattern = TokenPattern.None;
        return true;
    }
}
