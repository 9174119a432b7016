using System;
using System.Collections.Generic;
using System.Linq;
using Google2u;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J7 selling duplicates, J8 the free-pack timer, J9 the rewarded video, J10 the interstitial.
/// </summary>
public class PacksAndShopTests : TestGame
{
    // A saved game holding a glued sticker with that many copies left.
    private static void SavedSticker(Stickers.rowIds id, int copies)
    {
        GameData.Instance.StickersAvailable[id] = new StickerData(id.ToString(), copies, false, false);
        GameData.Instance.Save();
    }

    private static string Title(MessagePopup popup)
    {
        return popup.gameObject.activeSelf ? SceneBuilder.Get<Text>(popup, "Title").text : null;
    }

    private static StickerContainer Container(GameManager gm, Stickers.rowIds id)
    {
        return gm.StickersContainers.FirstOrDefault(c => c.Sticker.ID == id);
    }

    private static GameObject SellButton(GameManager gm)
    {
        return SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "ButtonSell");
    }

    // The sticker's info from the stickers tab: is Sell offered?
    private static bool OpenInfo(GameManager gm, Stickers.rowIds id)
    {
        Click(Container(gm, id).Sticker);
        Run(1f);
        Assert.True(gm.SticketInfoPopupWdn.gameObject.activeSelf);
        return SellButton(gm).activeSelf;
    }

    private static void SellAndConfirm(GameManager gm)
    {
        Click(SellButton(gm).transform);
        Run(0.5f);
        Assert.Equal("Sell Stickers", Title(gm.MessagePopupWhithCancelWnd));
        Click(SceneBuilder.Get<Button>(gm.MessagePopupWhithCancelWnd, "ButtonOk"));
        Run(1f);
    }

    private static int ServerCount(Stickers.rowIds id)
    {
        JArray row = (JArray)ServerRows("AvailableStickers").Single()["Stickers"];
        int i = row.ToList().FindIndex(t => (string)t == id.ToString());
        return i < 0 ? -1 : (int)row[i + 1];
    }

    private static List<MoveObject> Packs(GameManager gm, string list)
    {
        return SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, list).Where(p => p.gameObject.activeSelf).ToList();
    }

    // The player opens a pack from the home tab and closes the popup.
    private static void OpenPack(GameManager gm, MoveObject pack)
    {
        Click(pack);
        Run(0.5f);
        Assert.True(gm.NewStickersPopupWdn.gameObject.activeSelf);
        Click(gm.NewStickersPopupWdn.transform.Find("CloseButton"));
        Run(1.5f);
    }

    private static void OpenAllPacks(GameManager gm)
    {
        foreach (string list in new[] { "FreePackets", "CommonPackets", "UncommonPackets", "RarePackets" })
        {
            while (Packs(gm, list).Count > 0)
            {
                OpenPack(gm, Packs(gm, list)[0]);
            }
        }
    }

    private static int SecondsLeft(GameManager gm)
    {
        return GameData.Instance.NextTimeFreeStickers - (int)(gm.currentTime - new DateTime(2000, 1, 1)).TotalSeconds;
    }

    [Fact]
    public void SellingDuplicatesGivesAPackOfTheirRarity()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 6);
        SavedSticker(Stickers.rowIds.Id_beach6, 3);
        GameManager gm = StartGame();
        RunUntil(() => ServerCount(Stickers.rowIds.Id_beach1) == 6);
        Click(Find("StickersButton").transform);
        Run(2f);
        Click(Find("SellButton").transform);
        Run(2f);
        Assert.True(Container(gm, Stickers.rowIds.Id_beach1).gameObject.activeSelf);

        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        SellAndConfirm(gm);

        Assert.Equal("Success!", Title(gm.MessagePopupWnd));
        Assert.Equal("You received a Common Packet", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Message").text);
        Assert.Equal(3, GameData.Instance.CountCommonPackets);
        Assert.Equal(1, GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach1].Count);
        Assert.Equal(1, GameData.Instance.CountSales);
        Run(2f);
        Assert.False(Container(gm, Stickers.rowIds.Id_beach1).gameObject.activeSelf);
        Assert.True(Container(gm, Stickers.rowIds.Id_beach6).gameObject.activeSelf);
        RunUntil(() => ServerCount(Stickers.rowIds.Id_beach1) == 1);
    }

    [Fact]
    public void SellNeedsFiveCommonFourUncommonOrThreeRare()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 4);
        SavedSticker(Stickers.rowIds.Id_beach7, 4);
        SavedSticker(Stickers.rowIds.Id_beach8, 2);
        GameManager gm = StartGame();
        Click(Find("StickersButton").transform);
        Run(2f);

        Assert.False(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(1f);
        Assert.False(OpenInfo(gm, Stickers.rowIds.Id_beach8));
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(1f);
        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach7));
        SellAndConfirm(gm);

        Assert.Equal("You received a Uncommon Packet", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Message").text);
        Assert.Equal(1, GameData.Instance.CountUncommonPackets);
        Assert.Equal(0, GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach7].Count);
    }

    [Fact]
    public void FourthSaleOfADayClosesSellingUntilTheNextDay()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 10);
        GameData.Instance.CountSales = 3;
        GameData.Instance.Save();
        GameManager gm = StartGame();
        Click(Find("StickersButton").transform);
        Run(2f);

        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        SellAndConfirm(gm);
        Assert.True(gm.SellingStickersClosedPopupWnd.activeSelf);
        Assert.Equal(3, GameData.Instance.CountCommonPackets);
        Assert.True(Find("SellButtonDisabled").activeSelf);
        Click(gm.SellingStickersClosedPopupWnd.transform.Find("CloseButton"));
        Run(1f);
        Assert.False(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(1f);

        GameData.Instance.DateSales = DateTime.Now.Date.AddDays(-1);
        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        SellAndConfirm(gm);
        Assert.Equal("Success!", Title(gm.MessagePopupWnd));
        Assert.Equal(1, GameData.Instance.CountSales);
        Assert.Equal(DateTime.Now.Date, GameData.Instance.DateSales);
    }

    [Fact]
    public void FreePackTimerCountsDownAndGivesAFreePack()
    {
        GameData.Instance.CountShowAdsVideo = 0;
        GameData.Instance.Save();
        GameManager gm = StartGame();
        Run(3f);
        Assert.Matches(@"^0:00:5\d$", gm.TimeForNextFreeStickers.text);
        Assert.Equal(0, GameData.Instance.CountFreePackets);

        RunUntil(() => GameData.Instance.CountFreePackets == 1, 70f);
        Assert.Equal(GameSettings.Instance.CountAdsVideo, GameData.Instance.CountShowAdsVideo);
        Run(2f);
        MoveObject free = Assert.Single(Packs(gm, "FreePackets"));

        Run(10f);
        OpenPack(gm, free);
        Assert.Equal(0, GameData.Instance.CountFreePackets);
        Assert.InRange(SecondsLeft(gm), 57, 60);
    }

    [Fact]
    public void RewardedVideoGivesAFreePackAndUsesAnAllowance()
    {
        GameManager gm = StartGame();
        OpenAllPacks(gm);
        Button video = Find("GetFreePacketBtn").GetComponent<Button>();
        Assert.True(video.gameObject.activeInHierarchy && video.interactable);
        Assert.False(Find("NotAvailable").activeSelf);

        Click(video);
        Run(1f);
        Assert.Equal(1, GameData.Instance.CountFreePackets);
        Assert.Equal(1, GameData.Instance.CountShowAdsVideo);
        Assert.True(GameData.Instance.MusicEnabled);

        OpenAllPacks(gm);
        Click(video);
        Run(1f);
        OpenAllPacks(gm);
        Assert.Equal(0, GameData.Instance.CountShowAdsVideo);
        Assert.False(video.interactable);
        Assert.True(Find("NotAvailable").activeSelf);
    }

    [Fact]
    public void WithNoAdToShowTheFreePackButtonIsOff()
    {
        KidozSDK.Kidoz.StandInNoFill = true;
        GameManager gm = StartGame();
        OpenAllPacks(gm);
        Button video = Find("GetFreePacketBtn").GetComponent<Button>();
        Assert.True(GameData.Instance.CountShowAdsVideo > 0);
        Assert.False(video.interactable);
        Assert.True(Find("NotAvailable").activeSelf);
        Click(video);
        Run(1f);
        Assert.Equal(0, GameData.Instance.CountFreePackets);
    }

    [Fact]
    public void ChangingTabShowsAnInterstitialAtMostEverySecondsNextInterstitial()
    {
        GameManager gm = StartGame();
        int shown = 0;
        KidozSDK.Kidoz.interstitialClose += _ => shown++;
        Click(Find("AlbumButton").transform);
        Run(2f);
        Assert.Equal(1, shown);
        Click(Find("HomeButton").transform);
        Run(2f);
        Assert.Equal(1, shown);
        Run(GameSettings.Instance.SecondsNextInterstitial);
        Click(Find("StickersButton").transform);
        Run(2f);
        Assert.Equal(2, shown);
        Assert.Equal(2, gm.GetCurrentMainPage());
    }
}
