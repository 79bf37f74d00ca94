/// <summary>
/// The game mode stored in SaveData; gmNormal is the default.
/// </summary>
public enum GameMode {
    gmNormal, gmChallenge
}
