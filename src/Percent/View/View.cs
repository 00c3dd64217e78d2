using UnityEngine;
using UnityEngine.UI;

namespace Percent.View
{
    public class View : MonoBehaviour
    {
        protected Graphic render;
        protected ViewLifeCycle viewLifeCycle;

        // A view follows the life cycle of the promotion it sits under.
        protected virtual void Awake()
        {
            render = GetComponent<Graphic>();
            viewLifeCycle = GetComponentInParent<CrossPromotion>().viewLifeCycle;
            viewLifeCycle.onStateChange += onViewStateChange;
        }

        internal virtual void onViewStateChange(ViewLifeCycle.Status state)
        {
        }
    }
}
