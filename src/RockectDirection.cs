/// <summary>
/// Four directions; Left is the default value.
/// </summary>
public enum RockectDirection {
    Left, Right, Up, Down
}
