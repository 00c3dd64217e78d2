/*
 * Base for tweens run by Unity's Update: play zeroes the clock, sets playing and calls
 * onTweenStart; subclasses read getProgress, elapsed over duration, and may shape it through
 * animCurve.
 */
using UnityEngine;

namespace Percent.Tween
{
    public abstract class PercentTween : MonoBehaviour
    {
        [SerializeField] private float duration = 1f;
        [SerializeField] protected AnimationCurve animCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        float elapsed;
        bool playing;

        protected float getProgress()
        {
            return elapsed / duration;
        }

        public void play()
        {
            elapsed = 0f;
            playing = true;
            onTweenStart();
        }

        // Each frame moves the progress on and calls onTween; at the end of the duration (progress 1)
        // onTweenEnd.
        void Update()
        {
            if (!playing) return;
            // The clamp makes the last frame report exactly 1: with duration 1 and elapsed 0.98, a
            // 0.05 s frame gives 1, not 1.03, and ends the tween.
            elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
            onTween();
            if (elapsed >= duration)
            {
                playing = false;
                onTweenEnd();
            }
        }

        protected abstract void onTweenStart();
        protected abstract void onTween();
        protected abstract void onTweenEnd();
        internal abstract void resetToBegining();
        internal abstract void toEndFrame();
        internal abstract void playReverse();
    }
}
