// Stand-in for the DOTween plug-in (DG.Tweening): tweens move their value by their ease over the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, OutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }

    public class Tween
    {
        internal object target;
        internal Action begin;
        internal Action<float> apply;
        internal bool relative, killed;
        float duration, delay, elapsed;
        int loops = 1, loopsDone;
        bool begun;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete;

        internal Tween(float duration) { this.duration = duration; }

        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween SetDelay(float value) { delay = value; return this; }
        public Tween SetLoops(int value, LoopType type = LoopType.Restart) { loops = value; loopType = type; return this; }
        public Tween SetRelative(bool value = true) { relative = value; return this; }
        public Tween SetTarget(object value) { target = value; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

        internal void Step(float dt)
        {
            if (target is UnityEngine.Object o && !o) { killed = true; return; }
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return;
                dt = -delay;
            }
            if (!begun)
            {
                begun = true;
                begin?.Invoke();
            }
            elapsed += dt;
            while (duration > 0 && elapsed >= duration && (loops < 0 || loopsDone + 1 < loops))
            {
                elapsed -= duration;
                loopsDone++;
            }
            float t = duration > 0 ? Math.Min(elapsed / duration, 1) : 1;
            apply?.Invoke(Evaluate(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1 - t : t));
            if (t >= 1 && loops >= 0 && loopsDone + 1 >= loops)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        float Evaluate(float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1) / 2;
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: return 1 + c3 * MathF.Pow(t - 1, 3) + c1 * MathF.Pow(t - 1, 2);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class DOTween
    {
        static List<Tween> tweens = new List<Tween>();

        internal static Tween Make<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tween = new Tween(duration) { target = target };
            tween.begin = () =>
            {
                T start = getter();
                T end = tween.relative ? add(start, endValue) : endValue;
                tween.apply = t => setter(lerp(start, end, t));
            };
            tweens.Add(tween);
            return tween;
        }

        internal static Tween Make(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        internal static Tween Make(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(target, getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration);
        }

        public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Make(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => a + b);
        }

        public static Tween ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return Make(null, () => getter().a, a => { var c = getter(); c.a = a; setter(c); }, endValue, duration);
        }

        public static int KillAll()
        {
            int count = tweens.Count;
            foreach (var t in tweens) t.killed = true;
            tweens = new List<Tween>();
            return count;
        }

        internal static void Kill(object target)
        {
            foreach (var t in tweens.Where(t => t.target == target)) t.killed = true;
        }

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!t.killed)
                {
                    try { t.Step(dt); }
                    catch (Exception e) { t.killed = true; UnityEngine.Debug.LogException(e); }
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOVirtual
    {
        /// <summary>
        /// ignoreTimeScale is not used by this stub, unlike DOTween, which honours it. The call
        /// runs as a tween that does nothing and fires the callback at its end.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return DOTween.Make(null, () => 0f, x => { }, 0f, delay).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.position, x => target.position = x, endValue, duration);
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition, x => target.localPosition = x, endValue, duration);
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, x => target.localScale = x, endValue, duration);
        }

        /// <summary>
        /// This stub tweens localEulerAngles and ignores the rotate mode, unlike DOTween, where
        /// DORotate changes the world rotation.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Make(target, () => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration);
        }

        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return target.DORotate(endValue, duration, mode);
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            // This stub reads the start from localPosition and ignores snapping, unlike DOTween,
            // which starts from anchoredPosition.
            return DOTween.Make(target, () => target.localPosition, x => target.anchoredPosition = x, endValue, duration);
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }

        /// <summary>
        /// This stub always returns 0 and ignores complete, unlike DOTween, which returns the
        /// number of tweens killed and completes them when complete is true.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            DOTween.Kill(target);
            return 0;
        }
    }
}
