using PathologicalGames;
using System.Collections;
using UnityEngine;

/// <summary>
/// A piece on the board, held by its BoardTab; it is in Board.board.TokenList while it is on the board.
/// </summary>
public class Token : MonoBehaviour {
    [Header("Editor")]
    public SpriteRenderer tokenSprite;
    public SpriteRenderer Key;
    public TokenInfo Info = new TokenInfo();

    [Header("Runtime")]
    public BoardTab AnexadoEm;
    public TokenPattern PresoPattern;
    public bool Blocked;
    public string BlockedBy = string.Empty;
    public bool Morrendo;
    public string SpawnAoMorrer = string.Empty;

    public float Alpha {
        get { return tokenSprite.color.a; }
        set { tokenSprite.color = new Color(tokenSprite.color.r, tokenSprite.color.g, tokenSprite.color.b, value); }
    }

    public void SetBlocked(string _who) {
        Blocked = true;
        BlockedBy = _who;
    }

    public bool PodeSerMorto() {
        return !Morrendo && Info.TipoToken != TipoToken.LevelItem;
    }

    /// <summary>
    /// Returns false and does nothing when the token can't be killed; else it is exterminated after the
    /// delay.
    /// </summary>
    public bool Mata(float _delay, bool _spawnAoMorrer) {
        if (!PodeSerMorto()) {
            return false;
        }

        Morrendo = true;
        StartCoroutine(ExterminaDepois(_delay, _spawnAoMorrer));
        return true;
    }

    IEnumerator ExterminaDepois(float _delay, bool _spawnAoMorrer) {
        yield return new WaitForSeconds(_delay);
        Extermina(_spawnAoMorrer);
    }

    /// <summary>
    /// Takes the token off the board and back to its pool; with _spawnAoMorrer, the SpawnAoMorrer prefab
    /// takes its place on the tab.
    /// </summary>
    public void Extermina(bool _spawnAoMorrer) {
        BoardTab tab = AnexadoEm;
        Board.board.TokenList.Remove(this);
        if (tab && tab.Token == this) {
            tab.Token = null;
        }
        AnexadoEm = null;
        PoolManager.Pools["BoardItems"].Despawn(transform);

        if (_spawnAoMorrer && tab && SpawnAoMorrer != string.Empty) {
            Token novo = PoolManager.Pools["BoardItems"].Spawn(SpawnAoMorrer, tab.transform.position, Quaternion.identity).GetComponent<Token>();
            novo.AnexadoEm = tab;
            tab.Token = novo;
            Board.board.TokenList.Add(novo);
        }
    }
}
