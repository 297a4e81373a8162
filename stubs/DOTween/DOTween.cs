// Replacement for DOTween (DG.Tweening): the tweens and settings the game calls, played on the
// engine's frame loop by a hidden object, as DOTween does. Callbacks fire in DOTween's order:
// OnStart after the delay, OnComplete at the end, then OnKill (also when a finished tween ends).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only seven of DOTween's eases, numbered from 0 here; DOTween's own Ease starts with Unset
    /// and Linear and has many more, so the numbers behind the names differ.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        OutSine,
        InQuint,
        InBack,
        OutBack,
        InOutBack,
        OutBounce
    }

    /// <summary>
    /// DOTween also has an Incremental loop type, which this stub lacks.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool speedBased, independentUpdate, started, killed;
        internal TweenCallback onStart, onComplete, onKill;

        /// <summary>Reads the start value once the delay is over.</summary>
        internal abstract void Startup();

        /// <summary>Sets the value at an eased position from 0 (start) to 1 (end).</summary>
        internal abstract void Apply(float position);

        float FinalPosition
        {
            get { return loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f; }
        }

        internal void Update(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay)
                return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
                if (killed)
                    return;
            }
            float time = elapsed - delay;
            if (duration <= 0f || time >= duration * loops)
            {
                Complete();
                Kill();
                return;
            }
            int loop = (int)(time / duration);
            float position = time / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                position = 1f - position;
            Apply(EaseManager.Evaluate(ease, position));
        }

        internal void Complete()
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            Apply(FinalPosition);
            onComplete?.Invoke();
        }

        internal void Kill()
        {
            if (killed)
                return;
            killed = true;
            DOTween.tweens.Remove(this);
            onKill?.Invoke();
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Play(new TweenerCore<float>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<int> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Play(new TweenerCore<int>(null, getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t)));
        }

        /// <summary>Kills the tweens of that target; with complete, each first jumps to its end.</summary>
        public static int Kill(object target, bool complete = false)
        {
            List<Tween> killed = tweens.FindAll(t => t.target == target);
            foreach (Tween tween in killed)
            {
                if (complete && !tween.killed)
                    tween.Complete();
                tween.Kill();
            }
            return killed.Count;
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            if (component == null)
                component = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            tweens.Add(tween);
            return tween;
        }

        internal static void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed)
                    tween.Update(tween.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>true: the tween runs on unscaled time, so it goes on while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>
        /// DOTween reads a loops value of -1 as endless. Here the end test in Update, time &gt;=
        /// duration * loops, is then true at once, so such a tween jumps to its end on its first
        /// frame after the delay.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The duration becomes a speed: units a second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// DOTween's Kill also takes an optional complete flag that first sends the tween to its
        /// end. This one only kills.
        /// </summary>
        public static void Kill(this Tween t)
        {
            t.Kill();
        }
    }

    public static class ShortcutExtensions
    {
        public static TweenerCore<float> DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);
        }

        public static TweenerCore<float> DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Float(target, () => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration);
        }

        public static TweenerCore<Vector2> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<Vector2>(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static TweenerCore<float> DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
        }

        public static TweenerCore<float> DOMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration);
        }

        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        /// <summary>Shakes the rotation by punch, vibrato times, dying away back to the start.</summary>
        public static TweenerCore<Vector3> DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            // Elasticity is used here as an exponent on the fade-out. In DOTween it is an amount
            // from 0 to 1 of how far the shake swings back past the start.
            return DOTween.Play(new TweenerCore<Vector3>(target, () => target.eulerAngles, v => target.eulerAngles = v, punch, duration,
                (start, strength, t) => start + strength * (float)(Math.Sin(t * vibrato * Math.PI) * Math.Pow(1f - t, elasticity))));
        }

        public static TweenerCore<Color> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<Color>(target, () => target.color, c => target.color = c, endValue, duration, Color.LerpUnclamped));
        }

        public static TweenerCore<float> DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
        }

        /// <summary>Types the text out letter by letter.</summary>
        public static TweenerCore<string> DOText(this Text target, string endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<string>(target, () => target.text, s => target.text = s, endValue, duration,
                (start, end, t) => end.Substring(0, (int)Math.Round(end.Length * Mathf.Clamp01(t)))));
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        static TweenerCore<float> Float(Component target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return DOTween.Play(new TweenerCore<float>(target, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t));
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// One type parameter here. DOTween's TweenerCore has three (start type, end type and plug
    /// options), so code that names it with three won't build against this stub.
    /// </summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> getter;
        readonly DOSetter<T> setter;
        readonly T endValue;
        readonly Func<T, T, float, T> interpolate;
        T startValue;

        internal TweenerCore(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> interpolate)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.interpolate = interpolate;
        }

        internal override void Startup()
        {
            startValue = getter();
            // Only float tweens turn speed into time here. DOTween's speed-based mode also works
            // on vector tweens such as DOMove, which here keep the number as seconds.
            if (speedBased && startValue is float from && endValue is float to)
                duration = Math.Abs(to - from) / duration;
        }

        internal override void Apply(float position)
        {
            setter(interpolate(startValue, endValue, position));
        }
    }

    /// <summary>The hidden object whose Update plays every tween once a frame.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const double Overshoot = 1.70158;

        /// <summary>
        /// Takes only a 0 to 1 position and the fixed overshoot. DOTween's Evaluate also takes
        /// elapsed time, duration, overshoot and period.
        /// </summary>
        public static float Evaluate(Ease ease, float time)
        {
            double t = time;
            switch (ease)
            {
                case Ease.OutSine:
                    return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InQuint:
                    return (float)(t * t * t * t * t);
                case Ease.InBack:
                    return (float)(t * t * ((Overshoot + 1) * t - Overshoot));
                case Ease.OutBack:
                    t -= 1;
                    return (float)(t * t * ((Overshoot + 1) * t + Overshoot) + 1);
                case Ease.InOutBack:
                    double s = Overshoot * 1.525;
                    t *= 2;
                    if (t < 1)
                        return (float)(0.5 * (t * t * ((s + 1) * t - s)));
                    t -= 2;
                    return (float)(0.5 * (t * t * ((s + 1) * t + s) + 2));
                case Ease.OutBounce:
                    if (t < 1 / 2.75)
                        return (float)(7.5625 * t * t);
                    if (t < 2 / 2.75)
                        return (float)(7.5625 * (t -= 1.5 / 2.75) * t + 0.75);
                    if (t < 2.5 / 2.75)
                        return (float)(7.5625 * (t -= 2.25 / 2.75) * t + 0.9375);
                    return (float)(7.5625 * (t -= 2.625 / 2.75) * t + 0.984375);
                default:
                    return (float)(-t * (t - 2));
            }
        }
    }
}
