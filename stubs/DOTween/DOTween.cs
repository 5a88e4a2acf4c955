// Stand-in for the DOTween tweening package (DG.Tweening): tweens that advance with the engine's
// frames from a hidden runner object; only the members the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Lacks DOTween's Incremental loop type; only Restart and Yoyo exist here.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum Ease { Linear, OutQuad, InOutSine, OutBack, OutElastic }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal bool hasTarget, ignoreTimeScale, killed;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Action<float> apply)
        {
            this.target = target;
            hasTarget = target != null;
            this.duration = Math.Max(duration, 1e-5f);
            this.apply = apply;
            DOTweenRunner.Add(this);
        }

        // Advances by dt; returns true when the tween has ended (or its target is gone).
        internal bool Step(float dt)
        {
            if (killed || (hasTarget && target == null)) return true;
            elapsed += dt;
            int cycles = Math.Max(loops, 1), cycle = (int)(elapsed / duration);
            bool end = loops >= 0 && cycle >= cycles;
            float p = end ? 1 : (elapsed - cycle * duration) / duration;
            if (end) cycle = cycles - 1;
            if (loopType == LoopType.Yoyo && cycle % 2 == 1) p = 1 - p;
            apply?.Invoke(Evaluate(ease, p));
            if (end) Finish();
            return end;
        }

        internal void Finish()
        {
            killed = true;
            onComplete?.Invoke();
        }

        internal static float Evaluate(Ease e, float p)
        {
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * p) - 1) / 2;
                case Ease.OutBack: return 1 + 2.70158f * Mathf.Pow(p - 1, 3) + 1.70158f * Mathf.Pow(p - 1, 2);
                case Ease.OutElastic:
                    return p <= 0 ? 0 : p >= 1 ? 1 : Mathf.Pow(2, -10 * p) * Mathf.Sin((p * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action<float> apply) : base(target, duration, apply) { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        // The shortest way round to an angle, as a rotation tween takes.
        static float Turn(float d)
        {
            d %= 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            // The start scale is read when this call is made. DOTween reads a tween's start value
            // when the tween first updates, which gives a different result if the scale changes in
            // between.
            Vector3 from = target.localScale;
            return new Tweener(target, duration, p => target.localScale = Lerp(from, endValue, p));
        }

        /// <summary>
        /// Takes no RotateMode argument and always turns the short way, as DOTween's default Fast
        /// mode does.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localEulerAngles;
            Vector3 to = from + new Vector3(Turn(endValue.x - from.x), Turn(endValue.y - from.y), Turn(endValue.z - from.z));
            return new Tweener(target, duration, p => target.localEulerAngles = Lerp(from, to, p));
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 from = target.sizeDelta;
            return new Tweener(target, duration, p => target.sizeDelta = from + (endValue - from) * p);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color a = target.color;
            return new Tweener(target, duration, p => target.color = new Color(a.r + (endValue.r - a.r) * p,
                a.g + (endValue.g - a.g) * p, a.b + (endValue.b - a.b) * p, a.a + (endValue.a - a.a) * p));
        }

        // Kills the tweens of this target; with complete, they jump to their end and call OnComplete.
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenRunner.Kill(target, complete);
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = new Tween(null, delay, null).OnComplete(callback);
            t.ignoreTimeScale = ignoreTimeScale;
            return t;
        }
    }

    // The hidden runner: survives scene loads, is made again if the world was wiped.
    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            instance.tweens.Add(t);
        }

        internal static int Kill(UnityEngine.Object target, bool complete)
        {
            if (instance == null) return 0;
            List<Tween> hit = instance.tweens.FindAll(t => !t.killed && t.target == target);
            foreach (Tween t in hit)
            {
                if (complete)
                {
                    t.apply?.Invoke(1);
                    t.Finish();
                }
                t.killed = true;
            }
            instance.tweens.RemoveAll(t => t.killed);
            return hit.Count;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && t.Step(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)) t.killed = true;
            tweens.RemoveAll(t => t.killed);
        }
    }
}
