// Stand-in for DOTween (DG.Tweening): a local-move tween that really moves the transform over the frames.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onUpdate;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true;
    }

    public class Tweener : Tween
    {
        internal static readonly List<Tweener> running = new List<Tweener>();
        internal readonly Transform target;
        private readonly Vector3 end;
        private readonly float duration;
        private Vector3 start;
        private float elapsed = -1f;

        internal Tweener(Transform target, Vector3 end, float duration)
        {
            this.target = target;
            this.end = end;
            this.duration = duration;
            running.Add(this);
            PlayerLoop.Tween(Step, true);
        }

        internal void Kill()
        {
            running.Remove(this);
            PlayerLoop.Tween(Step, false);
        }

        /// <summary>The start is taken on the first frame, as DOTween does; a finished tween leaves the loop.</summary>
        private void Step(float deltaTime)
        {
            if (target.destroyed)
            {
                Kill();
                return;
            }
            if (elapsed < 0)
            {
                start = target.localPosition;
                elapsed = 0;
            }
            elapsed += deltaTime;
            int loop = (int)(elapsed / duration);
            bool done = loops >= 0 && loop >= loops;
            float t = done ? 1f : elapsed / duration - loop;
            if (loopType == LoopType.Yoyo && (done ? loops - 1 : loop) % 2 == 1)
                t = 1f - t;
            target.localPosition = start + (end - start) * t;
            onUpdate?.Invoke();
            if (done && autoKill)
                Kill();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) => new Tweener(target, endValue, duration);

        /// <summary>Stops every tween of this transform where it stands.</summary>
        public static void DOKill(this Component target) =>
            Tweener.running.FindAll(tween => tween.target == target.transform).ForEach(tween => tween.Kill());
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease argument is ignored, so every move here is linear; DOTween applies the chosen
        /// curve and, without SetEase, uses OutQuad.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween => tween;

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.loopType = loopType;
            return tween;
        }

        public static T SetAutoKill<T>(this T tween) where T : Tween
        {
            tween.autoKill = true;
            return tween;
        }
    }
}
