using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Setup
{
    /// <summary>Saved preferences and the image cache go to a fresh folder, not the player's.</summary>
    [ModuleInitializer]
    internal static void Folders()
    {
        string root = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
        Application.persistentDataPath = Path.Combine(root, "data");
        Application.temporaryCachePath = Path.Combine(root, "cache");
    }

    /// <summary>The in-game scene on the named stage, unsaved, as the program starts it, a second in.</summary>
    internal static Character InGame(string stage = "forest")
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register(stage);
        Engine.LoadScene(Scenes.InGame);
        Engine.Seconds(1f);
        return UnityEngine.Object.FindObjectOfType<Character>();
    }
}
