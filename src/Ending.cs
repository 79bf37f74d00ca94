/*
 * Plays a scripted ending sequence as a single coroutine. The black overlay fades out, the amulet
 * appears, each chain shakes and breaks in turn, the amulet and witch fade away, and then the
 * screen goes black and the map scene loads. Timing rests on WaitForSeconds steps paired with
 * DOTween tweens and MasterAudio sounds. ShowText is a separate helper that reveals the label one
 * character at a time.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DarkTonic.MasterAudio;
using TMPro;

public class Ending : MonoBehaviour
{
    public SpriteRenderer Black;
    public GameObject Intro01;

    public SpriteRenderer Amulet;
    public ParticleSystem AmuletParticle;

    public SpriteRenderer Chain1, Chain2;

    public SpriteRenderer Witch;

    public TextMeshProUGUI labelText;

    private void Start()
    {
        labelText.gameObject.SetActive(false);

        Black.gameObject.SetActive(true);

        StartCoroutine(ShowEnding());
    }

    /// <summary>
    /// Kills every active DOTween tween globally, including ones owned by other objects, whenever
    /// this component is disabled.
    /// </summary>
    public void OnDisable()
    {
        DOTween.KillAll();
    }

    private IEnumerator ShowEnding()
    {
        Amulet.gameObject.SetActive(false);
        Amulet.transform.localScale = Vector3.zero;
        // The fade starts after 1 second and lasts 3, so the 6-second wait below leaves the screen
        // clear for 2 seconds before the amulet appears.
        DOTween.ToAlpha(() => Black.color, x => Black.color = x, 0, 3).SetDelay(1);


        yield return new WaitForSeconds(6);

        Amulet.gameObject.SetActive(true);
        Amulet.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutBack);
        MasterAudio.PlaySound("sfx_teleport");
        yield return new WaitForSeconds(1);
        MasterAudio.PlaySound("sfx_amulet_sparkle");
        AmuletParticle.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);

        // Four yoyo loops of 0.5 seconds swing the chain out and back twice, filling the 2-second
        // wait before it breaks.
        Chain1.transform.DORotate(new Vector3(-15, 0, 0), .5f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(4, LoopType.Yoyo);
        MasterAudio.PlaySound("chain_move");
        MasterAudio.PlaySound("chain_move", 1, null, 1);
        yield return new WaitForSeconds(2);
        MasterAudio.PlaySound("chain_break");
        Chain1.DOFade(0, .3f);
        foreach (var a in Chain1.GetComponentsInChildren<ParticleSystem>())
            a.Play();

        yield return new WaitForSeconds(1);
        MasterAudio.PlaySound("sfx_amulet_sparkle");
        yield return new WaitForSeconds(1);
        Chain2.transform.DORotate(new Vector3(-15, 0, 0), .5f, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(4, LoopType.Yoyo);
        MasterAudio.PlaySound("chain_move");
        MasterAudio.PlaySound("chain_move", 1, null, 1);
        yield return new WaitForSeconds(2);
        MasterAudio.PlaySound("chain_break");
        Chain2.DOFade(0, .3f);
        foreach (var a in Chain2.GetComponentsInChildren<ParticleSystem>())
            a.Play();
        yield return new WaitForSeconds(1);
        Amulet.transform.DOScale(Vector3.zero, 1).SetEase(Ease.InBack);
        MasterAudio.PlaySound("sfx_teleport");
        AmuletParticle.Stop();
        yield return new WaitForSeconds(1);
        Witch.DOFade(0, 1);

        MasterAudio.PlaySound("sfx_teleport");
        Amulet.gameObject.SetActive(false);

        Black.DOFade(1, 1).SetDelay(1);
        yield return new WaitForSeconds(4);
        LoadingScreen.LoadLevel("map");
    }

    /// <summary>
    /// Starts revealing the translated term one character at a time over a third of Duration. It
    /// returns Duration plus Delay, so a caller can wait that long before the next step.
    /// </summary>
    public float ShowText(string Tag, float Duration, float Delay = .3f)
    {
        labelText.gameObject.SetActive(true);
        labelText.text = I2.Loc.LocalizationManager.GetTermTranslation(Tag);
        labelText.maxVisibleCharacters = 0;

        DOTween.To(() =>
            labelText.maxVisibleCharacters, x =>
            labelText.maxVisibleCharacters = x,
            labelText.text.Length,
            Duration / 3).SetEase(Ease.Linear);

        return Duration + Delay;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
