/// <summary>
/// The difficulty stored in SaveData; Normal is the default.
/// </summary>
public enum Difficulty {
    Normal, Casual
}
