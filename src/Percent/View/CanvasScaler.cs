/*
 * At Awake, sets the sibling UI CanvasScaler's reference resolution to 1242x2208 in portrait and
 * to the swapped 2208x1242 otherwise, to match the current screen orientation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Percent.View
{
    public class CanvasScaler : MonoBehaviour
    {
        void Awake()
        {
            setCanvasScalerByMode();
        }

        private void setCanvasScalerByMode(){
            float horSize = 1242.0f;
            float verSize = 2208.0f;
            UnityEngine.UI.CanvasScaler canvasScaler = GetComponent<UnityEngine.UI.CanvasScaler>();
            ScreenOrientation mode = Util.getScreenOrientation();

            // Only VERTICAL picks the portrait size. Every other orientation value gets the
            // landscape size.
            if (mode.Equals(ScreenOrientation.VERTICAL))
                canvasScaler.referenceResolution = new Vector2(horSize, verSize);
            else
                canvasScaler.referenceResolution = new Vector2(verSize, horSize);
        }
    }
}
