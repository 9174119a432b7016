/*
 * Exercises the jobs that go through the Parse server: sending a sticker to the gallery for a
 * code, redeeming codes, resetting progress and the more-games list. Tests seed the server by
 * rewriting its data file through EditServer before starting. They follow its saves through the
 * row's updatedAt, which AndServerSaves waits on. SendToGallery and GetFromGallery open their
 * popups only when these are not already open, so a test can call them again on the same popup.
 * ServerSteps holds the shared steps; Restart rebuilds the engine and statics and starts again on
 * the same data.
 */
using System;
using System.IO;
using System.Linq;
using Google2u;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ServerSteps;

/// <summary>
/// Jobs that rest on the Parse server: gallery codes (J12, J13), reset progress (J14) and more
/// games (J16). The saved game (J26) is in ServerSyncTests.
/// </summary>
public class ServerJobsTests : TestGame
{
    const Stickers.rowIds Beach1 = Stickers.rowIds.Id_beach1;
    const Stickers.rowIds Beach2 = Stickers.rowIds.Id_beach2;

    // The stickers tab, a click on the owned sticker, then "send" on its info.
    static InputField SendToGallery(GameManager gm, Stickers.rowIds id)
    {
        // When the info popup is already open, the helper reuses it and goes straight to "send".
        if (!gm.SticketInfoPopupWdn.gameObject.activeSelf)
        {
            gm.SetActiveStickers();
            Run(2f);
            // First throws when the player owns no such sticker, so callers must add it
            // beforehand.
            Click(gm.StickersContainers.Select(c => c.Sticker).First(s => s.ID == id));
            Run(1f);
        }
        Click(SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "ButtonSendToFriend").transform);
        Button save = SceneBuilder.Get<Button>(gm.SendStickerToGalleryWnd, "SaveBtn");
        InputField code = SceneBuilder.Get<InputField>(gm.SendStickerToGalleryWnd, "Code");
        // The server's reply may come during the click or after it: either way the button is
        // locked exactly while no code is shown.
        Assert.Equal(code.text != "", save.interactable);
        // Waiting for the button also means the code field holds the server's code when it is
        // returned.
        RunUntil(() => save.interactable);
        return code;
    }

    static void CloseSendToGallery(GameManager gm)
    {
        Click(gm.SendStickerToGalleryWnd.transform.Find("CloseButton"));
        Run(1f);
    }

    // The home tab's "enter code" popup, the typed code and OK, run until the answer.
    static InputField GetFromGallery(GameManager gm, string typed)
    {
        GetFromGallery popup = gm.GetStickerFromGalleryWnd.GetComponent<GetFromGallery>();
        // A popup that is still open, for example after a refused code, is reused without clicking
        // the home button again.
        if (!popup.gameObject.activeSelf)
        {
            Click(SceneBuilder.Get<MoveObject>(gm.HomeTabButtons, "EnterStickerCodeBtn"));
            Run(0.5f);
        }
        InputField code = SceneBuilder.Get<InputField>(popup, "Code");
        // The code is set directly on the field rather than typed key by key.
        code.text = typed;
        Button ok = SceneBuilder.Get<Button>(popup, "OkBtn");
        Click(ok);
        // OK stays locked while the server is asked, so its return marks the answer.
        RunUntil(() => ok.interactable);
        return code;
    }

    [Fact]
    public void SendToGalleryShowsTheServersCodeAndUsesOneSticker()
    {
        GameManager gm = StartNewPlayer();
        // Two copies are given and ReInit rebuilds the containers, so the sticker can be found in
        // the stickers tab.
        gm.AddNewSticker(Beach1, 2);
        gm.ReInit();

        string code = null;
        AndServerSaves(() => code = SendToGallery(gm, Beach1).text);
        // The code is eight capital letters and matches the Gallery row the server stored. Sending
        // uses one copy, and the row's two flags for the sticker become true.
        Assert.Matches("^[A-Z]{8}$", code);
        Assert.Equal(code, (string)ServerRows("Gallery").Single()["StickerCode"]);
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach1].Count);
        Assert.Equal(code, GameData.Instance.StickersGallery[Beach1]);
        Assert.Equal(new JArray("Id_beach1", 1, true, true), ServerRow()["Stickers"]);

        CloseSendToGallery(gm);
        // Sending the same sticker again shows the same code and a message, and uses no copy.
        AndServerSaves(() => Assert.Equal(code, SendToGallery(gm, Beach1).text));
        Assert.Equal("This sticker has already been sent!", Message(gm.MessagePopupWnd));
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach1].Count);

        Click(SceneBuilder.Get<Button>(gm.SendStickerToGalleryWnd, "SaveBtn"));
        Assert.Equal("Screenshot saved to the gallery!", Message(gm.MessagePopupWnd));
        // Exactly one PNG lands in the Gallery folder under DataPath.
        Assert.Single(Directory.GetFiles(Path.Combine(DataPath, "Gallery"), "*.png"));

        CloseSendToGallery(gm);
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(2f);
        // The container's count reflects the copy that was sent.
        Assert.Equal(1, gm.StickersContainers.Single(c => c.Sticker.ID == Beach1).Count);
    }

    [Fact]
    public void ARedeemedCodeIsReplacedWhileWrongCodesAndFailedSavesAreRefused()
    {
        GameManager gm = StartNewPlayer();
        gm.AddNewSticker(Beach1, 3);
        gm.ReInit();
        string first = null;
        AndServerSaves(() => first = SendToGallery(gm, Beach1).text);
        CloseSendToGallery(gm);

        // A friend redeems the code on another device.
        EditServer(data => data["Gallery"] = new JArray());
        string second = null;
        AndServerSaves(() => second = SendToGallery(gm, Beach1).text);
        Assert.NotEqual(first, second);
        Assert.Equal(second, GameData.Instance.StickersGallery[Beach1]);
        // The new code uses another copy: three minus two sends leaves one. No message popup is
        // shown.
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach1].Count);
        Assert.Null(Message(gm.MessagePopupWnd));

        // A plain file named Gallery stands where the folder would be created, so saving the
        // screenshot fails. The button stays enabled for another try.
        File.WriteAllText(Path.Combine(DataPath, "Gallery"), "a file where the gallery folder goes");
        Click(SceneBuilder.Get<Button>(gm.SendStickerToGalleryWnd, "SaveBtn"));
        Assert.Equal("Screenshot not saved!", Message(gm.MessagePopupWnd));
        Assert.True(SceneBuilder.Get<Button>(gm.SendStickerToGalleryWnd, "SaveBtn").interactable);
        CloseSendToGallery(gm);
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        gm.SetActiveHome();
        Run(2f);

        // The redeemed first code, an empty string and the second code with its first letter cut
        // off are all refused, and none of them changes the copy count.
        foreach (string wrong in new[] { first, "", second.Substring(1) })
        {
            GetFromGallery(gm, wrong);
            Assert.Equal("Code is not correct!", Message(gm.MessagePopupWnd));
            Click(SceneBuilder.Get<Button>(gm.MessagePopupWnd, "ButtonOk"));
            Run(1f);
            Assert.Null(Message(gm.MessagePopupWnd));
        }
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach1].Count);
    }

    [Fact]
    public void GetFromGalleryGivesTheStickerOfATypedCode()
    {
        // Seeds one gallery code owned by another player before the game starts.
        EditServer(data => data["Gallery"] = new JArray(new JObject { { "PlayerId", "a friend" }, { "StickerId", "Id_beach2" }, { "StickerCode", "QWERTYUI" } }));
        GameManager gm = StartNewPlayer();

        // The typed lowercase code matches the stored uppercase one. Redeeming gives one copy,
        // adds a container and removes the code from the server.
        InputField code = GetFromGallery(gm, "qwertyui");
        Assert.Equal(string.Format("You received \"{0}\" {1} sticker!", gm.GetStickerName(Beach2), gm.GetStickerNumber(Beach2)), Message(gm.MessagePopupWnd));
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach2].Count);
        Assert.Contains(gm.StickersContainers, c => c.Sticker.ID == Beach2);
        Assert.Empty(ServerRows("Gallery"));

        // The field keeps what was typed, and a code that has been redeemed is refused the second
        // time.
        GetFromGallery(gm, "QWERTYUI");
        Assert.Equal("QWERTYUI", code.text);
        Assert.Equal("Code is not correct!", Message(gm.MessagePopupWnd));
        Assert.Equal(1, GameData.Instance.StickersAvailable[Beach2].Count);
    }

    [Fact]
    public void ResetProgressConfirmedClearsLocalAndServerProgress()
    {
        GameManager gm = StartNewPlayer();
        // Every enum value but the first gets one copy; the checks below expect 183 owned
        // stickers.
        foreach (Stickers.rowIds id in Enum.GetValues(typeof(Stickers.rowIds)).Cast<Stickers.rowIds>().Skip(1))
        {
            GameData.Instance.StickersAvailable[id] = new StickerData(id.ToString(), 1, false, false);
        }
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 3);
        // The half-second run and the restart load the edited data as a saved game before the
        // checks.
        Run(0.5f);
        gm = Restart();
        // Waits until the server holds 183 groups of four entries.
        RunUntil(() => ServerRow()["Stickers"].Count() == 4 * 183);
        Assert.True(gm.Crown.activeSelf);
        Assert.Equal("183/183 Stickers", gm.CountStickers.text);

        Click(Find("SettingsButton").transform);
        Run(1f);
        Click(gm.SettingsPopupWdn.transform.Find("ResetButton"));
        Run(1f);
        Assert.Equal("Are you sure you want to reset the progress?", Message(gm.MessagePopupWhithNoWnd));
        Assert.NotNull(ServerRow()["Stickers"].First);
        // Confirming reset is what triggers the server save waited on here.
        AndServerSaves(() => Click(SceneBuilder.Get<Button>(gm.MessagePopupWhithNoWnd, "ButtonOk")));
        Run(1f);

        Assert.False(gm.Crown.activeSelf);
        Assert.False(gm.MessagePopupWhithNoWnd.gameObject.activeSelf);
        Assert.Equal("0/183 Stickers", gm.CountStickers.text);
        Assert.All(gm.PlacementStickersDict.Values, place => Assert.True(place.IsTemplate));
        Assert.Empty(GameData.Instance.StickersAvailable);
        // After reset only the packs of a fresh start remain, and the three uncommon packs added
        // above are gone. The server's Stickers becomes null and its counts match.
        Assert.Equal(new[] { 0, 2, 0, 1 }, new[] { GameData.Instance.CountFreePackets, GameData.Instance.CountCommonPackets, GameData.Instance.CountUncommonPackets, GameData.Instance.CountRarePackets });
        JObject row = ServerRow();
        Assert.Equal(JTokenType.Null, row["Stickers"].Type);
        Assert.Equal(new[] { 0, 2, 0, 1, 0 }, new[] { "CountFree", "CountCommon", "CountUncommon", "CountRare", "CountSticked" }.Select(f => (int)row[f]));
        Assert.Empty(gm.StickersContainers);
    }

    [Fact]
    public void MoreGamesListsTheServersGamesWithTheirPictures()
    {
        string picture = Path.Combine(DataPath, "town.png");
        // The 8×6 picture lets the test tell when each entry has loaded it: its sprite's texture
        // is 8 wide.
        File.WriteAllBytes(picture, new Texture2D(8, 6).EncodeToPNG());
        EditServer(data => data["MoreGames"] = new JArray(
            new JObject { { "Name", "Town" }, { "LinkPicture", new Uri(picture).AbsoluteUri }, { "LinkInstall", "https://store.test/town" } },
            new JObject { { "Name", "Farm" }, { "LinkPicture", new Uri(picture).AbsoluteUri }, { "LinkInstall", "https://store.test/farm" } }));
        GameManager gm = StartNewPlayer();

        Click(Find("FreeGamesButton").transform);
        RunUntil(() => gm.MoreGamesPopupWdn.activeSelf);
        MoreGame[] games = gm.ContentMoreGames.GetComponentsInChildren<MoreGame>();
        // Pictures load over several frames, so the test runs until every entry has one.
        RunUntil(() => games.All(g => g.Picture.sprite != null && g.Picture.sprite.texture.width == 8));
        Assert.Equal(new[] { "Town", "Farm" }, games.Select(g => g.Name.text));
        Click(games[1]);
        // Clicking an entry opens its LinkInstall.
        Assert.Equal("https://store.test/farm", Engine.OpenedUrls.Last());

        Click(gm.MoreGamesPopupWdn.transform.Find("CloseButton"));
        Run(1.5f);
        Assert.False(gm.MoreGamesPopupWdn.activeSelf);
        Click(Find("FreeGamesButton").transform);
        RunUntil(() => gm.MoreGamesPopupWdn.activeSelf);
        // Opening the popup again lists the two games once each rather than adding them a second
        // time.
        Assert.Equal(new[] { "Town", "Farm" }, gm.ContentMoreGames.GetComponentsInChildren<MoreGame>().Select(g => g.Name.text));
    }
}

