using Newtonsoft.Json;
using System.IO;
using UnityEngine;

/// <summary>
/// The start, kept across scenes: loads the save, creates the achievement entries, counts the launch for the
/// rate prompt, checks achievements once a second, counts the UI block down and saves on quit.
/// </summary>
public class Main : MonoBehaviour {
    public static Main main;
    public static string Version = "1.0.0";

    [Header("Editor")]
    public MainConfig MainConfig = new MainConfig();
    public formAchievementUnlocked formAchievementUnlocked;
    public SpriteFadeInOut Black;

    [Header("Runtime")]
    public SaveData SaveData;
    public Player player;
    public float BlockedUITickCount;
    float AchievementsTickCount;

    string SavePath {
        get { return Path.Combine(Application.persistentDataPath, "savedata.json"); }
    }

    void Awake() {
        main = this;
        SaveData = File.Exists(SavePath) ? JsonConvert.DeserializeObject<SaveData>(File.ReadAllText(SavePath)) : new SaveData();
        player = new Player();
        player.SaveData = SaveData;
        Achievements.StartAchievements();
    }

    void Start() {
        RateControl.LogStart();
    }

    void Update() {
        BlockedUITickCount = Mathf.Clamp(BlockedUITickCount - Time.deltaTime, 0, BlockedUITickCount);

        AchievementsTickCount += Time.deltaTime;
        if (AchievementsTickCount >= 1f) {
            AchievementsTickCount = 0;
            Achievements.CheckAchievementsCompleted();
        }
    }

    public void SetBlockedUITickCount(float _tickCount) {
        BlockedUITickCount = _tickCount;
    }

    public void FadeOutBlack() {
        Black.FadeOut();
    }

    void OnApplicationQuit() {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonConvert.SerializeObject(SaveData));
    }
}
