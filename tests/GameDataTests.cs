/*
 * Checks GameData's counters and saving with only an EventsManager present. Stored parses the JSON
 * that PlayerPrefs holds under SaveKey, and Restart resets the engine and statics so the next
 * GameData.Instance loads anew. Some writes reach the stored JSON at once and others only after an
 * Engine.Step, and the packet test tells these apart. Free-pack timer values are seconds since the
 * start of 2000, with GameManager.currentTime as the clock.
 */
using System;
using System.Collections.Generic;
using Google2u;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// GameData's rules (src/Data.cs), with the event queue that the game gives it and no scene.
/// </summary>
public class GameDataTests : TestGame
{
    /// <summary>
    /// The PlayerPrefs key that GameData saves under, also used by the repair test to plant broken
    /// data.
    /// </summary>
    private const string SaveKey = "my.sticker.book_v_0.0.1";

    public GameDataTests()
    {
        // Each test builds its own EventsManager before it touches GameData.
        new GameObject("EventsManager").AddComponent<EventsManager>();
    }

    private static JObject Stored()
    {
        // A missing key gives an empty object, so reading any field returns null.
        return JObject.Parse(PlayerPrefs.GetString(SaveKey, "{}"));
    }

    /// <summary>
    /// A new start of the game: the prefs are read back from the data folder and the statics cleared.
    /// </summary>
    private static void Restart()
    {
        Engine.Reset();
        ResetStatics();
    }

    private static int Count(GameData data, TypeStickers.rowIds type)
    {
        // Maps a type to its counter, and any type not listed, Id_Rare included, falls through to
        // CountRarePackets.
        switch (type)
        {
            case TypeStickers.rowIds.Id_Free:
                return data.CountFreePackets;
            case TypeStickers.rowIds.Id_Common:
                return data.CountCommonPackets;
            case TypeStickers.rowIds.Id_Uncommon:
                return data.CountUncommonPackets;
            default:
                return data.CountRarePackets;
        }
    }

    [Theory]
    [InlineData(TypeStickers.rowIds.Id_Free, "CountFreePackets")]
    [InlineData(TypeStickers.rowIds.Id_Common, "CountCommonPackets")]
    [InlineData(TypeStickers.rowIds.Id_Uncommon, "CountUncommonPackets")]
    [InlineData(TypeStickers.rowIds.Id_Rare, "CountRarePackets")]
    public void PacketsCountByType(TypeStickers.rowIds type, string field)
    {
        GameData data = GameData.Instance;
        data.NewPacket(type, 3);
        foreach (TypeStickers.rowIds t in Enum.GetValues(typeof(TypeStickers.rowIds)))
        {
            Assert.Equal(t == type ? 3 : 0, Count(data, t));
        }
        // NewPacket is not stored at once: the saved value stays 0 until one step runs.
        Assert.Equal(0, (int)Stored()[field]);
        Engine.Step(0.1f);
        Assert.Equal(3, (int)Stored()[field]);

        // Opening a packet takes the count from 3 to 2 and raises CountOpenPacket, and both are
        // stored without waiting for a step.
        data.OpenPakcet(type);
        foreach (TypeStickers.rowIds t in Enum.GetValues(typeof(TypeStickers.rowIds)))
        {
            Assert.Equal(t == type ? 2 : 0, Count(data, t));
        }
        Assert.Equal(1, data.CountOpenPacket);
        Assert.Equal(2, (int)Stored()[field]);
        Assert.Equal(1, (int)Stored()["CountOpenPacket"]);
        // NextTimeFreeStickers stays -1 because no timer was started here.
        Assert.Equal(-1, data.NextTimeFreeStickers);
    }

