// Stand-in for DOTween (DG.Tweening): the tweens and settings the game calls, run on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> all = new List<Tweener>();

        static Tweener()
        {
            Engine.OnUpdate += () =>
            {
                foreach (var t in all.ToArray())
                    if (all.Contains(t) && t.Tick(Time.deltaTime)) all.Remove(t);
            };
            Engine.OnReset += all.Clear;
        }

        readonly Component target;
        readonly float duration;
        // Reads the start value and gives the setter for an eased progress 0..1; the flag is SetRelative.
        readonly Func<bool, Action<float>> begin;
        Action<float> step;
        float delay, time;
        bool relative;
        TweenCallback done;

        internal Tweener(Component target, float duration, Func<bool, Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            all.Add(this);
        }

        internal static int Kill(Component target) => all.RemoveAll(t => t.target == target);

        public Tweener SetDelay(float delay) { this.delay = delay; return this; }
        public Tweener SetRelative() { relative = true; return this; }
        public Tweener OnComplete(TweenCallback action) { done = action; return this; }

        // True once the tween is over: finished, or its target destroyed.
        bool Tick(float dt)
        {
            if (target == null) return true;
            time += dt;
            if (time < delay) return false;
            if (step == null) step = begin(relative);
            float p = duration > 0 ? (time - delay) / duration : 1;
            if (p > 0.9999f) p = 1; // frame times are summed in floats
            // OutQuad matches DOTween's default ease, but this stub has no SetEase, so no tween
            // can use another.
            step(p * (2 - p)); // OutQuad
            if (p < 1) return false;
            done?.Invoke();
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener To(Component c, Func<float> get, Action<float> set, float end, float d) =>
            new Tweener(c, d, rel => { float s = get(), e = rel ? s + end : end; return p => set(s + (e - s) * p); });

        static Tweener To(Component c, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d) =>
            new Tweener(c, d, rel => { Vector3 s = get(), e = rel ? s + end : end; return p => set(s + (e - s) * p); });

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) =>
            To(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration) =>
            To(t, () => t.position.y, y => { Vector3 v = t.position; v.y = y; t.position = v; }, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            To(t, () => t.localScale, v => t.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOOrthoSize(this Camera c, float endValue, float duration) =>
            To(c, () => c.orthographicSize, v => c.orthographicSize = v, endValue, duration);

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
            To(g, () => g.alpha, v => g.alpha = v, endValue, duration);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
            new Tweener(r, duration, rel =>
            {
                Color s = r.color, e = rel ? s + endValue : endValue;
                return p => r.color = s + (e - s) * p;
            });

        // Shakes: a new random offset each frame, shrinking to none at the end, where the start value is set back.
        static Vector3 Offset(float strength, float p) =>
            new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * (strength * (1 - p));

        /// <summary>
        /// Each frame takes a fresh random offset shrinking linearly to none, while DOTween moves
        /// between a set of random points whose number its vibrato argument, 10 by default,
        /// decides.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength) =>
            new Tweener(t, duration, rel =>
            {
                Vector3 s = t.localPosition;
                return p => t.localPosition = p < 1 ? s + Offset(strength, p) : s;
            });

        public static Tweener DOShakeRotation(this Transform t, float duration, float strength) =>
            new Tweener(t, duration, rel =>
            {
                Quaternion s = t.localRotation;
                return p => t.localRotation = p < 1 ? s * Quaternion.Euler(Offset(strength, p)) : s;
            });

        public static int DOKill(this Component target) => Tweener.Kill(target);
    }
}
