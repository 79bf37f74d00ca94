/*
 * Holds one achievement's saved progress, which changes only through SetQtde; SetQtde clamps the
 * value and sets completion once.
 */
using System;

[Serializable]
public class AchievementSave {
    public bool Completed;
    public bool JustCompleted;
    public bool NeedShowAchievementUnlocked;
    public int Qtde;
    public String Name = String.Empty;
    public int QtdeMax = 1;

    public void SetQtde(int _Qtde) {
        if (Completed) {
            return;
        }

        Qtde = _Qtde;
        // Overshoot is clamped: with QtdeMax 10, SetQtde(12) stores 10, and once Completed is set
        // later calls are ignored.
        if (Qtde >= QtdeMax) {
            Qtde = QtdeMax;
            Completed = true;
            JustCompleted = true;
            NeedShowAchievementUnlocked = Main.main.MainConfig.Publisher != Publisher.Steam;
        }
    }

    public void PlusOne() {
        SetQtde(Qtde + 1);
    }
}
