using UnityEngine.SceneManagement;

public static class LoadingScreen {
    /// <summary>
    /// True from LoadLevel until the scene has loaded.
    /// </summary>
    public static bool LoadingNow;

    /// <summary>
    /// A scene that wants the credits to return to it puts its name here.
    /// </summary>
    public static string NeedBackTo = string.Empty;

    static LoadingScreen() {
        SceneManager.sceneLoaded += (scene, mode) => LoadingNow = false;
    }

    public static void LoadLevel(string _level) {
        LoadingNow = true;
        SceneManager.LoadScene(_level);
    }
}
