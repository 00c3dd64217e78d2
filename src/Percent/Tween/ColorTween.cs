/*
 * Animates a RawImage's color from one color to another along the base tween's curve and progress.
 * The color difference is cached when the tween starts, each frame's color is interpolated from
 * it, and the end state snaps to the target color. Reverse playback swaps the two colors and sets
 * a flag, and the next tween end swaps them back, which restores the forward direction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Percent.Tween
{
    public class ColorTween : PercentTween
    {
        public Color fromColor;
        public Color toColor;

        RawImage image;
        Color deltaColor;
        bool isSwaped;

        void Awake()
        {
            image = GetComponent<RawImage>();
        }

        protected override void onTweenStart()
        {
            deltaColor = fromColor - toColor;    
        }

        protected override void onTween()
        {
            // A curve value of 0 gives fromColor, and a value of 1 gives fromColor minus
            // (fromColor - toColor), which is toColor.
            Color color = fromColor - deltaColor * animCurve.Evaluate(getProgress());
            image.color = color;
        }

        protected override void onTweenEnd()
        {
            image.color = toColor;
            if (isSwaped)
            {
                swapFromAndToColor();
                isSwaped = false;
            }
        }
        internal override void resetToBegining()
        {
            image.color = fromColor;
        }
        internal override void toEndFrame()
        {
            image.color = toColor;
        }

        internal override void playReverse()
        {
            // A second reverse request before the tween ends is ignored, so the colors are never
            // swapped twice.
            if (!isSwaped)
            {
                swapFromAndToColor();
                isSwaped = true;
                play();
            }
        }

        private void swapFromAndToColor()
        {
            Color temp = fromColor;
            fromColor = toColor;
            toColor = temp;
        }
    }
}
