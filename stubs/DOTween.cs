// Stand-in for DOTween (DG.Tweening): only what the game's scripts call. Tweens really move their
// transform over their duration, one step a frame of the Host's loop, and end where they began.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal float duration, elapsed;
        /// <summary>Puts the target where the tween has it at that many seconds from its start.</summary>
        internal Action<float> goTo;

        public bool IsPlaying() => DOTween.running.Contains(this);

        public void Play()
        {
            if (!IsPlaying())
            {
                DOTween.running.Add(this);
            }
        }

        internal bool Advance(float deltaTime)
        {
            elapsed = Math.Min(elapsed + deltaTime, duration);
            goTo(elapsed);
            return elapsed < duration;
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> parts = new List<(float, Tween)>();

        internal Sequence()
        {
            goTo = time => parts.ForEach(p => p.tween.goTo(Math.Clamp(time - p.at, 0, p.tween.duration)));
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.running.Remove(t);
            parts.Add((atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Update(float deltaTime) => running.RemoveAll(t => !t.Advance(deltaTime));
    }

    public static class ShortcutExtensions
    {
        public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.localScale;
            return Wave(duration, vibrato, elasticity, w => target.localScale = start + punch * w);
        }

        public static Tween DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = target.position;
            return Wave(duration, vibrato, elasticity, w => target.position = start + punch * w);
        }

        /// <summary>Rocks the target about its z axis, fading out; randomness is not modelled.</summary>
        public static Tween DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 start = target.eulerAngles;
            return Wave(duration, vibrato, 1, w => target.eulerAngles = start + new Vector3(0, 0, strength) * w);
        }

        public static Tween DOShakeRotation(this Camera target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            return target.transform.DOShakeRotation(duration, strength, vibrato, randomness, fadeOut);
        }

        /// <summary>A playing tween that swings vibrato half-waves, the backward ones scaled by elasticity, dying out at its end.</summary>
        static Tween Wave(float duration, int vibrato, float elasticity, Action<float> set)
        {
            Tween tween = new Tween { duration = duration };
            tween.goTo = time =>
            {
                float p = time / duration;
                float s = (float)Math.Sin(Math.PI * vibrato * p);
                set((1 - p) * (s < 0 ? s * elasticity : s));
            };
            tween.Play();
            return tween;
        }
    }
}