/// <summary>
/// Steps of the server jobs' tests: restarts, the server's row and the message popup.
/// </summary>
public static class ServerSteps
{
    /// <summary>
    /// The player quits and starts the game again on the same data folder and server file.
    /// </summary>
    public static GameManager Restart(Action beforeStart = null)
    {
        // Quitting before the reset lets the game save its data to the folder and server file that
        // the new start reads.
        Engine.ApplicationQuit();
        Engine.Reset();
        TestGame.ResetStatics();
        // beforeStart runs after the statics are cleared and before the scenes are registered, so
        // a test can change data the new start will read.
        beforeStart?.Invoke();
        Program.RegisterScenes();
        return TestGame.StartGame();
    }

    /// <summary>
    /// A new player's start, run until the server holds the player's AvailableStickers row.
    /// </summary>
    public static GameManager StartNewPlayer()
    {
        GameManager gm = TestGame.StartGame();
        // Waits for the row because the server jobs all read or change it.
        TestGame.RunUntil(() => TestGame.ServerRows("AvailableStickers").Count == 1);
        return gm;
    }

    public static JObject ServerRow()
    {
        // Single throws when the server holds no AvailableStickers row or more than one.
        return (JObject)TestGame.ServerRows("AvailableStickers").Single();
    }

    /// <summary>
    /// Runs the action, then frames until the server's row has been saved again.
    /// </summary>
    public static void AndServerSaves(Action action)
    {
        // updatedAt is read before the action, so any later save, including one the action
        // triggers at once, changes it.
        DateTime before = (DateTime)ServerRow()["updatedAt"];
        action();
        TestGame.RunUntil(() => (DateTime)ServerRow()["updatedAt"] != before);
    }

    /// <summary>
    /// Writes the server stand-in's file as a user seeding it would.
    /// </summary>
    public static void EditServer(Action<JObject> edit)
    {
        // The server's data file path comes from the PARSE_SERVER_DATA environment variable.
        string path = Environment.GetEnvironmentVariable("PARSE_SERVER_DATA");
        // When no data file exists yet, editing starts from an empty object.
        JObject data = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        edit(data);
        File.WriteAllText(path, data.ToString());
    }

    public static string Message(MessagePopup popup)
    {
        // Returns null when the popup is closed, so tests can assert that no message is showing.
        return popup.gameObject.activeSelf ? SceneBuilder.Get<Text>(popup, "Message").text : null;
    }
}