    [Fact]
    public void FreePackTimer()
    {
        GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("SoundManager").AddComponent<SoundManager>();
        DateTime now = new DateTime(2001, 1, 1);
        // 2000 was a leap year, so 366 days of 86400 seconds reach 1 January 2001.
        int since2000 = 366 * 86400;
        game.currentTime = now;
        GameData data = GameData.Instance;

        // The true flag starts the timer, due 60 s after now.
        data.NewPacket(TypeStickers.rowIds.Id_Free, 2, true);
        Assert.Equal(2, data.CountFreePackets);
        Assert.Equal(since2000 + 60, data.NextTimeFreeStickers);

        // Opening a free pack while another is still left clears the timer to -1.
        data.OpenPakcet(TypeStickers.rowIds.Id_Free);
        Assert.Equal(1, data.CountFreePackets);
        Assert.Equal(-1, data.NextTimeFreeStickers);

        game.currentTime = now.AddSeconds(100);
        // Opening the last free pack 100 s later restarts the timer. It is then due at 366*86400 +
        // 100 + 60, that is since2000 + 160, and saved at once.
        data.OpenPakcet(TypeStickers.rowIds.Id_Free);
        Assert.Equal(0, data.CountFreePackets);
        Assert.Equal(since2000 + 160, data.NextTimeFreeStickers);
        Assert.Equal(since2000 + 160, (int)Stored()["NextTimeFreeStickers"]);

        game.currentTime = now.AddSeconds(500);
        // Emptying the free count again at 500 s, while the timer runs, leaves the due time at
        // since2000 + 160.
        data.NewPacket(TypeStickers.rowIds.Id_Free, 1);
        data.OpenPakcet(TypeStickers.rowIds.Id_Free);
        Assert.Equal(0, data.CountFreePackets);
        Assert.Equal(since2000 + 160, data.NextTimeFreeStickers);
    }

    [Fact]
    public void SellCountDailyWindow()
    {
        GameData data = GameData.Instance;
        DateTime today = DateTime.Now.Date;
        // Four sales a day succeed. The fifth returns false and leaves the count at 4.
        for (int i = 1; i <= 4; i++)
        {
            Assert.True(data.AddSellCount());
            Assert.Equal(i, data.CountSales);
        }
        Assert.False(data.AddSellCount());
        Assert.Equal(4, data.CountSales);

        // A date one tick before today counts as a new day: the count restarts at 1 and the date
        // moves to today.
        data.DateSales = today.AddTicks(-1);
        Assert.True(data.AddSellCount());
        Assert.Equal(1, data.CountSales);
        Assert.Equal(today, data.DateSales);

        // A date after today with 4 sales is treated as the same window, so the sale is refused
        // and the date is kept.
        data.DateSales = today.AddDays(1);
        data.CountSales = 4;
        Assert.False(data.AddSellCount());
        Assert.Equal(today.AddDays(1), data.DateSales);
    }

    [Fact]
    public void RemoveStickerTakesAtMostHeld()
    {
        GameData data = GameData.Instance;
        data.StickersAvailable[Stickers.rowIds.Id_beach1] = new StickerData("Id_beach1", 4, false, false);
        data.StickersAvailable[Stickers.rowIds.Id_beach2] = new StickerData("Id_beach2", 3, false, true);
        data.StickersAvailable[Stickers.rowIds.Id_beach3] = new StickerData("Id_beach3", 2, false, false);

        // Removing a sticker that is not held returns 0 and adds no entry.
        Assert.Equal(0, data.RemoveSticker(Stickers.rowIds.Id_beach4, 1));
        Assert.False(data.StickersAvailable.ContainsKey(Stickers.rowIds.Id_beach4));

        Assert.Equal(1, data.RemoveSticker(Stickers.rowIds.Id_beach1, 1));
        Assert.Equal(3, data.StickersAvailable[Stickers.rowIds.Id_beach1].Count);

        // Removing exactly the 3 held drops the entry. Asking 5 of 2 below returns the 2 held and
        // keeps the entry at count 0.
        Assert.Equal(3, data.RemoveSticker(Stickers.rowIds.Id_beach2, 3));
        Assert.False(data.StickersAvailable.ContainsKey(Stickers.rowIds.Id_beach2));

        Assert.Equal(2, data.RemoveSticker(Stickers.rowIds.Id_beach3, 5));
        Assert.Equal(0, data.StickersAvailable[Stickers.rowIds.Id_beach3].Count);

        JObject stickers = (JObject)Stored()["StickersAvailable"];
        Assert.Equal(3, (int)stickers["Id_beach1"]["Count"]);
        Assert.Null(stickers["Id_beach2"]);
        Assert.Equal(0, (int)stickers["Id_beach3"]["Count"]);
    }

    [Fact]
    public void RateShownEveryFifthOpen()
    {
        GameData data = GameData.Instance;
        // IsShowRate is true when CountOpenPacket is a nonzero multiple of 5: 0, 4 and 7 give
        // false, while 5 and 10 give true.
        var expected = new Dictionary<int, bool> { { 0, false }, { 4, false }, { 5, true }, { 7, false }, { 10, true } };
        foreach (KeyValuePair<int, bool> pair in expected)
        {
            data.CountOpenPacket = pair.Key;
            Assert.Equal(pair.Value, data.IsShowRate());
        }
        // IsNeedShowRate set to false turns it off whatever the count.
        data.IsNeedShowRate = false;
        Assert.False(data.IsShowRate());
    }

