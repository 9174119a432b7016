/*
 * Drives the Game scene through selling duplicate stickers, the free-pack countdown, rewarded
 * videos, tab-change interstitials and in-app purchases. The tests check GameData, popup titles
 * and the server's AvailableStickers row. Each test seeds the saved game through SavedSticker or
 * GameData fields before StartPlayer, which waits for the first synchronisation. The helpers click
 * scene objects found by name through SceneBuilder, then run frames so that popup animations
 * finish before anything is asserted. Most tests that change counts end by waiting for the server
 * row to match, so no synchronisation spills into the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google2u;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J7 selling duplicates, J8 the free-pack timer, J9 the rewarded video, J10 the interstitial, J11 the shop.
/// </summary>
public class PacksAndShopTests : TestGame
{
    // A saved game holding a glued sticker with that many copies left.
    private static void SavedSticker(Stickers.rowIds id, int copies)
    {
        GameData.Instance.StickersAvailable[id] = new StickerData(id.ToString(), copies, false, false);
        // Saving straight away puts the sticker on disk before StartGame loads the saved game.
        GameData.Instance.Save();
    }

    // The Game scene, once the first synchronisation has stored the player's row and given the
    // first packs (the loading screen does not wait for it).
    private static GameManager StartPlayer()
    {
        GameManager gm = StartGame();
        // A non-null ParseStickersId is the sign this code uses that the player's server row
        // exists; until then ServerRows("AvailableStickers") would have no row for ServerCount to
        // read.
        RunUntil(() => GameData.Instance.ParseStickersId != null);
        return gm;
    }

    private static string Title(MessagePopup popup)
    {
        // Returns null for a closed popup, so one assertion can check both that the popup is open
        // and what its title says.
        return popup.gameObject.activeSelf ? SceneBuilder.Get<Text>(popup, "Title").text : null;
    }

    private static StickerContainer Container(GameManager gm, Stickers.rowIds id)
    {
        // Gives null when no container holds the sticker, and callers such as OpenInfo dereference
        // the result, so the id must be one the player owns.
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
        // Whether the Sell button inside the info popup is active is the answer the tests check
        // against the copy thresholds.
        return SellButton(gm).activeSelf;
    }

    private static void SellAndConfirm(GameManager gm)
    {
        Click(SellButton(gm).transform);
        Run(0.5f);
        // Selling always goes through a confirmation popup; the test checks its title before
        // pressing OK, then waits a second for both popups to animate.
        Assert.Equal("Sell Stickers", Title(gm.MessagePopupWhithCancelWnd));
        Click(SceneBuilder.Get<Button>(gm.MessagePopupWhithCancelWnd, "ButtonOk"));
        Run(1f);
    }

    private static int ServerCount(Stickers.rowIds id)
    {
        // The server keeps Stickers as one flat array with four entries per sticker, the id first
        // and the count right after it. For example, ["Id_beach1", 6, false, false] gives index 0
        // and returns row[1], which is 6. The method returns -1 when the id is absent.
        JArray row = (JArray)ServerRows("AvailableStickers").Single()["Stickers"];
        int i = row.ToList().FindIndex(t => (string)t == id.ToString());
        return i < 0 ? -1 : (int)row[i + 1];
    }

    // Waits for the last synchronisation to reach the server row, so that no Parse work of this
    // test is still running when the next test starts.
    private static void RunUntilSynced()
    {
        // The length check catches a sticker added or removed but not yet uploaded, and the
        // per-sticker check catches a count not yet uploaded; both must hold. The 120-second limit
        // leaves room for a slow synchronisation.
        RunUntil(() => ((JArray)ServerRows("AvailableStickers").Single()["Stickers"]).Count == 4 * GameData.Instance.StickersAvailable.Count
            && GameData.Instance.StickersAvailable.All(s => ServerCount(s.Key) == s.Value.Count), 120f);
    }

    private static List<MoveObject> Packs(GameManager gm, string list)
    {
        // Only active packs are counted, so a pack that has been opened and hidden drops out of
        // the list.
        return SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, list).Where(p => p.gameObject.activeSelf).ToList();
    }

    // The player opens a pack from the home tab and closes the popup.
    private static void OpenPack(GameManager gm, MoveObject pack)
    {
        Click(pack);
        Run(0.5f);
        Assert.True(gm.NewStickersPopupWdn.gameObject.activeSelf);
        // Closing the popup and waiting 1.5 s lets the opened pack leave the home tab before the
        // next Packs query.
        Click(gm.NewStickersPopupWdn.transform.Find("CloseButton"));
        Run(1.5f);
    }

    private static void OpenAllPacks(GameManager gm)
    {
        foreach (string list in new[] { "FreePackets", "CommonPackets", "UncommonPackets", "RarePackets" })
        {
            // The list is queried again on every pass because opening a pack deactivates it; the
            // loop ends once this kind of pack is all gone.
            while (Packs(gm, list).Count > 0)
            {
                OpenPack(gm, Packs(gm, list)[0]);
            }
        }
    }

    private static int SecondsLeft(GameManager gm)
    {
        // NextTimeFreeStickers is stored as whole seconds since a fixed epoch, and currentTime is
        // turned into the same count. For example, 1000060 minus 1000001 leaves 59 seconds.
        return GameData.Instance.NextTimeFreeStickers - (int)(gm.currentTime - new DateTime(2000, 1, 1)).TotalSeconds;
    }

    [Fact]
    public void SellingDuplicatesGivesAPackOfTheirRarity()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 6);
        SavedSticker(Stickers.rowIds.Id_beach6, 3);
        GameManager gm = StartPlayer();
        // The server row has the saved six copies before any sale.
        Assert.Equal(6, ServerCount(Stickers.rowIds.Id_beach1));
        Click(Find("StickersButton").transform);
        Run(2f);
        // After this click the sell view shows Id_beach1 with its six copies.
        Click(Find("SellButton").transform);
        Run(2f);
        Assert.True(Container(gm, Stickers.rowIds.Id_beach1).gameObject.activeSelf);

        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        Text label = SellButton(gm).transform.Find("Title").GetComponent<Text>();
        Assert.True(label.gameObject.activeInHierarchy);
        // The line break is part of the label text, so the comparison needs the exact \r\n.
        Assert.Equal("Sell 5 for\r\n1 Packet", label.text);
        SellAndConfirm(gm);

        Assert.False(gm.MessagePopupWhithCancelWnd.gameObject.activeSelf);
        Assert.True(gm.MessagePopupWnd.gameObject.activeSelf);
        Assert.Equal("Success!", Title(gm.MessagePopupWnd));
        Assert.Equal("You received a Common Packet", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Message").text);
        // A new player starts with two common packs (AnUnknownProductIsNotBought asserts this), so
        // one sale makes three. Selling takes five of the six copies and leaves one.
        Assert.Equal(3, GameData.Instance.CountCommonPackets);
        Assert.Equal(1, GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach1].Count);
        Assert.Equal(1, GameData.Instance.CountSales);
        Run(2f);
        // With one copy left, Id_beach1 drops out of the sell view, while Id_beach6 with its three
        // copies stays.
        Assert.False(Container(gm, Stickers.rowIds.Id_beach1).gameObject.activeSelf);
        Assert.True(Container(gm, Stickers.rowIds.Id_beach6).gameObject.activeSelf);
        // Waiting for the server count keeps this test's upload from landing in the next test.
        RunUntil(() => ServerCount(Stickers.rowIds.Id_beach1) == 1);
    }

    [Fact]
    public void SellNeedsFiveCommonFourUncommonOrThreeRare()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 4);
        SavedSticker(Stickers.rowIds.Id_beach7, 4);
        SavedSticker(Stickers.rowIds.Id_beach8, 2);
        GameManager gm = StartPlayer();
        Click(Find("StickersButton").transform);
        Run(2f);

        // By the test's name, four copies fall short of the five a common sticker needs, and two
        // copies fall short of the three a rare one needs. Four copies do meet the uncommon
        // threshold, so only Id_beach7 offers Sell.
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
        // All four copies are sold, and the entry stays in the dictionary with a count of zero.
        Assert.Equal(0, GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach7].Count);
        RunUntilSynced();
    }

    [Fact]
    public void FourthSaleOfADayClosesSellingUntilTheNextDay()
    {
        SavedSticker(Stickers.rowIds.Id_beach1, 10);
        // Three earlier sales today put the next sale at the daily limit.
        GameData.Instance.CountSales = 3;
        GameData.Instance.Save();
        GameManager gm = StartPlayer();
        Click(Find("StickersButton").transform);
        Run(2f);

        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        SellAndConfirm(gm);
        Assert.True(gm.SellingStickersClosedPopupWnd.activeSelf);
        // The fourth sale still pays out, so the player has the two starting common packs plus
        // one. Then the closed popup appears and the tab's sell button switches to its disabled
        // twin.
        Assert.Equal(3, GameData.Instance.CountCommonPackets);
        Assert.True(Find("SellButtonDisabled").activeSelf);
        Click(gm.SellingStickersClosedPopupWnd.transform.Find("CloseButton"));
        Run(1f);
        Assert.False(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(1f);

        // Moving DateSales back a day makes the next sale count as a new day. CountSales restarts
        // at one and DateSales becomes today.
        GameData.Instance.DateSales = DateTime.Now.Date.AddDays(-1);
        Assert.True(OpenInfo(gm, Stickers.rowIds.Id_beach1));
        SellAndConfirm(gm);
        Assert.Equal("Success!", Title(gm.MessagePopupWnd));
        Assert.Equal(1, GameData.Instance.CountSales);
        Assert.Equal(DateTime.Now.Date, GameData.Instance.DateSales);
        RunUntilSynced();
    }

    [Fact]
    public void FreePackTimerCountsDownAndGivesAFreePack()
    {
        // With the allowance saved as zero, the test can see the free-pack tick refill it.
        GameData.Instance.CountShowAdsVideo = 0;
        GameData.Instance.Save();
        GameManager gm = StartPlayer();
        Run(1f);
        // A fresh player's countdown starts under a minute and is shown as h:mm:ss.
        Assert.InRange(SecondsLeft(gm), 1, 59);
        Assert.Equal(string.Format("0:00:{0:00}", SecondsLeft(gm)), gm.TimeForNextFreeStickers.text);
        Assert.Equal(0, GameData.Instance.CountFreePackets);

        // The 70 s limit is longer than the countdown, so the free pack must arrive inside it.
        RunUntil(() => GameData.Instance.CountFreePackets == 1, 70f);
        // The same tick that gives the free pack refills the rewarded-video allowance to
        // GameSettings.CountAdsVideo.
        Assert.Equal(GameSettings.Instance.CountAdsVideo, GameData.Instance.CountShowAdsVideo);
        Run(2f);
        MoveObject free = Assert.Single(Packs(gm, "FreePackets"));

        Run(10f);
        OpenPack(gm, free);
        Assert.Equal(0, GameData.Instance.CountFreePackets);
        // Opening the free pack restarts the countdown. The 57–60 range allows for the frames run
        // since then.
        Assert.InRange(SecondsLeft(gm), 57, 60);
        RunUntilSynced();
    }

    [Fact]
    public void RewardedVideoGivesAFreePackAndUsesAnAllowance()
    {
        GameManager gm = StartPlayer();
        // The video button is checked with no unopened packs left on the home tab.
        OpenAllPacks(gm);
        Button video = Find("GetFreePacketBtn").GetComponent<Button>();
        Assert.True(video.gameObject.activeInHierarchy && video.interactable);
        Assert.False(Find("NotAvailable").activeSelf);

        Click(video);
        Run(1f);
        Assert.Equal(1, GameData.Instance.CountFreePackets);
        // Each video uses one allowance. One video leaves 1 and a second leaves 0, which turns the
        // button off and shows NotAvailable. Music is on again once the video closes.
        Assert.Equal(1, GameData.Instance.CountShowAdsVideo);
        Assert.True(GameData.Instance.MusicEnabled);

        OpenAllPacks(gm);
        Click(video);
        Run(1f);
        OpenAllPacks(gm);
        Assert.Equal(0, GameData.Instance.CountShowAdsVideo);
        Assert.False(video.interactable);
        Assert.True(Find("NotAvailable").activeSelf);
        RunUntilSynced();
    }

    [Fact]
    public void WithNoAdToShowTheFreePackButtonIsOff()
    {
        // This run has no ad to show while the allowance is still above zero.
        KidozSDK.Kidoz.StandInNoFill = true;
        GameManager gm = StartPlayer();
        OpenAllPacks(gm);
        Button video = Find("GetFreePacketBtn").GetComponent<Button>();
        Assert.True(GameData.Instance.CountShowAdsVideo > 0);
        // The button is off even though allowances remain, and clicking it gives no pack.
        Assert.False(video.interactable);
        Assert.True(Find("NotAvailable").activeSelf);
        Click(video);
        Run(1f);
        Assert.Equal(0, GameData.Instance.CountFreePackets);
        RunUntilSynced();
    }

    [Fact]
    public void ChangingTabShowsAnInterstitialAtMostEverySecondsNextInterstitial()
    {
        GameManager gm = StartPlayer();
        int shown = 0;
        // Counts interstitials by their close event.
        KidozSDK.Kidoz.interstitialClose += _ => shown++;
        Click(Find("AlbumButton").transform);
        Run(2f);
        // The first tab change shows an interstitial; a second change two seconds later shows
        // none, because less than SecondsNextInterstitial has passed.
        Assert.Equal(1, shown);
        Click(Find("HomeButton").transform);
        Run(2f);
        Assert.Equal(1, shown);
        // Once SecondsNextInterstitial has passed, the next tab change shows another one.
        Run(GameSettings.Instance.SecondsNextInterstitial);
        Click(Find("StickersButton").transform);
        Run(2f);
        Assert.Equal(2, shown);
        // Page 2 is the stickers tab; TheMiddlePackEndsTheAds shows page 1 for the album.
        Assert.Equal(2, gm.GetCurrentMainPage());
    }

    // J11: the shop through the billing stand-in.
    [Fact]
    public void ShopGivesPacksOnlyForAPaidPurchase()
    {
        StandInStore.SetPrice("id.small.set", "0,99 €");
        StandInStore.SetPrice("id.middle.pack", "2,99 €");
        StandInStore.SetPrice("id.big.pack", "4,99 €");
        GameManager gm = StartPlayer();
        // The shop's three price texts show the prices the store reports for the three products.
        Assert.Equal(new[] { "0,99 €", "2,99 €", "4,99 €" }, new[] { "Purchasing1", "Purchasing2", "Purchasing3" }.Select(f => SceneBuilder.Get<Text>(IAPManager.Instance, f).text));
        OpenAllPacks(gm);
        Click(Find("GetBuyPacketBtn").transform);
        Run(1f);
        Assert.True(gm.ShopPopupWdn.activeSelf);

        Click(Find("Buyid_small_set").transform);
        Run(1f);
        // A purchase that is not paid shows "Oops!" and gives no packs. Nothing is recorded in
        // BOUGHT_PACKETS.
        Assert.Equal("Oops!", Title(gm.MessagePopupWnd));
        Assert.Equal(0, GameData.Instance.CountCommonPackets + GameData.Instance.CountUncommonPackets);
        Assert.False(PlayerPrefs.HasKey("BOUGHT_PACKETS"));

        // PayNextPurchase applies only to the next purchase.
        StandInStore.PayNextPurchase();
        Click(Find("Buyid_small_set").transform);
        Run(1f);
        Assert.Equal("Congratulation", Title(gm.MessagePopupWnd));
        // With every pack opened beforehand, these counts are exactly what the small set gives:
        // four common packs and one uncommon. Ads stay active after this product.
        Assert.Equal(4, GameData.Instance.CountCommonPackets);
        Assert.Equal(1, GameData.Instance.CountUncommonPackets);
        Assert.Equal(1, GameData.Instance.BoughtProducts[Products.id_small_set].count);
        Assert.Contains("id_small_set", PlayerPrefs.GetString("BOUGHT_PACKETS"));
        Assert.Equal(1, PlayerPrefs.GetInt("PURCHASED_PACKET"));
        Assert.True(GameData.Instance.AdsActive);
        // The shop closes itself after a successful purchase.
        RunUntil(() => !gm.ShopPopupWdn.activeSelf);

        Click(SceneBuilder.Get<Button>(gm.MessagePopupWnd, "ButtonOk"));
        Run(2f);
        OpenPack(gm, Packs(gm, "CommonPackets")[0]);
        // The server row gets PurchasedPacket and BoughtPackets as a flat id/count pair, mirroring
        // the PlayerPrefs record.
        RunUntil(() => (bool?)ServerRows("AvailableStickers").Single()["PurchasedPacket"] == true);
        Assert.Equal(new JArray("id_small_set", 1), ServerRows("AvailableStickers").Single()["BoughtPackets"]);
    }

    [Fact]
    public void AnUnknownProductIsNotBought()
    {
        GameManager gm = StartPlayer();
        int faults = 0;
        // Counts exceptions logged through Unity's log callback, since a fault inside the purchase
        // path would not fail the test by itself.
        Application.logMessageReceived += (message, trace, type) => faults += type == LogType.Exception ? 1 : 0;
        StandInStore.PayNextPurchase();
        IAPManager.Instance.BuyProductID("id.huge.pack");
        Run(1f);
        Assert.Equal(0, faults);
        Assert.False(gm.MessagePopupWnd.gameObject.activeSelf);
        // An unknown id changes nothing: no popup, the two starting common packs, no bought
        // products and purchasedPacket stays false.
        Assert.Equal(2, GameData.Instance.CountCommonPackets);
        Assert.Empty(GameData.Instance.BoughtProducts);
        Assert.False(IAPManager.Instance.purchasedPacket);
    }

    [Fact]
    public void TheMiddlePackEndsTheAds()
    {
        GameManager gm = StartPlayer();
        int shown = 0;
        KidozSDK.Kidoz.interstitialClose += _ => shown++;
        gm.ShowShopPopup();
        Run(1f);
        StandInStore.PayNextPurchase();
        Click(Find("Buyid_middle_pack").transform);
        Run(1f);
        // These totals include the packs the player already held when the purchase was made.
        Assert.Equal(new[] { 8, 2, 3 }, new[] { GameData.Instance.CountCommonPackets, GameData.Instance.CountUncommonPackets, GameData.Instance.CountRarePackets });
        // Buying the middle pack turns ads off locally and, once synchronised, on the server row.
        Assert.False(GameData.Instance.AdsActive);
        RunUntil(() => (bool?)ServerRows("AvailableStickers").Single()["AdsActive"] == false);

        Click(Find("AlbumButton").transform);
        Run(2f);
        Assert.Equal(1, gm.GetCurrentMainPage());
        // With ads off, a tab change that would otherwise show an interstitial shows none.
        Assert.Equal(0, shown);
    }
}
