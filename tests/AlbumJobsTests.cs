using System.Collections.Generic;
using System.Linq;
using Google2u;
using UnityEngine;
using Xunit;

public class AlbumJobsTests : TestGame
{
    // The game up, with the first packs of the server synchronisation shown on the home tab
    // (tests run faster than real time: the synchronisation may end after the menu is up).
    private static GameManager StartWithFirstPacks()
    {
        GameManager gm = StartGame();
        RunUntil(() => ServerRows("AvailableStickers").Count == 1 && GameData.Instance.CountRarePackets == 1);
        gm.UpdateHomeButtons(true);
        Run(1f);
        return gm;
    }

    private static List<MoveObject> Packs(GameManager gm, string list)
    {
        return SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, list).Where(p => p.gameObject.activeSelf).ToList();
    }

    // The stickers that the new-stickers popup shows in its three places.
    private static List<StickerController> ShownNewStickers(GameManager gm)
    {
        return SceneBuilder.Get<Transform[]>(gm.NewStickersPopupWdn, "placesForStickers")
            .Select(p => p.GetComponentInChildren<StickerContainer>().Sticker).ToList();
    }

    [Fact]
    public void OpeningACommonPackShowsThreeNewStickers()
    {
        GameManager gm = StartWithFirstPacks();
        Click(Packs(gm, "CommonPackets")[0]);
        Run(0.5f);

        Assert.True(gm.NewStickersPopupWdn.gameObject.activeSelf);
        List<StickerController> shown = ShownNewStickers(gm);
        Assert.Equal(3, shown.Select(s => s.ID).Distinct().Count());
        Assert.Contains(shown, s => Stickers.Instance.GetRow(s.ID)._Type == GameManager.TYPE_COMMON);
        Assert.Equal(1, GameData.Instance.CountCommonPackets);
        Assert.Single(Packs(gm, "CommonPackets"));
        Assert.Contains(shown[1].ID.ToString(), PlayerPrefs.GetString("my.sticker.book_v_0.0.1"));
        List<string> ids = shown.Select(s => s.ID.ToString()).ToList();
        RunUntil(() => ids.All(id => ServerRows("AvailableStickers")[0]["Stickers"].ToString().Contains(id)));

        Click(Find("NewStickersPopupWdn").transform.Find("CloseButton"));
        Run(1.5f);
        Assert.False(gm.NewStickersPopupWdn.gameObject.activeSelf);
        Assert.All(SceneBuilder.Get<Transform[]>(gm.NewStickersPopupWdn, "placesForStickers"), p => Assert.Null(p.GetComponentInChildren<StickerContainer>()));
        Assert.Equal(3, gm.StickersContainers.Count);
        Assert.Single(Packs(gm, "CommonPackets"));
    }

    // Opens the first shown pack of the list and closes the popup; returns the rarities shown.
    private static List<string> OpenAndClose(GameManager gm, string list)
    {
        Click(Packs(gm, list)[0]);
        Run(0.5f);
        List<string> first = ShownNewStickers(gm).Select(s => Stickers.Instance.GetRow(s.ID)._Type).ToList();
        Click(gm.NewStickersPopupWdn.transform.Find("CloseButton"));
        Run(1.5f);
        return first;
    }

    [Fact]
    public void EachPackTypeOpensAndTheFifthPackAsksForARating()
    {
        GameManager gm = StartWithFirstPacks();
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 1, false);
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Free, 1, false);
        gm.UpdateHomeButtons(true);
        Run(1f);

        Assert.Contains(GameManager.TYPE_UNCOMMON, OpenAndClose(gm, "UncommonPackets"));
        Assert.Contains(GameManager.TYPE_RARE, OpenAndClose(gm, "RarePackets"));
        OpenAndClose(gm, "FreePackets");
        Assert.Equal(0, GameData.Instance.CountFreePackets + GameData.Instance.CountUncommonPackets + GameData.Instance.CountRarePackets);
        Assert.False(gm.RatePopupWdn.activeSelf);
        OpenAndClose(gm, "CommonPackets");
        Assert.False(gm.RatePopupWdn.activeSelf);
        OpenAndClose(gm, "CommonPackets");
        Assert.True(gm.RatePopupWdn.activeSelf);
        Assert.Equal(15, GameData.Instance.StickersAvailable.Values.Sum(d => d.Count));
    }

    [Fact]
    public void RateLinkOpensTheStorePageAndTheGameStopsAsking()
    {
        GameManager gm = StartWithFirstPacks();
        GameData.Instance.CountOpenPacket = 4;
        OpenAndClose(gm, "CommonPackets");
        Assert.True(gm.RatePopupWdn.activeSelf);

        Click(gm.RatePopupWdn.transform.Find("RateButton"));
        Run(1f);
        Assert.Contains(GameSettings.Instance.RateUrlGoogle, Engine.OpenedUrls);
        Click(gm.RatePopupWdn.transform.Find("CloseButton"));
        GameData.Instance.CountOpenPacket = 9;
        OpenAndClose(gm, "CommonPackets");
        Assert.False(gm.RatePopupWdn.activeSelf);
    }
}
