using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class TorchParticle : MonoBehaviour
{

    public Token tokenToKill;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Faz com que ele se mova até o token e resete o mesmo
    /// (mata qualquer atribuido a ele)
    /// </summary>
    /// <param name="_tokenToKill"></param>
    public void Mata(Token _tokenToKill)
    {
        tokenToKill = _tokenToKill;
        // Blocked so other effects skip this token while the particle flies to it for half a
        // second.
        tokenToKill.SetBlocked("Torch");

        transform.DOMove(tokenToKill.transform.position, .5f).OnComplete(() =>
        {
            // If the kill fails the block is lifted so the token stays playable. The particle
            // stops and returns to the pool after 2 s so its remaining particles can finish.
            if (!tokenToKill.Mata(1, true))
            {
                tokenToKill.Blocked = false;
            }

            GetComponent<ParticleSystem>().Stop();
            PoolManager.Pools["BoardItems"].Despawn(transform, 2);
        });
    }
}
