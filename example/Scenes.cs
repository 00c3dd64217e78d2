using UnityEngine;

/// <summary>The game's scenes, with blank placeholder art.</summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, () => { });
        Engine.AddScene(1, () => { });
        Engine.AddScene(2, () => { });
    }
}
