/// <summary>
/// What traps a token. None means it is free, and BoardTab resets it to None.
/// </summary>
public enum TokenPattern {
    None, Web, Ice, Metal, Rock
}
