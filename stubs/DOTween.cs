// Replacement for DOTween (DG.Tweening), not DOTween's code: the tweens this game calls,
// interpolated with DOTween's default ease over their duration by one persistent updater object.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum RotateMode { FastBeyond360 }

    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        static GameObject updater;

        readonly Object target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float delay, elapsed;
        TweenCallback onComplete;

        /// <summary>Startup reads the start value when the tween begins and gives the setter.</summary>
        internal Tween(Object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            running.Add(this);
            if (updater == null)
            {
                updater = new GameObject("[DOTween]");
                updater.AddComponent<TweenUpdater>();
                Object.DontDestroyOnLoad(updater);
            }
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tween SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
            {
                // A tween stops silently when its target is destroyed.
                if (tween.target is object && tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed < tween.delay)
                {
                    continue;
                }
                tween.apply = tween.apply ?? tween.startup();
                float t = tween.duration > 0f ? Mathf.Clamp01((tween.elapsed - tween.delay) / tween.duration) : 1f;
                tween.apply(1f - (1f - t) * (1f - t));
                if (t >= 1f)
                {
                    running.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    class TweenUpdater : MonoBehaviour
    {
        void Update() { Tween.UpdateAll(Time.deltaTime); }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, new Vector3(endValue, endValue, endValue), t);
            });
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.localPosition.x;
                return t => target.localPosition = new Vector3(Mathf.LerpUnclamped(from, endValue, t), target.localPosition.y, target.localPosition.z);
            });
        }

        /// <summary>Turns through every angle up to the end value, beyond 360 too.</summary>
        public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            return new Tween(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                return t => target.localEulerAngles = Vector3.LerpUnclamped(from, endValue, t);
            });
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = Mathf.LerpUnclamped(from, endValue, t);
            });
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                float from = target.color.a;
                return t => target.color = new Color(target.color.r, target.color.g, target.color.b, Mathf.LerpUnclamped(from, endValue, t));
            });
        }

        public static Tween DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.LerpUnclamped(from, endValue, t);
            });
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return new Tween(null, duration, () => t => onVirtualUpdate(Mathf.LerpUnclamped(from, to, t)));
        }
    }
}
