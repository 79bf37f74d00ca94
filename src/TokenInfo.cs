/*
 * Editor data of a token, holding only its kind.
 */
using System;

[Serializable]
public class TokenInfo {
    public TipoToken TipoToken;
}
