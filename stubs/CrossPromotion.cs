// Stand-in for the publisher's cross-promotion SDK (Percent.CrossPromotion), whose server can't be had: a load gives the promotion the scene sets.
using System;
using System.Collections;
using UnityEngine;
using Percent.View;

namespace Percent
{
    public class CrossPromotion : MonoBehaviour
    {
        public static CrossPromotion instance;
        public event Action onLoadData;
        internal readonly ViewLifeCycle viewLifeCycle = new ViewLifeCycle();
        [SerializeField] private PromotionData promotion;

        void Awake()
        {
            if (!instance) instance = this;
        }

        void Start()
        {
            viewLifeCycle.changeState(ViewLifeCycle.Status.INIT);
            StartCoroutine(load());
        }

        IEnumerator load()
        {
            yield return new WaitForSeconds(0.1f); // the server's answer
            PromotionData.crossPromotionData = promotion;
            if (promotion == null)
            {
                viewLifeCycle.changeState(ViewLifeCycle.Status.LOAD_FAIL);
                yield break;
            }
            viewLifeCycle.changeState(ViewLifeCycle.Status.LOAD_SUCCESS);
            if (onLoadData != null) onLoadData();
        }

        public void show()
        {
            viewLifeCycle.changeState(ViewLifeCycle.Status.SHOW);
        }

        public void hide()
        {
            viewLifeCycle.changeState(ViewLifeCycle.Status.HIDE);
        }
    }
}
