/// <summary>
/// Power-up kinds; each kind has a saved level in SaveData.PowerUps.
/// </summary>
public enum LevelPowerUps {
    Wand, Torch, Stake, Whirlwind, Hammer, Lightning
}
