// Stand-in for the AdUnion SDK (payments and rewarded videos). Pay leaves a payment unpaid; only a test's call to
// Complete pays one. A rewarded video plays as watched. Answers come on a later frame, to the callback set by then.
using System;
using UnityEngine;

namespace AdUnion
{
    public class Adunion4Unity
    {
        public static readonly Adunion4Unity Instance = new Adunion4Unity();

        public void Pay(string productId) { Debug.Log("AdUnion Pay " + productId); }

        // Called only by tests: the store reports productId as paid.
        public void Complete(string productId) { Engine.NextFrame(() => AdPayCallback.Instance.callback?.Invoke(productId)); }

        public void ShowVideoAd(string id) { Engine.NextFrame(() => AdVedioCallBack.Instance.callback?.Invoke()); }
    }

    public class AdPayCallback
    {
        public static readonly AdPayCallback Instance = new AdPayCallback();
        internal Action<string> callback;
        static AdPayCallback() { Engine.OnReset += () => Instance.callback = null; }
        public void SetCallback(Action<string> callback) { this.callback = callback; }
    }

    public class AdVedioCallBack
    {
        public static readonly AdVedioCallBack Instance = new AdVedioCallBack();
        internal Action callback;
        static AdVedioCallBack() { Engine.OnReset += () => Instance.callback = null; }
        public void SetCallback(Action callback) { this.callback = callback; }
    }
}
