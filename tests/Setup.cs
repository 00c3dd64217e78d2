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
}
