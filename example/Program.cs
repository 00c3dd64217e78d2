using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part of the game: registers the scenes, starts one (scene 0 by default, or the one the first
/// argument names, as pressing Play on it does in the editor) and runs the frames for some seconds (the second
/// argument, 4 by default), with the in-game scene's stage named by the third (forest by default; sky, desert,
/// deepsea, steampunk), then quits. Debug.Log output goes to standard output.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int scene = args.Length > 0 ? int.Parse(args[0]) : Scenes.Loader;
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 4f;
        Scenes.Register(args.Length > 2 ? args[2] : "forest");
        SceneManager.sceneLoaded += (loaded, mode) => Console.WriteLine($"[{Time.time:F2}s] scene {loaded.buildIndex} loaded");
        Engine.LoadScene(scene);
        for (int second = 1; second <= Math.Ceiling(seconds); second++)
        {
            Engine.Seconds(Math.Min(1f, seconds - (second - 1)));
            Report();
        }
        Engine.Send("OnApplicationQuit");
    }

    /// <summary>What a player would see: the character, the buildings and the background.</summary>
    private static void Report()
    {
        string line = $"[{Time.time:F2}s]";
        if (Camera.main) line += $" background {Camera.main.backgroundColor}";
        foreach (Character character in UnityEngine.Object.FindObjectsOfType<Character>())
            line += $", {character.name} at y {character.transform.position.y:F2}";
        foreach (Building building in UnityEngine.Object.FindObjectsOfType<Building>())
            line += $", {building.name} at y {building.transform.position.y:F2} with {building.floorList.Count} floors";
        Console.WriteLine(line);
    }
}
