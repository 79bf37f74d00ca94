/*
 * Keeps the achievement entries in the save data's list and recomputes their progress from player
 * state. StartAchievements creates the entries with their targets, and CheckAchievementsCompleted
 * writes current stars, levels and power-up levels into them and shows at most one unlock banner
 * per call. The JustCompleted flags let callers detect fresh completions and then clear them.
 * Entries are found by name through GetAchievementSave, which also creates any that are missing.
 */
using System;
using UnityEngine;

public static class Achievements {
    public static int LevelsInaRow = 0;

    /// <summary>
    /// Returns the stored entry with this name, or creates and appends one if none exists. QtdeMax
    /// applies only on creation, so an existing entry keeps its stored target, and
    /// StartAchievements must run before other callers create entries with the default of 1.
    /// </summary>
    public static AchievementSave GetAchievementSave(String Name, int QtdeMax = 1) {
        // When more than 36 entries are stored, the first 36 are removed; for example, 40 entries
        // leave only the last 4.
        if (Main.main.SaveData.AchievementsList.Count > 36) {
            Main.main.SaveData.AchievementsList.RemoveRange(0, 36);
        }

        foreach (AchievementSave s in Main.main.SaveData.AchievementsList) {
            if (s.Name == Name) {
                return s;
            }
        }

        AchievementSave AS = new AchievementSave();
        AS.Name = Name;
        AS.QtdeMax = QtdeMax;
        AS.Completed = false;
        Main.main.SaveData.AchievementsList.Add(AS);
        return AS;
    }

    public static void CheckAchievementsCompleted() {
        if (Main.main.player != null) {
            // Creates the entry if it is missing and leaves its progress as it is.
            Achievements.GetAchievementSave("achiev_02");
            // Star and level counts are read from the player's save on each call, so progress
            // follows the current totals.
            Achievements.GetAchievementSave("achiev_04").SetQtde(Main.main.player.SaveData.TotalStars());
            Achievements.GetAchievementSave("achiev_21").SetQtde(Main.main.player.SaveData.TotalStars());
            Achievements.GetAchievementSave("achiev_06").SetQtde(Main.main.player.SaveData.UnlockedLevel - 1);
            // Power-up achievements count upgrades beyond the first level: Level 3 gives 2, which
            // meets the target of 2.
            Achievements.GetAchievementSave("achiev_14").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Wand).Level - 1);
            Achievements.GetAchievementSave("achiev_15").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Torch).Level - 1);
            Achievements.GetAchievementSave("achiev_16").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Stake).Level - 1);
            Achievements.GetAchievementSave("achiev_17").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Whirlwind).Level - 1);
            Achievements.GetAchievementSave("achiev_18").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Hammer).Level - 1);
            Achievements.GetAchievementSave("achiev_19").SetQtde(Main.main.player.GetPowerUpSave(LevelPowerUps.Lightning).Level - 1);

            if (Main.main.player.SaveData.GameMode == GameMode.gmChallenge) {
                // Reaching the ending in challenge mode sets 100, the target StartAchievements
                // gives achiev_20, so the achievement completes at once.
                if (Main.main.player.SaveData.Ending) {
                    Achievements.GetAchievementSave("achiev_20").SetQtde(100);
                } else {
                    Achievements.GetAchievementSave("achiev_20").SetQtde(Main.main.player.SaveData.UnlockedLevel - 1);
                }
            }
        }

        foreach (AchievementSave s in Main.main.SaveData.AchievementsList) {
            // Applying the stored value again reruns the completion check, so an entry whose Qtde
            // already reached QtdeMax gets completed.
            s.SetQtde(s.Qtde);
            
            if (s.NeedShowAchievementUnlocked) {                
                // If the UI is blocked, a modal is open or a banner is already showing, the method
                // returns with the flag still set and a later call shows the banner. The return
                // also skips the remaining entries and the store update for this call.
                if (Main.main.BlockedUITickCount > 0 || Dialogs.Modals.Count > 0 || Main.main.formAchievementUnlocked.gameObject.activeSelf) {
                    return;
                }
                s.NeedShowAchievementUnlocked = false;                
                Main.main.formAchievementUnlocked.Show(s);
            }
        }
        UpdateSteamAppStoreAchievements();
    }

    /// <summary>
    /// True while any entry has completed since the last DisableJustCompleted call.
    /// </summary>
    public static bool HaveJustCompleted() {
        foreach (AchievementSave s in Main.main.SaveData.AchievementsList) {
            if (s.JustCompleted) {
                return true;
            }
        }
        return false;
    }

    public static void DisableJustCompleted() {
        foreach (AchievementSave s in Main.main.SaveData.AchievementsList) {
            s.JustCompleted = false;
        }
    }

    public static void StartAchievements() {
        GetAchievementSave("achiev_01");
        GetAchievementSave("achiev_02", 10);
        GetAchievementSave("achiev_03");
        GetAchievementSave("achiev_04", 200);
        GetAchievementSave("achiev_05");
        GetAchievementSave("achiev_06", 50);
        GetAchievementSave("achiev_07", 600);
        GetAchievementSave("achiev_08", 100);
        GetAchievementSave("achiev_09", 130);
        GetAchievementSave("achiev_10", 245);
        GetAchievementSave("achiev_11", 25);
        GetAchievementSave("achiev_12");
        GetAchievementSave("achiev_13", 500);
        GetAchievementSave("achiev_14", 2);
        GetAchievementSave("achiev_15", 2);
        GetAchievementSave("achiev_16", 2);
        GetAchievementSave("achiev_17", 2);
        GetAchievementSave("achiev_18", 2);
        GetAchievementSave("achiev_19", 2);
        GetAchievementSave("achiev_20", 100);
        GetAchievementSave("achiev_21", 300);
        GetAchievementSave("achiev_22");
        GetAchievementSave("achiev_23");
        GetAchievementSave("achiev_24");
        GetAchievementSave("achiev_25");
        GetAchievementSave("achiev_26");
        GetAchievementSave("achiev_27");
        GetAchievementSave("achiev_28");
        GetAchievementSave("achiev_29");
        GetAchievementSave("achiev_30");
        GetAchievementSave("achiev_31");
        GetAchievementSave("achiev_32");
        GetAchievementSave("achiev_33");
        GetAchievementSave("achiev_34");
        GetAchievementSave("achiev_35");
        GetAchievementSave("achiev_36");
    }

    public static void UpdateSteamAppStoreAchievements() {
        if (Main.main.MainConfig.Publisher == Publisher.Steam) {
        }
    }
}
