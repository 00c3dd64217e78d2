/*
 * Drives a background view from the view lifecycle. It takes no raycasts until shown, runs its
 * ColorTween forward on SHOW and in reverse on HIDE. When loading fails, or the loaded promotion
 * type differs from this view's type, it unsubscribes from lifecycle changes and deactivates
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Percent.Tween;

namespace Percent.View
{
    public class BackgroundView : View
    {

        public PromotionType type;
        PercentTween tweener;

        protected override void Awake()
        {
            base.Awake();
            tweener = GetComponent<ColorTween>();

        }

        internal override void onViewStateChange(ViewLifeCycle.Status state)
        {
            switch(state)
            {
                case ViewLifeCycle.Status.INIT:
                render.raycastTarget = false;
                break;
                case ViewLifeCycle.Status.LOAD_SUCCESS:
                if(!PromotionData.crossPromotionData.type.Equals(type)){
                    // this view is not matched with server sended adType.
                    viewLifeCycle.onStateChange -=  onViewStateChange;
                    gameObject.SetActive(false);
                }
                break;
                case ViewLifeCycle.Status.LOAD_FAIL:
                // Unsubscribing before deactivating means later state changes no longer reach this
                // inactive view.
                viewLifeCycle.onStateChange -=  onViewStateChange;
                gameObject.SetActive(false);
                break;

                case ViewLifeCycle.Status.SHOW:
                render.raycastTarget = true;
                tweener.play();
                break;
                case ViewLifeCycle.Status.HIDE:
                render.raycastTarget = false;
                tweener.playReverse();
                break;
            }

        }

    }
}
