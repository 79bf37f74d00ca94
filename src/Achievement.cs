/*
 * Drives one achievement tile in a list. Start binds the tile to the saved entry whose name equals
 * the configured sprite's name, then a coroutine repaints the tile once per second from that
 * entry. The entry is the object held in the save list, so progress written elsewhere shows up on
 * the next refresh without fetching it again.
 */
using DG.Tweening;
using I2.Loc;
using System;
using System.Collections;
using TMPro;
using UnityEngine;


public class Achievement : MonoBehaviour {
    [Header("Editor")]
    public UnityEngine.UI.Image Image;
    public TextMeshProUGUI labelTitle;
    public TextMeshProUGUI labelDescription;
    public TextMeshProUGUI labelProgress;
    public TextMeshProUGUI labelCompleted;
    public UnityEngine.UI.Image Check;

    [Header("Config")]
    public Sprite Sprite;

    [Header("Runtime")]
    public String AchievementName;
    public AchievementSave AchievementSave;
    public MainConfig MainConfig;

    void Start() {
        MainConfig = Main.main.MainConfig;
        // The sprite name serves as both the save key and the localization term, and the
        // description term adds the suffix _desc.
        AchievementName = Sprite.name;
        this.AchievementSave = Achievements.GetAchievementSave(AchievementName);
        Image.sprite = Sprite;
        labelTitle.text = LocalizationManager.GetTermTranslation(Sprite.name);
        labelDescription.text = LocalizationManager.GetTermTranslation(Sprite.name + "_desc");

        labelProgress.gameObject.SetActive(true);
        labelCompleted.gameObject.SetActive(false);
        Check.gameObject.SetActive(false);

        StartCoroutine(UpdateInfo());
    }

    public void OnEnable() {
        StartCoroutine(UpdateInfo());
    }

    public void OnDisable() {
        StopCoroutine(UpdateInfo());
    }

    public IEnumerator UpdateInfo() {
        while (true) {
            labelTitle.text = LocalizationManager.GetTermTranslation(AchievementName);
            labelDescription.text = LocalizationManager.GetTermTranslation(AchievementName + "_desc");

            Check.gameObject.SetActive(this.AchievementSave.Completed);
            // An incomplete achievement draws its icon dimmed to a quarter of full brightness at
            // 0.4 alpha.
            Image.color = this.AchievementSave.Completed ? Color.white : new Color(0.25f, 0.25f, 0.25f, 0.4f);

            labelProgress.gameObject.SetActive(!this.AchievementSave.Completed);
            labelCompleted.gameObject.SetActive(this.AchievementSave.Completed);

            // Shows progress such as 3/10 when Qtde is 3 and QtdeMax is 10.
            labelProgress.SetText("{0}/{1}", this.AchievementSave.Qtde, this.AchievementSave.QtdeMax);
            yield return new WaitForSeconds(1f);
        }
    }
}
