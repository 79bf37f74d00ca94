/*
 * Each LateUpdate turns a token's wave effect on and its color effect off while Active, and the
 * reverse otherwise. Cocoon tokens also show their sprite only when Active and their Key only when
 * not.
 */
using UnityEngine;

public class TokenSelecionadoEffect : MonoBehaviour
{

    public bool Active;

    public Token Token;

    private _2dxFX_Wave Wave;

    private _2dxFX_ColorRGB Reflect;

    // Use this for initialization
    private void Start()
    {
        Token = gameObject.GetComponent<Token>();
        Wave = Token.tokenSprite.GetComponent<_2dxFX_Wave>();
        Reflect = Token.tokenSprite.GetComponent<_2dxFX_ColorRGB>();
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        Wave.enabled = Active;
        Reflect.enabled = !Active;
        if (Token && (Token.Info.TipoToken >= TipoToken.Cocoon01 && Token.Info.TipoToken <= TipoToken.Cocoon04))
        {
            Token.tokenSprite.enabled = Active;
            Token.Key.gameObject.SetActive(!Active);
        }
    }
}
