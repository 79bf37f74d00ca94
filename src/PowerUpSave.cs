/*
 * The saved level of one power-up kind, starting at 1.
 */
using System;

[Serializable]
public class PowerUpSave {
    public LevelPowerUps PowerUp;
    public int Level = 1;
}
