// Stand-in for DOTween (Demigiant, DG.Tweening): tweens that really move, scale and count over time on the frame
// loop (duration, delay, ease curves, Restart/Yoyo loops incl. -1, speed-based, unscaled update, OnComplete after the
// last loop, Kill, DOJump, DOTween.To). Tweens run on a hidden "[DOTween]" object kept across scenes.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only five eases exist in this stub. DOTween's Ease has many more, such as the Sine, Cubic
    /// and Elastic families, and code using them would not compile against this stub.
    /// </summary>
    public enum Ease
    {
        Linear, OutQuad, InBack, InOutBack, OutBounce
    }

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub lacks.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        // Builds the animation when the tween starts (after its delay): reads the start value and returns
        // the function that applies an eased position (0..1) plus the distance covered (for speed-based tweens).
        internal delegate Action<float> Setup(out float distance);

        // Absorbs float drift of summed frame steps, so a 1 s tween ends on the 50th 0.02 s frame.
        const float Epsilon = 1e-4f;

        readonly UnityEngine.Object target;
        readonly Setup setup;
        Action<float> apply;
        internal float duration, delay, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, independentUpdate, killed;
        internal TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float duration, Setup setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            DOTween.Add(this);
        }

        bool TargetGone => !ReferenceEquals(target, null) && target == null;

        void Startup()
        {
            float distance;
            apply = setup(out distance);
            if (speedBased) duration = duration > 0f ? distance / duration : 0f;
        }

        // Advances by dt; false once the tween is over.
        internal bool Step(float dt)
        {
            if (killed) return false;
            if (TargetGone) { killed = true; return false; }
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return true;
                dt = -delay;
                delay = 0f;
            }
            if (apply == null) Startup();
            position += dt;
            while (position >= duration - Epsilon)
            {
                completedLoops++;
                if (duration <= 0f || (loops >= 0 && completedLoops >= Math.Max(loops, 1)))
                {
                    Finish();
                    return false;
                }
                position -= duration;
            }
            bool backward = loopType == LoopType.Yoyo && completedLoops % 2 == 1;
            float t = Math.Max(position, 0f) / duration;
            apply(EaseCurve.Evaluate(ease, backward ? 1f - t : t));
            return true;
        }

        void Finish()
        {
            bool endsAtStart = loopType == LoopType.Yoyo && loops > 0 && loops % 2 == 0;
            apply(endsAtStart ? 0f : 1f);
            killed = true;
            if (onComplete != null) onComplete();
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            if (complete && !TargetGone)
            {
                if (apply == null) Startup();
                Finish();
            }
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Setup setup) : base(target, duration, setup) { }
    }

    /// <summary>
    /// In this stub a Sequence is a single tween with its own setup, made only by DOJump. DOTween's
    /// Sequence is a container filled through Append, Join and Insert, none of which exist here.
    /// </summary>
    public class Sequence : Tween
    {
        internal Sequence(UnityEngine.Object target, float duration, Setup setup) : base(target, duration, setup) { }
    }

    static class EaseCurve
    {
        const float C1 = 1.70158f, C2 = C1 * 1.525f, C3 = C1 + 1f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InBack: return C3 * t * t * t - C1 * t * t;
                case Ease.InOutBack:
                    return t < 0.5f
                        ? MathF.Pow(2f * t, 2f) * ((C2 + 1f) * 2f * t - C2) / 2f
                        : (MathF.Pow(2f * t - 2f, 2f) * ((C2 + 1f) * (2f * t - 2f) + C2) + 2f) / 2f;
                case Ease.OutBounce: return OutBounce(t);
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenRunner runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
            }
            tweens.Add(t);
        }

        internal static void Tick()
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.Step(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(t);
        }

        /// <summary>
        /// Only the float overload exists in this stub, while DOTween offers To for other value
        /// types as well.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ShortcutExtensions.Float(null, () => getter(), v => setter(v), endValue, duration, false);
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            DOTween.Tick();
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Float(UnityEngine.Object target, Func<float> get, Action<float> set, float to, float duration, bool snapping)
        {
            return new Tweener(target, duration, (out float distance) =>
            {
                float from = get();
                distance = Math.Abs(to - from);
                return e =>
                {
                    float v = from + (to - from) * e;
                    set(snapping ? MathF.Round(v) : v);
                };
            });
        }

        internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            return new Tweener(target, duration, (out float distance) =>
            {
                Vector3 from = get();
                distance = (to - from).magnitude;
                return e => set(from + (to - from) * e);
            });
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.x, v => { Vector3 p = target.position; p.x = v; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.position.y, v => { Vector3 p = target.position; p.y = v; target.position = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.x, v => { Vector3 p = target.localPosition; p.x = v; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Float(target, () => target.localPosition.y, v => { Vector3 p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, v => { Vector3 s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration, false);
        }

        // Moves to endValue while making numJumps parabolic hops of height jumpPower.
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            int jumps = Math.Max(numJumps, 1);
            return new Sequence(target, duration, (out float distance) =>
            {
                Vector3 from = target.position;
                distance = (endValue - from).magnitude;
                return e =>
                {
                    float phase = e >= 1f ? 0f : e * jumps - MathF.Floor(e * jumps);
                    Vector3 p = from + (endValue - from) * e;
                    p.y += jumpPower * 4f * phase * (1f - phase);
                    if (snapping) p = new Vector3(MathF.Round(p.x), MathF.Round(p.y), MathF.Round(p.z));
                    target.position = p;
                };
            });
        }
    }

    public static class ShortcutExtensionsTk2d
    {
        public static Tweener DOScale(this tk2dTextMesh target, Vector3 endValue, float duration)
        {
            return ShortcutExtensions.Vector(target, () => target.scale, v => target.scale = v, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }
    }
}