    [Fact]
    public void TwoPacketsOnlyWhenAllGluedAndNoPacks()
    {
        GameData data = GameData.Instance;
        // Each action breaks one condition. The state is rebuilt before each one, so only that
        // change can make the check false.
        var breakers = new List<Action>
        {
            () => data.CountFreePackets = 1,
            () => data.CountCommonPackets = 1,
            () => data.CountUncommonPackets = 1,
            () => data.CountRarePackets = 1,
            () => data.IsGiveStickersForGlueAll = true,
            () => data.IsGetFirstFreePacks = false,
            () => data.StickersAvailable.Remove(Stickers.rowIds.Id_beach2),
        };
        foreach (Action breaker in breakers)
        {
            data.CountFreePackets = data.CountCommonPackets = data.CountUncommonPackets = data.CountRarePackets = 0;
            data.IsGiveStickersForGlueAll = false;
            data.IsGetFirstFreePacks = true;
            data.StickersAvailable[Stickers.rowIds.Id_beach1] = new StickerData("Id_beach1", 0, false, false);
            data.StickersAvailable[Stickers.rowIds.Id_beach2] = new StickerData("Id_beach2", 0, false, false);
            Assert.True(data.IsCanGetTwoPackets(2));
            breaker();
            Assert.False(data.IsCanGetTwoPackets(2));
        }
    }

    [Fact]
    public void SaveLoadsAfterRestart()
    {
        GameData data = GameData.Instance;
        // Two ad videos are allowed at first, and the two decrements below bring this down to 0.
        Assert.Equal(2, data.CountShowAdsVideo);
        data.DecreseCountAdsVideo();
        data.DecreseCountAdsVideo();
        data.CountUncommonPackets = 2;
        data.NextTimeFreeStickers = 1234;
        data.DateSales = new DateTime(2020, 5, 6);
        data.CountSales = 3;
        data.MusicEnabled = false;
        // AddSticker sets IsStick, which the reload below still shows.
        data.AddSticker(Stickers.rowIds.Id_pet3, 2);
        data.AddBoughtPackage(Products.id_small_set);
        Engine.Step(0.1f);
        data.AddBoughtPackage(Products.id_big_pack);
        data.Save();

        Restart();
        GameData loaded = GameData.Instance;
        Assert.NotSame(data, loaded);
        Assert.Equal(0, loaded.CountShowAdsVideo);
        Assert.Equal(2, loaded.CountUncommonPackets);
        Assert.Equal(1234, loaded.NextTimeFreeStickers);
        Assert.Equal(new DateTime(2020, 5, 6), loaded.DateSales);
        Assert.Equal(3, loaded.CountSales);
        Assert.False(loaded.MusicEnabled);
        Assert.Equal(2, loaded.StickersAvailable[Stickers.rowIds.Id_pet3].Count);
        Assert.True(loaded.StickersAvailable[Stickers.rowIds.Id_pet3].IsStick);
        Assert.Equal(1, loaded.BoughtProducts[Products.id_small_set].count);
        Assert.False(loaded.BoughtProducts.ContainsKey(Products.id_big_pack));
    }

    /// <summary>
    /// A save of JSON null loads as defaults. A save with 3 rare packets and a bought big pack
    /// keeps the 3 but comes back with no bought products, and the missing collections are rebuilt.
    /// </summary>
    [Theory]
    [InlineData("null", 0)]
    [InlineData("{\"CountRarePackets\":3,\"BoughtProducts\":{\"id_big_pack\":{\"product\":\"id_big_pack\",\"count\":1}}}", 3)]
    public void BrokenSaveRepaired(string json, int rare)
    {
        PlayerPrefs.SetString(SaveKey, json);
        PlayerPrefs.Save();
        Restart();

        GameData data = GameData.Instance;
        Assert.Equal(rare, data.CountRarePackets);
        Assert.Empty(data.StickersAvailable);
        Assert.NotNull(data.StickersGallery);
        Assert.Empty(data.BoughtProducts);
        Assert.Equal(rare, (int)Stored()["CountRarePackets"]);
        // The repaired data is written back during the load, with StickersAvailable stored as a
        // JSON object.
        Assert.Equal(JTokenType.Object, Stored()["StickersAvailable"].Type);
    }
}
