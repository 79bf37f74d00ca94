/*
 * Decides when to ask the player to rate the game and opens the store page. LogStart and LogEvent
 * bump counters and call Save, which checks thresholds, raises NeedShowRateScreen and writes every
 * counter to PlayerPrefs, where Awake reloads them. A coroutine started in Start polls once a
 * second and shows formRate when the flag is set, the scene is allowed and UI is not blocked.
 * RateNow picks a store URL from the configured publisher and sets DontAsk so no further prompts
 * appear.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RateControl : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; LogStart and LogEvent do nothing until it exists, while RateNow reads it
    /// directly, so Awake must have run first.
    /// </summary>
    public static RateControl instance;

    [Header("Runtime")]
    public int EventCount;
    public int StartCount;
    public bool DontAsk;
    /// <summary>
    /// Counts start-triggered prompts: zero means StartsToShowFirstTime applies, above zero
    /// StartsToShowSecondTimeTime does.
    /// </summary>
    public int ShowCount;
    public formRate formRate = null;
    /// <summary>
    /// Raised by Save and cleared by CheckRateScreen only once the form is actually shown.
    /// </summary>
    public bool NeedShowRateScreen = false;

    [Header("Config")]
    public int EventsToShow = 10;
    public int StartsToShowFirstTime = 3;
    public int StartsToShowSecondTimeTime = 8;

    public List<string> LevelsToIgnore = new List<string>();

    public string LastVersionRated = string.Empty;
    /// <summary>
    /// CheckRateScreen sets this back to true whenever it shows the form, so clearing it bypasses
    /// LevelsToIgnore for one prompt only.
    /// </summary>
    public bool UseIgnoreLevelsList = true;

    private const string kUniRateiOSAppStoreURLFormat = "itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=";
    private const string kUniRateiOS7AppStoreURLFormat = "itms-apps://itunes.apple.com/app/id";

    private const string kUniRateAndroidMarketURLFormat = "market://details?id=";

    private const string kUniRateAmazonAppstoreURLFormat = "amzn://apps/android?p=";

    /// <summary>
    /// Strips "iPhone OS " and parses the text before the first dot, e.g. "iPhone OS 9.3.2" gives
    /// 9; unparsable text gives 0, because TryParse overwrites the initial -1.
    /// </summary>
    private float iOSVersion {
        get {
            float intVersion = -1;
            string versionString = SystemInfo.operatingSystem.Replace("iPhone OS ", String.Empty);
            float.TryParse(versionString.Split('.')[0], out intVersion);
            return intVersion;
        }
    }

    /// <summary>
    /// Keys match those written in Save, so counters survive restarts.
    /// </summary>
    void Awake() {
        instance = this;
        EventCount = PlayerPrefs.GetInt("EventCount", 0);
        StartCount = PlayerPrefs.GetInt("StartCount", 0);
        DontAsk = PlayerPrefs.GetInt("DontAsk", 0) == 1;
        ShowCount = PlayerPrefs.GetInt("ShowCount", 0);
        LastVersionRated = PlayerPrefs.GetString("LastVersionRated", string.Empty);
    }

    /// <summary>
    /// If any condition fails the flag stays set and is retried on the next one-second tick.
    /// </summary>
    IEnumerator CheckRateScreen() {
        while (true) {
            if (NeedShowRateScreen) {
                if (!LevelsToIgnore.Contains(SceneManager.GetActiveScene().name) || !UseIgnoreLevelsList) {
                    if (Main.main.BlockedUITickCount <= 0f) {
                        UseIgnoreLevelsList = true;
                        formRate.Show();
                        NeedShowRateScreen = false;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    void Start() {
        StartCoroutine(CheckRateScreen());
    }

    /// <summary>
    /// Editor-only shortcut: R shows the form directly, ignoring counters, DontAsk and the flag.
    /// </summary>
    void Update() {
        if (Application.isEditor) {
            if (Input.GetKeyDown(KeyCode.R)) {
                formRate.Show();
            }
        }
    }

    internal static void LogStart() {
        if (instance) {
            instance.StartCount++;
            instance.Save();
        }
    }

    internal static void LogEvent() {
        if (instance) {
            instance.EventCount++;
            instance.Save();
        }
    }

    /// <summary>
    /// DontAsk skips every check. The event threshold wins; only otherwise are starts checked.
    /// Example with defaults: third start while ShowCount is 0 resets StartCount to 0, makes
    /// ShowCount 1 and sets the flag; after that eight more starts are needed each time.
    /// </summary>
    public void Save() {
        if (!DontAsk) {
            if (EventCount == EventsToShow) {
                EventCount = 0;
                NeedShowRateScreen = true;
            }
            else {
                if (StartCount >= StartsToShowFirstTime && ShowCount == 0) {
                    StartCount = 0;
                    ShowCount++;
                    NeedShowRateScreen = true;
                }
                else {
                    if (StartCount >= StartsToShowSecondTimeTime && ShowCount > 0) {
                        StartCount = 0;
                        ShowCount++;
                        NeedShowRateScreen = true;
                    }
                }
            }
        }
        
        // Runs even when DontAsk is set, so DontAsk itself gets persisted.
        PlayerPrefs.SetInt("EventCount", EventCount);
        PlayerPrefs.SetInt("StartCount", StartCount);
        PlayerPrefs.SetInt("DontAsk", (DontAsk ? 1 : 0));
        PlayerPrefs.SetInt("ShowCount", ShowCount);
        PlayerPrefs.SetString("LastVersionRated", LastVersionRated);
    }

    /// <summary>
    /// Appends the bundle identifier to the store URL for the configured publisher; iOS 7 and later
    /// use the shorter app-id form.
    /// </summary>
    public static void RateNow() {
        if (Main.main.MainConfig.Publisher == Publisher.iOSFree || Main.main.MainConfig.Publisher == Publisher.iOSFull) {
            Application.OpenURL(instance.iOSVersion >= 7.0 ? kUniRateiOS7AppStoreURLFormat + Application.bundleIdentifier : kUniRateiOSAppStoreURLFormat + Application.bundleIdentifier);
        }

        if (Main.main.MainConfig.Publisher == Publisher.GoogleAndroidFree || Main.main.MainConfig.Publisher == Publisher.GoogleAndroidFull) {
            Application.OpenURL(kUniRateAndroidMarketURLFormat + Application.bundleIdentifier);
        }

        if (Main.main.MainConfig.Publisher == Publisher.AndroidAmazon) {
            Application.OpenURL(kUniRateAmazonAppstoreURLFormat + Application.bundleIdentifier);
        }

        if (Main.main.MainConfig.Publisher == Publisher.WindowsStore) {
        }
        // Saving DontAsk stops every later Save from raising the prompt.
        instance.DontAsk = true;
        instance.Save();
    }
}
