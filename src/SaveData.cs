using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The game's save: the achievement entries and the player's profile.
/// </summary>
[Serializable]
public class SaveData {
    public List<AchievementSave> AchievementsList = new List<AchievementSave>();

    public int Score;
    public GameMode GameMode;
    public Difficulty Difficulty;
    public int UnlockedLevel = 1;
    public bool Ending;
    /// <summary>
    /// The stars won in each level, in level order.
    /// </summary>
    public List<int> Stars = new List<int>();
    public List<PowerUpSave> PowerUps = new List<PowerUpSave>();

    public int TotalStars() {
        return Stars.Sum();
    }
}
