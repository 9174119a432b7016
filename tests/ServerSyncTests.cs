/*
 * Drives the game through restarts and checks what the local save and the server's rows hold
 * afterwards. Each test starts a player, changes state through the game's own calls and clicks,
 * then restarts and asserts on GameData, IAPManager, the scene and the rows read back from the
 * server file. The merge test edits the server's AvailableStickers row before the restart and
 * checks the result on both sides. The lost-save test deletes the local prefs file, so only the
 * server row is left to restore from. The last test marks the server unreachable before starting,
 * so server jobs end in an "Oops!" message while stickers stay local.
 */
using System.IO;
using System.Linq;
using Google2u;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ServerSteps;

/// <summary>
/// The saved game (J26): the local save across a restart, its synchronisation with the server's
/// AvailableStickers row, and a start without the server.
/// </summary>
public class ServerSyncTests : TestGame
{
    /// <summary>
    /// Beach2 is never added locally in these tests, so in the merge test it can reach the save
    /// only from the edited server row.
    /// </summary>
    const Stickers.rowIds Beach1 = Stickers.rowIds.Id_beach1;
    const Stickers.rowIds Beach2 = Stickers.rowIds.Id_beach2;
    const Stickers.rowIds Beach3 = Stickers.rowIds.Id_beach3;

    /// <summary>
    /// Pack counts in a fixed order (free, common, uncommon, rare), so a whole state can be
    /// compared with one array before and after a restart.
    /// </summary>
    static int[] Packs()
    {
        GameData data = GameData.Instance;
        return new[] { data.CountFreePackets, data.CountCommonPackets, data.CountUncommonPackets, data.CountRarePackets };
    }

    [Fact]
    public void SavedGameSurvivesARestartThatCountsTheSession()
    {
        GameManager gm = StartNewPlayer();
        gm.AddNewSticker(Beach1, 2);
        Click(Find("SettingsButton").transform);
        Run(1f);
        // The toggle is unticked while the settings popup is open and then the popup is hidden;
        // after the restart both the MusicEnabled flag and the toggle itself are checked.
        SceneBuilder.Get<Toggle>(gm.SettingsPopupWdn, "MusicCheckBox").isOn = false;
        gm.HideSettings();
        Assert.True(GameData.Instance.AddSellCount());
        // The next purchase is set to be paid, so buying the middle pack completes; waiting until
        // the server row's AdsActive is false ensures the purchase reached the server before the
        // counts are read.
        UnityEngine.Purchasing.StandInStore.PayNextPurchase();
        gm.ShowShopPopup();
        Click(gm.ShopPopupWdn.transform.Find("Buyid_middle_pack"));
        RunUntil(() => ServerRow()["AdsActive"].Value<bool>() == false);
        Run(1f);
        int[] packs = Packs();
        int timer = GameData.Instance.NextTimeFreeStickers;
        Assert.Equal(new[] { 0, 8, 2, 3 }, packs);
        // The free-sticker timer must be set (not -1) so that keeping its exact value across the
        // restart means something.
        Assert.NotEqual(-1, timer);
        // The session count before the restart; the restart must add exactly one.
        int sessions = IAPManager.Instance.sessionsPlayed;

        gm = Restart();
        RunUntil(() => IAPManager.Instance.sessionsPlayed == sessions + 1);
        // A single games row shows the restart reused the player's row instead of adding another.
        Assert.Single(ServerRows("games"));
        GameData data = GameData.Instance;
        Assert.Equal(2, data.StickersAvailable[Beach1].Count);
        Assert.Contains(gm.StickersContainers, c => c.Sticker.ID == Beach1 && c.Count == 2);
        Assert.False(data.MusicEnabled);
        Assert.False(SceneBuilder.Get<Toggle>(gm.SettingsPopupWdn, "MusicCheckBox").isOn);
        Assert.Equal(1, data.CountSales);
        Assert.Equal(packs, Packs());
        Assert.Equal(timer, data.NextTimeFreeStickers);
        Assert.Equal(1, data.BoughtProducts[Products.id_middle_pack].count);
        Assert.False(data.AdsActive);
        Assert.True(IAPManager.Instance.purchasedPacket);
    }

