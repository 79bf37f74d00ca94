using System;

public class Player {
    public SaveData SaveData;

    /// <summary>
    /// Never returns null; a power-up not in the save is added at level 1.
    /// </summary>
    public PowerUpSave GetPowerUpSave(LevelPowerUps _powerUp) {
        foreach (PowerUpSave p in SaveData.PowerUps) {
            if (p.PowerUp == _powerUp) {
                return p;
            }
        }

        PowerUpSave NewPowerUp = new PowerUpSave();
        NewPowerUp.PowerUp = _powerUp;
        SaveData.PowerUps.Add(NewPowerUp);
        return NewPowerUp;
    }
}
