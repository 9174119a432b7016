/*
 * Starts from the Loading scene as a new player and checks that the game reaches the Game scene
 * with an empty album. It also checks that the server gets the player's games row and one
 * AvailableStickers row. The first 2 common and 1 rare packs must show as active buttons on the
 * home tab.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : TestGame
{
    [Fact]
    public void NewPlayerReachesTheMainMenuWithTheFirstPacks()
    {
        Engine.LoadScene("Loading");
        // GameManager.Instance is null until the Game scene loads, so it is checked first.
        RunUntil(() => GameManager.Instance != null && GameManager.Instance.isAllInited && !GameManager.Instance.LoadingScreen.activeSelf);
        GameManager gm = GameManager.Instance;

        Assert.Equal("Game", Engine.ActiveSceneName);
        Assert.Equal("0/183 Stickers", gm.CountStickers.text);
        RunUntil(() => ServerRows("games").Any(row => (string)row["user_id"] == SystemInfo.deviceUniqueIdentifier));
        RunUntil(() => ServerRows("AvailableStickers").Count == 1);
        Assert.Equal(2, GameData.Instance.CountCommonPackets);
        Assert.Equal(1, GameData.Instance.CountRarePackets);
        TestGame.Run(1f);
        Assert.Equal(2, SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, "CommonPackets").Count(p => p.gameObject.activeSelf));
        Assert.Equal(1, SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, "RarePackets").Count(p => p.gameObject.activeSelf));
    }
}
