using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class formRate : MonoBehaviour {
    public Button btRateNow;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnEnable() {
        // Pulses the rate button by +0.15 scale forever; OnDisable kills the tween so it does not
        // keep running on a hidden form, and puts the button back to full size.
        btRateNow.transform.DOScale(Vector3.one * 0.15f, 1f).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
    }

    public void OnDisable() {
        btRateNow.transform.DOKill();
        btRateNow.transform.localScale = Vector3.one;
    }

    public void RateNow() {
        MasterAudio.PlaySound("sfx-click");
        RateControl.instance.DontAsk = true;
        // Records which version was rated before RateControl.RateNow saves again.
        RateControl.instance.LastVersionRated = Main.Version;
        RateControl.instance.Save();
        RateControl.RateNow();
        Close();
    }

    /// <summary>
    /// Leaves DontAsk unset, so the counters can trigger the prompt again.
    /// </summary>
    public void RemindLater() {
        MasterAudio.PlaySound("sfx-click");
        Close();
    }

    public void NoThanks() {
        MasterAudio.PlaySound("sfx-click");
        RateControl.instance.DontAsk = true;
        RateControl.instance.Save();
        Close();
    }

    public void Show() {
        // Places the form just before the last sibling, so the last child stays drawn above it.
        gameObject.transform.SetSiblingIndex(gameObject.transform.parent.childCount - 2);
        Dialogs.ShowDialog(gameObject);
    }

    void Close() {
        Dialogs.CloseDialog(gameObject);
    }
}
