// A plain stand-in for DOTween's shortcuts (DG.Tweening): DOMove/DOScale/DOFade… start a tween of the target's value.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float p) { return a + (b - a) * p; }
        static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
        static Vector3 Lerp(Vector3 a, Vector3 b, float p, bool snapping)
        {
            return new Vector3(Snap(Lerp(a.x, b.x, p), snapping), Snap(Lerp(a.y, b.y, p), snapping), Snap(Lerp(a.z, b.z, p), snapping));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make<Vector3>(target, () => target.position, v => target.position = v, v => endValue, (a, b, p) => Lerp(a, b, p, snapping), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make<Vector3>(target, () => target.localPosition, v => target.localPosition = v, v => endValue, (a, b, p) => Lerp(a, b, p, snapping), duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 0, endValue, duration, snapping); }
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 1, endValue, duration, snapping); }
        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMoveAxis(target, 2, endValue, duration, snapping); }

        static Tweener LocalMoveAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            return Tweener.Make<float>(target, () => target.localPosition[axis],
                x => { Vector3 lp = target.localPosition; lp[axis] = x; target.localPosition = lp; },
                x => endValue, (a, b, p) => Snap(Lerp(a, b, p), snapping), duration);
        }

        /// <summary>RotateMode.Fast: turns the shortest way to the end rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored here, so every turn takes the shortest way. In DOTween,
            // the FastBeyond360 and axis-add modes instead turn past 360 degrees or add to the
            // current rotation.
            return Tweener.Make<Quaternion>(target, () => target.localRotation, q => target.localRotation = q, q => Quaternion.Euler(endValue),
                (a, b, p) =>
                {
                    if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
                    return Quaternion.Slerp(a, b, p);
                }, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make<Vector3>(target, () => target.localScale, v => target.localScale = v, v => endValue, (a, b, p) => Lerp(a, b, p, false), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Tweener.Make<float>(target, () => target.localScale.y,
                y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), y => endValue, Lerp, duration);
        }
    }

    /// <summary>The UI module's shortcuts.</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Make<float>(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), a => endValue, (a, b, p) => a + (b - a) * p, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweener.Make<Color>(target, () => target.color, c => target.color = c, c => endValue,
                (a, b, p) => new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p), duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Make<float>(target, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, snapping ? (float)Math.Round(y) : y), y => endValue,
                (a, b, p) => a + (b - a) * p, duration);
        }
    }
}
