/// <summary>
/// StarPower and every kind after it is a power-up.
/// </summary>
public enum TipoToken {
    Token, LevelItem, Cocoon01, Cocoon02, Cocoon03, Cocoon04, StarPower
}
