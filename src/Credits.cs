/*
 * Runs the credits screen. The logo fades in over two seconds, the credits scroll to MaxY after a
 * two-second delay, and the scene is left when the scroll ends or on a mouse click.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class Credits : MonoBehaviour
{
    [Header("Editor")]
    public int CreditsTime;

    public RectTransform Scroll;

    public TMPro.TextMeshPro LabelVersion;

    public CanvasGroup LogoGroup;

	public int MaxY;

    // Use this for initialization
    void Start()
    {
        LabelVersion.text = string.Format(I2.Loc.LocalizationManager.GetTermTranslation("version"), Main.Version);

        LogoGroup.alpha = 0;

        DOTween.To(() => LogoGroup.alpha, x => LogoGroup.alpha = x, 1, 2);

        Scroll.DOAnchorPos(new Vector3(0,MaxY), CreditsTime, false).SetDelay(2).SetEase(Ease.Linear);

        // The delayed call targets this component, so the DOKill in Update cancels it before
        // Update calls Completed itself.
        DOVirtual.DelayedCall(CreditsTime + 2, Completed,true).SetTarget(this);

		Main.main.FadeOutBlack ();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            if (LoadingScreen.LoadingNow)
                return;

            this.DOKill();
            Completed();
        }
    }

    private static void Completed()
    {
        // A pending NeedBackTo destination takes precedence over the main menu and is cleared once
        // used.
        if (LoadingScreen.NeedBackTo != string.Empty)
        {
            LoadingScreen.LoadLevel(LoadingScreen.NeedBackTo);
            LoadingScreen.NeedBackTo = string.Empty;
        }
        else
            LoadingScreen.LoadLevel("mainmenu");
    }
}
