using System;
using UnityEngine;

/// <summary>Host of the game: builds the scenes as Unity's scene files would hold them and runs the frames.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int scene = args.Length > 0 ? int.Parse(args[0]) : 0;
        Scenes.Register();
        Engine.LoadScene(scene);
        Engine.Seconds(args.Length > 1 ? float.Parse(args[1]) : 3f);
    }
}
