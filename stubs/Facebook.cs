// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init initialises on the next frame and answers its callback;
// a test says when the SDK's own UI covers or uncovers the game.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        private static HideUnityDelegate hideUnity;
        public static bool IsInitialized { get; private set; }
        public static int activations;

        static FB() { Engine.OnReset += () => { IsInitialized = false; hideUnity = null; activations = 0; }; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            hideUnity = onHideUnity;
            Engine.NextFrame(() => { IsInitialized = true; onInitComplete?.Invoke(); });
        }

        public static void ActivateApp() { activations++; }

        // Test only: the SDK's UI covers (true) or uncovers (false) the game.
        public static void CoverGame(bool covers) { hideUnity?.Invoke(!covers); }
    }
}
