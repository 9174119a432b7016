using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Loading scene: a Text and the game's Loading component, which asks for the Game scene.
/// </summary>
public static class LoadingScene
{
    private static Text loadingText;
    private static string shown;

    public static void Build()
    {
        GameObject canvas = new GameObject("Canvas");
        Text text = new GameObject("LoadingText").AddComponent<Text>();
        text.transform.SetParent(canvas.transform, false);
        loadingText = text;
        Loading loading = canvas.AddComponent<Loading>();
        SceneBuilder.Set(loading, "updatingText", text);
        SceneBuilder.Set(loading, "IsLoadGame", true);
    }

    /// <summary>
    /// The console shows the loading text whenever it changes, as the screen would.
    /// </summary>
    public static void PrintText()
    {
        if (loadingText && loadingText.text != shown)
        {
            shown = loadingText.text;
            Debug.Log(shown);
        }
    }
}
