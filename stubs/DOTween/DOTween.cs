// Small working replacement of DOTween (namespace DG.Tweening), written for exactly the calls the
// game makes. Tweens are advanced by a kept runner object in the engine's frame loop: they start
// on the frame after they are made, capture their start value then, interpolate with their ease
// (linear when none is set), land on the exact end value and are killed, which calls OnKill.
// OnKill also runs when a tween is killed early or when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InBack, OutBack }

    public abstract class Tween
    {
        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal Ease ease = Ease.Unset;
        internal TweenCallback onKill;
        private readonly Func<Action<float, bool>> begin;
        private readonly int createdFrame = Time.frameCount;
        private Action<float, bool> apply;
        private float elapsed;
        private bool active = true;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float, bool>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTweenComponent.Add(this);
        }

        internal void Advance(float deltaTime)
        {
            if (!active || createdFrame == Time.frameCount) return;
            if (target == null)
            {
                Kill();
                return;
            }
            if (apply == null) apply = begin();
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                apply(1f, true);
                Kill();
            }
            else
            {
                apply(Evaluate(elapsed / duration), false);
            }
        }

        private float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                // Unset and Linear both end here, so a tween without SetEase runs linearly in this
                // stub. DOTween itself applies its default ease, OutQuad, unless that default is
                // changed.
                default: return t;
            }
        }

        /// <summary>
        /// This Kill has no complete argument, unlike DOTween's Kill(bool complete = false). A
        /// tween killed early stays wherever it has reached.
        /// </summary>
        public void Kill()
        {
            if (!active) return;
            active = false;
            DOTweenComponent.tweens.Remove(this);
            if (onKill == null) return;
            try
            {
                onKill();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float, bool>> begin) : base(target, duration, begin) { }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 start = get();
                return (t, done) => set(done ? end : Vector3.LerpUnclamped(start, end, t));
            });
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            return new Tweener(target, duration, () =>
            {
                float start = get();
                return (t, done) => set(done ? end : start + (end - start) * t);
            });
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        private void Update()
        {
            foreach (Tween t in tweens.ToArray()) t.Advance(Time.deltaTime);
        }

        private void OnDestroy()
        {
            tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Tweener.To(target, duration, () => target.localScale.z,
                z => target.localScale = new Vector3(target.localScale.x, target.localScale.y, z), endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.To(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Tweener.To(target, duration, () => target.localPosition.x,
                x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Quaternion start = target.localRotation, end = Quaternion.Euler(endValue);
                return (t, done) => target.localRotation = done ? end : Quaternion.SlerpUnclamped(start, end, t);
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Tweener.To(target, duration, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }
    }
}
