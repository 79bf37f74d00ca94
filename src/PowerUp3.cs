/*
 * Drives a pooled rocket that flies off the board in one of four directions and destroys tokens it
 * passes through. Spawn takes a rocket from the BoardItems pool at a tab's position and calls Fly.
 * Fly resets the hit state, rotates the sprite and tweens it 1000 units away before despawning it.
 * OnTriggerEnter does the killing, using UltimoMatou to skip a repeat hit on the same tab.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Attachment de comportamentos planta compatativa (por enquanto) que ao 
/// colidir com objetos de um determinado criterio, causa um efeito
/// de "Explodir".
/// </summary>
public class PowerUp3 : MonoBehaviour
{
    /// <summary>
    /// Tab of the last token hit; a token attached to this same tab is ignored, so one tab is not
    /// hit twice in a row.
    /// </summary>
    public BoardTab UltimoMatou = null;
    public int MatouQuanto = 0;
    
    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        var Token = other.GetComponent<Token>();
        // Skips tokens already dying, level items, tokens on the last tab hit, blocked tokens and
        // any that PodeSerMorto rejects.
        if (!Token.Morrendo && 
            Token.Info.TipoToken != TipoToken.LevelItem &&
            Token.AnexadoEm != UltimoMatou &&
            !Token.Blocked && Token.PodeSerMorto())
        {
            UltimoMatou = Token.AnexadoEm;


            // Plain tokens with no PresoPattern are blocked, faded out over one second and then
            // exterminated. Other tokens are killed at once unless their tab's
            // QuebraSeTiverAlgo(0) returns true.
            if (Token.Info.TipoToken == TipoToken.Token && Token.PresoPattern == TokenPattern.None)
            {

                Token.SetBlocked("PowerUp3");
                DOTween.To(() => Token.Alpha, x => Token.Alpha = x, 0.0f, 1f).OnComplete(() =>
                {
                    Token.Extermina(true);
                });
            }
            else if (!Token.AnexadoEm.QuebraSeTiverAlgo(0))
                Token.Mata(1, true);

            // The explosion effect and sound play for every accepted hit, whichever branch handled
            // the token.
            PoolManager.Pools["BoardItems"].Spawn("ExplodePowerUp2", Token.transform.position, Quaternion.identity);
            MasterAudio.PlaySound("sfx_rocket_explode");

        }
    }

    /// <summary>
    /// Da um 'Fly' para determinado lado
    /// </summary>
    /// <param name="_direction"></param>
    public void Fly(RockectDirection _direction)
    {
        UltimoMatou = null;
        MatouQuanto = 0;

        GetComponent<SpriteRenderer>().color = Color.white;

        switch (_direction)
        {
            case RockectDirection.Left:
                {
                    transform.localEulerAngles = Vector3.zero;
                    // Each direction sets a rotation and a 2-second eased move to plus or minus
                    // 1000 on one world axis; the pool despawn then waits another 2 seconds.
                    transform.DOMoveX(-1000, 2f).SetEase(Ease.InSine).OnComplete(() =>
                    {
                        PoolManager.Pools["BoardItems"].Despawn(transform, 2f);
                    });
                }
                break;
            case RockectDirection.Right:
                {
                    transform.localEulerAngles = new Vector3(0, 0, 180);
                    transform.DOMoveX(1000, 2f).SetEase(Ease.InSine).OnComplete(() =>
                    {
                        PoolManager.Pools["BoardItems"].Despawn(transform, 2f);
                    });

                }
                break;
            case RockectDirection.Up:
                {
                    transform.localEulerAngles = new Vector3(0, 0, 270);
                    transform.DOMoveY(1000, 2f).SetEase(Ease.InSine).OnComplete(() =>
                    {
                        PoolManager.Pools["BoardItems"].Despawn(transform, 2f);
                    });
                }
                break;
			case RockectDirection.Down:
                {
                    transform.localEulerAngles = new Vector3(0, 0, 90);
                    transform.DOMoveY(-1000, 2f).SetEase(Ease.InSine).OnComplete(() =>
                    {
                        PoolManager.Pools["BoardItems"].Despawn(transform, 2f);
                    });
                }
                break;
        }
    }

    /// <summary>
    /// Spawna do pool e lança para determinado lado
    /// </summary>
    /// <param name="_direction"></param>
    public static void Spawn(RockectDirection _direction, BoardTab tab)
    {
        PoolManager.Pools["BoardItems"].Spawn("Rocket", tab.transform.position, Quaternion.identity).GetComponent<PowerUp3>().Fly(_direction);
    }
}
