// Stand-in for DOTween (DG.Tweening): the tweens the game's scripts call, run linearly over the
// engine stand-in's frames; a tween whose target is destroyed stops, as in DOTween's safe mode.
using System;
using UnityEngine;
using UnityEngine.Internal;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public class Tween
    {
        internal Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Action onComplete;
    }

    public static class ShortcutExtensions
    {
        public static Tween OnComplete(this Tween tween, Action action)
        {
            tween.onComplete = action;
            return tween;
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            var from = target.localPosition;
            return Player.AddTween(target, duration, t => target.localPosition = new Vector3(
                from.x + (endValue.x - from.x) * t, from.y + (endValue.y - from.y) * t, from.z + (endValue.z - from.z) * t));
        }

        public static Tween DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var from = target.color;
            return Player.AddTween(target, duration, t => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * t));
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            var from = target.color;
            // This stub fades linearly, while DOTween's default ease is OutQuad; at the midpoint
            // of a 0 to 1 fade DOTween gives alpha 0.75, this stub 0.5.
            return Player.AddTween(target, duration, t => target.color = new Color(from.r, from.g, from.b, from.a + (endValue - from.a) * t));
        }
    }
}