    [Fact]
    public void SynchronisationMergesTheServerRowIntoTheLocalSave()
    {
        GameManager gm = StartNewPlayer();
        gm.AddNewSticker(Beach1, 2);
        gm.AddNewSticker(Beach3, 1);
        // Beach3 is made not new and not glued and saved, so its local values differ from the ones
        // the server row is about to get.
        GameData.Instance.StickersAvailable[Beach3].IsStick = false;
        GameData.Instance.StickersAvailable[Beach3].IsNew = false;
        GameData.Instance.Save();
        EditServer(server =>
        {
            JObject row = (JObject)server["AvailableStickers"][0];
            // The server lists stickers as flat groups of four: id, count and two flags.
            row["Stickers"] = new JArray("Id_beach1", 1, false, false, "Id_beach2", 3, true, true, "Id_beach3", 4, true, true);
            row["AdsActive"] = false;
            row["PurchasedPacket"] = true;
            row["SessionsBeforeIAP"] = 4;
        });

        gm = Restart();
        // Beach2 exists only on the server, so its arrival in the local save shows the merge ran;
        // the half second of frames afterwards comes before the scene is read.
        RunUntil(() => GameData.Instance.StickersAvailable.ContainsKey(Beach2) && IAPManager.Instance.sessionsPlayed == 1);
        Run(0.5f);
        var local = GameData.Instance.StickersAvailable;
        // Held copies, glued one counted in: beach1 max(2, 1 + 1) = 2, one glued; beach3 max(1 + 1, 4) = 4.
        Assert.Equal((1, false, false), (local[Beach1].Count, local[Beach1].IsNew, local[Beach1].IsStick));
        Assert.Equal((3, true, true), (local[Beach2].Count, local[Beach2].IsNew, local[Beach2].IsStick));
        Assert.Equal((3, false, false), (local[Beach3].Count, local[Beach3].IsNew, local[Beach3].IsStick));
        Assert.Equal("2/183 Stickers", gm.CountStickers.text);
        Assert.False(gm.PlacementStickersDict[Beach1].IsTemplate);
        Assert.True(gm.PlacementStickersDict[Beach2].IsTemplate);
        Assert.False(GameData.Instance.AdsActive);
        Assert.True(IAPManager.Instance.purchasedPacket);
        Assert.Equal(4, IAPManager.Instance.sessionsBeforeIAP);
        // The merged result is written back, so the server row now matches the local save, with
        // Beach3 at 3 and both flags false.
        Assert.Equal(new JArray("Id_beach1", 1, false, false, "Id_beach2", 3, true, true, "Id_beach3", 3, false, false), ServerRow()["Stickers"]);
        Assert.Equal(2, (int)ServerRow()["CountSticked"]);

        // After quitting and clearing statics, GameData.Instance is built again from what was
        // stored, so the server's false AdsActive must have been saved locally.
        Engine.ApplicationQuit();
        Engine.Reset();
        ResetStatics();
        Assert.False(GameData.Instance.AdsActive);
    }

    [Fact]
    public void ALostLocalSaveIsRestoredFromTheServer()
    {
        GameManager gm = StartNewPlayer();
        gm.AddNewSticker(Beach1, 2);
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 3);
        // The sticker and three uncommon packs are pushed to the server row here, since the
        // restart deletes the local file and the server row becomes the only copy.
        AndServerSaves(() => ParseManager.Instance.SaveAvailableStickers(true));

        gm = Restart(() => File.Delete(Path.Combine(DataPath, "PlayerPrefs.json")));
        RunUntil(() => GameData.Instance.StickersAvailable.ContainsKey(Beach1));
        Run(0.5f);
        Assert.Equal(2, GameData.Instance.StickersAvailable[Beach1].Count);
        // 0 free, the new player's 2 common and 1 rare, plus the 3 uncommon added in this test.
        Assert.Equal(new[] { 0, 2, 3, 1 }, Packs());
        // Restoring reuses the existing row rather than creating a second one.
        Assert.Single(ServerRows("AvailableStickers"));
        Assert.Contains(gm.StickersContainers, c => c.Sticker.ID == Beach1);
    }

    [Fact]
    public void WithoutTheServerTheGameStartsSavesLocallyAndServerJobsSayOops()
    {
        // Set before the start so server calls fail from the first frame.
        Parse.ParseClient.ServerUnreachable = true;
        GameManager gm = StartGame();
        Assert.Equal("0/183 Stickers", gm.CountStickers.text);
        gm.AddNewSticker(Beach1, 2);
        gm.ReInit();
        // With the server away the first synchronisation stays pending.
        Assert.True(ParseManager.Instance.IsNeedFirstSynchronisation);

        gm.SetActiveStickers();
        Run(2f);
        Click(gm.StickersContainers.Single().Sticker);
        Run(1f);
        // Sending to a friend needs the server: it ends in "Oops!", the code field stays empty,
        // both copies are kept and nothing goes to the gallery.
        Click(SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "ButtonSendToFriend").transform);
        RunUntil(() => Message(gm.MessagePopupWnd) != null);
        Assert.Equal("Oops!", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Title").text);
        Assert.Equal("", SceneBuilder.Get<InputField>(gm.SendStickerToGalleryWnd, "Code").text);
        Assert.Equal(2, GameData.Instance.StickersAvailable[Beach1].Count);
        Assert.Empty(GameData.Instance.StickersGallery);

        Click(SceneBuilder.Get<Button>(gm.MessagePopupWnd, "ButtonOk"));
        Run(1f);
        // Free games need the server too, so their popup never opens and the same message shows.
        gm.ShowFreeGames();
        RunUntil(() => Message(gm.MessagePopupWnd) != null);
        Assert.Equal("Oops!", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Title").text);
        Assert.False(gm.MoreGamesPopupWdn.activeSelf);

        // The restart keeps the server unreachable; the two copies come back from the local save
        // alone, and no games row was ever written.
        gm = Restart(() => Parse.ParseClient.ServerUnreachable = true);
        Assert.Equal(2, GameData.Instance.StickersAvailable[Beach1].Count);
        Assert.Empty(ServerRows("games"));
    }
}
