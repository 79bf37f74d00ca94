using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class WandParticle : MonoBehaviour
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
    /// Faz um efeito de destruição paraos demais Tokens, destruindo os mesmos
    /// </summary>
    /// <param name="_tokenToKill"></param>
    public void Mata(Token _tokenToKill)
    {
        tokenToKill = _tokenToKill;
        tokenToKill.SetBlocked("Wand");

        // The token shrinks after the particle arrives. The particle goes back to the pool at
        // once, while the 0.4 s shrink and the kill run on their own.
        transform.DOMove(tokenToKill.transform.position, .5f).OnComplete(() =>
        {
            tokenToKill.transform.DOScale(new Vector3(0, 0, 1), .4f).SetEase(Ease.InBack).OnComplete(() =>
            {
                // A failed kill lifts the block again and brings the token back to full size.
                if (!tokenToKill.Mata(1, true))
                {
                    tokenToKill.Blocked = false;
                    tokenToKill.transform.localScale = Vector3.one;
                }
            });

            GetComponent<ParticleSystem>().Stop();
            PoolManager.Pools["BoardItems"].Despawn(transform, 2);
        });
    }
}
