using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class FallSprite : MonoBehaviour
{

    //Para pegar o componente 'SpriteRenderer' apenas uma vez
    public SpriteRenderer sprite;

    /// <summary>
    /// Velocidade do eixo X
    /// </summary>
    public float SpeedX;

    /// <summary>
    /// Velocidade do eixo Y
    /// </summary>
    public float SpeedY;

    /// <summary>
    /// Aceleração do eixo Y
    /// </summary>
    public float AccelY = 1;
    public float TickTime;

    private void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Quando dá o Spawn, reinicia cor, tamanho e velocidade
    /// </summary>
    private void OnSpawned()
    {
        sprite.color = Color.white;
        gameObject.transform.localScale = Vector3.one;

        // Integer Range, so SpeedX is a whole number from -150 to 149.
        SpeedX = UnityEngine.Random.Range(-150, 150);
        SpeedY = UnityEngine.Random.Range(220f, 330f);

        // Shrink to 0.7 during 0.3 s, then grow to 1.1 once that ends.
        transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), .3f).SetEase(Ease.InSine);
        transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), .5f).SetEase(Ease.OutSine).SetDelay(.3f);

        TickTime = 0;
    }

    /// <summary>
    /// Chamado a cada frame
    /// </summary>
    private void Update()
    {

        TickTime += Time.deltaTime;
        // For the first half second the sprite only scales; moving and fading begin after that.
        if (TickTime > .5f)
        {
            //Aumenta a velocidade 'YY'
            SpeedY += AccelY * Time.deltaTime;

            //Transaldara o objeto
            transform.Translate(SpeedX * Time.deltaTime, SpeedY * Time.deltaTime, 0);



            //Cor
            sprite.color = new Color(1, 1, 1, Mathf.Clamp(sprite.color.a - (Time.deltaTime / (6 * sprite.color.a)), 0, sprite.color.a));

            //Se estier transparente devolve pra pool
            if (sprite.color.a <= 0)
                PoolManager.Pools["BoardItems"].Despawn(transform);

        }
    }
}
