/*
 * Shows the unlock banner for one achievement: its localized title and description, its icon, a
 * sound and an analytics event. The banner slides up, stays, slides down and deactivates itself.
 * Achievements.CheckAchievementsCompleted waits until the banner is inactive before showing the
 * next one.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class formAchievementUnlocked : MonoBehaviour {
    public TextMeshProUGUI labelTitle;
    public TextMeshProUGUI labelDescription;
    public Image Icon;

    void Start() {

    }

    void Update() {

    }

    public void Show(AchievementSave AchievementSave) {
        this.gameObject.SetActive(true);
        labelTitle.text = LocalizationManager.GetTermTranslation(AchievementSave.Name);
        labelDescription.text = LocalizationManager.GetTermTranslation(AchievementSave.Name + "_desc");
        Icon.sprite = Main.main.MainConfig.getSprite(AchievementSave.Name);

        // A previous slide is stopped and the position reset first, so the slide always starts
        // from off-screen and an earlier banner's hide does not cut this one short.
        transform.GetComponent<RectTransform>().DOKill();
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-294, -136);
        // The banner slides in over 2 seconds. The exit tween's 5-second delay starts counting
        // now, so the banner rests at the top for about 3 seconds and then slides out over 2.
        transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-294, 114), 2f).SetEase(Ease.OutBack);
        transform.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-294, -136), 2f).SetEase(Ease.InBack)
            .SetDelay(5f).OnComplete(delegate () {
                this.gameObject.SetActive(false);
            });
        MasterAudio.PlaySound("sfx_achievementunlocked");
        Analytics.CustomEvent("Achievement Unlocked", new Dictionary<string, object> { { "Achievement", AchievementSave.Name } });
    }
}
