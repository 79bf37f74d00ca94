/*
 * Fades a SpriteRenderer's alpha between zero and its authored alpha over FadeTime seconds. Awake
 * records that alpha as MaxAlpha and hides the sprite; FadeIn and FadeOut activate the object and
 * set status, and Update interpolates each frame, keeps Main's UI block raised during a fade, runs
 * the one-shot callback at the end and deactivates the object after a fade out. Enabled instances
 * register in a static list so FadeOutAll can fade them together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpriteFadeInOut : MonoBehaviour {
    /// <summary>
    /// Holds only enabled instances: OnEnable adds and OnDisable removes.
    /// </summary>
    public static List<SpriteFadeInOut> SpriteListFadeInOut = new List<SpriteFadeInOut>();
    float FadeTickCount;
    System.Action OnFadeIn;
    System.Action OnFadeOut;

    public float FadeTime = 1f;
    public SpriteRenderer _spriteNative;

    /// <summary>
    /// 0 idle, 1 fading in, 2 fading out.
    /// </summary>
    int status;

    /// <summary>
    /// Captured in Awake before the alpha is zeroed; both fades use it as their full-opacity end.
    /// </summary>
    public float MaxAlpha;

    void Awake() {
        _spriteNative = gameObject.GetComponent<SpriteRenderer>();
        MaxAlpha = _spriteNative.color.a;
        _spriteNative.color = new Color(_spriteNative.color.r, _spriteNative.color.g, _spriteNative.color.b, 0f);
    }

    void Start () {
    }

    void OnEnable() {
        SpriteListFadeInOut.Add(this);
    }

    void OnDisable() {
        SpriteListFadeInOut.Remove(this);
    }

    // Update is called once per frame
    void Update () {
        // Renewing the block every frame keeps UI blocked for the whole fade; finishing sets it to
        // 0.
        if (status != 0) {
            if (Main.main) {
                Main.main.SetBlockedUITickCount(1f);
            }
            FadeTickCount += Time.deltaTime;
            // Clamping keeps the lerp factor at most 1, e.g. FadeTime 1 and 1.02 elapsed gives 1,
            // so alpha lands exactly on MaxAlpha or 0.
            if (FadeTickCount > FadeTime) {
                FadeTickCount = FadeTime;
            }
            if (status == 1) {
                if (_spriteNative) {
                    _spriteNative.color = new Color(_spriteNative.color.r, _spriteNative.color.g, _spriteNative.color.b, Mathf.Lerp(0, MaxAlpha, FadeTickCount / FadeTime));
                }
                if (FadeTickCount >= FadeTime) {
                    status = 0;
                    if (Main.main) {
                        Main.main.BlockedUITickCount = 0f;
                    }
                    // Cleared after running so a later fade without a callback does not fire it
                    // again.
                    if (OnFadeIn != null) {
                        OnFadeIn();
                        OnFadeIn = null;
                    }
                }
            }
            if (status == 2) {
                if (_spriteNative) {
                    _spriteNative.color = new Color(_spriteNative.color.r, _spriteNative.color.g, _spriteNative.color.b, Mathf.Lerp(MaxAlpha, 0, FadeTickCount / FadeTime));
                }
                if (FadeTickCount >= FadeTime) {
                    status = 0;
                    if (Main.main) {
                        Main.main.BlockedUITickCount = 0f;
                    }
                    if (OnFadeOut != null) {
                        OnFadeOut();
                        OnFadeOut = null;
                    }
                    // Deactivating triggers OnDisable, which removes the instance from
                    // SpriteListFadeInOut.
                    gameObject.SetActive(false);
                }
            }
        }
    }

    public void FadeIn() {
        gameObject.SetActive(true);

        if (_spriteNative) {
            _spriteNative.color = new Color(_spriteNative.color.r, _spriteNative.color.g, _spriteNative.color.b, 0f);
        }

        FadeTickCount = 0f;
        status = 1;
    }
    public void FadeOut() {
        gameObject.SetActive(true);

        if (_spriteNative) {
            _spriteNative.color = new Color(_spriteNative.color.r, _spriteNative.color.g, _spriteNative.color.b, MaxAlpha);
        }

        FadeTickCount = 0f;
        status = 2;
    }

    public static void FadeOutAll() {
        foreach (SpriteFadeInOut sprite in SpriteListFadeInOut) {
            sprite.FadeOut();
        }
    }

    /// <summary>
    /// Replaces any pending callback; the earlier one is dropped without running.
    /// </summary>
    public void FadeIn(System.Action exitNow) {
        OnFadeIn = exitNow;
        FadeIn();
    }

    public void FadeOut(System.Action exitNow) {
        OnFadeOut = exitNow;
        FadeOut();
    }
}
