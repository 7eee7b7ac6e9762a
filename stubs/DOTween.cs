// Plain stand-in for DOTween: tweens move their value linearly to the target as frames pass.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        OutSine,
        Flash
    }

    public class Tween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        private readonly Action<float> apply;
        private readonly float duration;
        private float elapsed;
        private TweenCallback onComplete;

        public Ease ease { get; private set; } = Ease.OutQuad;

        internal Tween(Action<float> apply, float duration)
        {
            this.apply = apply;
            this.duration = duration;
            running.Add(this);
        }

        /// <summary>
        /// Only stores the ease for reading back; Advance moves every tween linearly, whereas
        /// DOTween shapes the motion by the ease.
        /// </summary>
        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void Advance(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
            {
                tween.elapsed += deltaTime;
                float t = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.apply(t);
                if (t >= 1 && running.Remove(tween))
                {
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration)
        {
            float start = target.color.a;
            return new Tween(t => target.color.a = start + (endValue - start) * t, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            return new Tween(t => target.localScale = start + (endValue - start) * t, duration);
        }
    }
}
