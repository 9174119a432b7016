using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads Loading and runs frames until Application.Quit
/// or for the seconds given as the first argument.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 0f;
        RegisterScenes();
        Engine.LoadScene("Loading");
        Engine.Run(seconds, LoadingScene.PrintText);
        Engine.ApplicationQuit();
    }

    public static void RegisterScenes()
    {
        Engine.RegisterScene("Loading", LoadingScene.Build);
        Engine.RegisterScene("Game", GameScene.Build);
    }
}
