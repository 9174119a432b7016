/*
 * Drives the real game through its menus on a faster-than-real clock and checks packs, album and
 * stickers tab against the saved data, the on-screen texts and the server rows. Each test starts a
 * game, waits for the server synchronisation with StartWithFirstPacks, then clicks, drags or
 * swipes and lets time pass with Run so that animations and popups finish before asserting.
 * Helpers such as SavedGame must run before the game starts, since they write the saved state the
 * game loads. Pages, toolbar buttons and page counters are checked against each other: index i in
 * pages or buttons is page i+1 of "n/21".
 */
using System.Collections.Generic;
using System.Linq;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumJobsTests : TestGame
{
    // The game up, with the first packs of the server synchronisation shown on the home tab
    // (tests run faster than real time: the synchronisation may end after the menu is up).
    private static GameManager StartWithFirstPacks()
    {
        GameManager gm = StartGame();
        // Waits for one row in the server's AvailableStickers table and one rare pack in the game
        // data, so that the packs brought by the synchronisation are counted before the home
        // buttons are rebuilt.
        RunUntil(() => ServerRows("AvailableStickers").Count == 1 && GameData.Instance.CountRarePackets == 1);
        gm.UpdateHomeButtons(true);
        // Gives the home buttons a second to lay themselves out before a test clicks them.
        Run(1f);
        return gm;
    }

    private static List<MoveObject> Packs(GameManager gm, string list)
    {
        // Only active pack objects count; inactive entries in the list are not treated as shown
        // packs.
        return SceneBuilder.Get<List<MoveObject>>(gm.HomeTabButtons, list).Where(p => p.gameObject.activeSelf).ToList();
    }

    // The stickers that the new-stickers popup shows in its three places.
    private static List<StickerController> ShownNewStickers(GameManager gm)
    {
        // One sticker per place, read from the StickerContainer under it, in the order of the
        // places; a place with no container would throw here.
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
        // Three different IDs, so one pack never shows the same sticker twice.
        Assert.Equal(3, shown.Select(s => s.ID).Distinct().Count());
        Assert.Contains(shown, s => Stickers.Instance.GetRow(s.ID)._Type == GameManager.TYPE_COMMON);
        // One common pack is left both in the count and on the home tab after one is opened, so
        // the start had two.
        Assert.Equal(1, GameData.Instance.CountCommonPackets);
        Assert.Single(Packs(gm, "CommonPackets"));
        Assert.Contains(shown[1].ID.ToString(), PlayerPrefs.GetString("my.sticker.book_v_0.0.1"));
        List<string> ids = shown.Select(s => s.ID.ToString()).ToList();
        // Each of the three IDs must reach the Stickers field of the server row; RunUntil keeps
        // the clock going until the upload lands.
        RunUntil(() => ids.All(id => ServerRows("AvailableStickers")[0]["Stickers"].ToString().Contains(id)));

        Click(Find("NewStickersPopupWdn").transform.Find("CloseButton"));
        Run(1.5f);
        Assert.False(gm.NewStickersPopupWdn.gameObject.activeSelf);
        // Closing the popup takes the stickers out of their places again.
        Assert.All(SceneBuilder.Get<Transform[]>(gm.NewStickersPopupWdn, "placesForStickers"), p => Assert.Null(p.GetComponentInChildren<StickerContainer>()));
        Assert.Equal(3, gm.StickersContainers.Count);
        Assert.Single(Packs(gm, "CommonPackets"));
    }

    // Opens the first shown pack of the list and closes the popup; returns the rarities shown.
    private static List<string> OpenAndClose(GameManager gm, string list)
    {
        Click(Packs(gm, list)[0]);
        // Half a second lets the popup open before its stickers are read.
        Run(0.5f);
        List<string> first = ShownNewStickers(gm).Select(s => Stickers.Instance.GetRow(s.ID)._Type).ToList();
        Click(gm.NewStickersPopupWdn.transform.Find("CloseButton"));
        // The close needs more time than the open before the next pack can be clicked.
        Run(1.5f);
        return first;
    }

    [Fact]
    public void APackGivenBeyondTheShownOnesFliesIn()
    {
        GameManager gm = StartWithFirstPacks();
        // Tilt of the pack already shown, to compare after the new one arrives.
        Vector3 tilt = Packs(gm, "CommonPackets")[0].transform.localEulerAngles;
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Common, 1, false);
        gm.UpdateHomeButtons();
        Run(2f);
        List<MoveObject> packs = Packs(gm, "CommonPackets");
        // The two common packs of the start plus the one given make three shown.
        Assert.Equal(3, packs.Count);
        // The new pack is expected at another position than the first, not stacked on it.
        Assert.NotEqual(packs[0].Content.position, packs[2].Content.position);
        // The new pack takes its own tilt; the shown one keeps its.
        Assert.Equal(tilt, packs[0].transform.localEulerAngles);
    }

    [Fact]
    public void EachPackTypeOpensAndTheFifthPackAsksForARating()
    {
        GameManager gm = StartWithFirstPacks();
        // The rare pack comes from the synchronisation; these two make one pack of each of the
        // four types.
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 1, false);
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Free, 1, false);
        gm.UpdateHomeButtons(true);
        Run(1f);

        Assert.Contains(GameManager.TYPE_UNCOMMON, OpenAndClose(gm, "UncommonPackets"));
        Assert.Contains(GameManager.TYPE_RARE, OpenAndClose(gm, "RarePackets"));
        OpenAndClose(gm, "FreePackets");
        // Each special pack was opened once, so uncommon, free and rare counts are all back to
        // zero.
        Assert.Equal(0, GameData.Instance.CountFreePackets + GameData.Instance.CountUncommonPackets + GameData.Instance.CountRarePackets);
        // Three packs opened so far, then a fourth: no rating popup yet; only the fifth opening
        // shows it.
        Assert.False(gm.RatePopupWdn.activeSelf);
        OpenAndClose(gm, "CommonPackets");
        Assert.False(gm.RatePopupWdn.activeSelf);
        OpenAndClose(gm, "CommonPackets");
        Assert.True(gm.RatePopupWdn.activeSelf);
        // Five packs of three stickers each: 5 × 3 = 15 stickers held in all.
        Assert.Equal(15, GameData.Instance.StickersAvailable.Values.Sum(d => d.Count));
    }

    [Fact]
    public void RateLinkOpensTheStorePageAndTheGameStopsAsking()
    {
        GameManager gm = StartWithFirstPacks();
        // Four packs counted as opened, so the next opening is the fifth, which asks for a rating.
        GameData.Instance.CountOpenPacket = 4;
        OpenAndClose(gm, "CommonPackets");
        Assert.True(gm.RatePopupWdn.activeSelf);

        Click(gm.RatePopupWdn.transform.Find("RateButton"));
        Run(1f);
        // The rate button must open the Google store link, which the engine records in OpenedUrls.
        Assert.Contains(GameSettings.Instance.RateUrlGoogle, Engine.OpenedUrls);
        Click(gm.RatePopupWdn.transform.Find("CloseButton"));
        // Nine opened, so the next one is the tenth; after the rate link was used, the popup must
        // stay hidden.
        GameData.Instance.CountOpenPacket = 9;
        OpenAndClose(gm, "CommonPackets");
        Assert.False(gm.RatePopupWdn.activeSelf);
    }

    // The player drags the sticker and lets it go at the given place.
    private static void Drag(StickerController sticker, Vector3 to)
    {
        // A pointer event with no event system behind it, enough for the sticker's drag handlers.
        UnityEngine.EventSystems.PointerEventData ped = new UnityEngine.EventSystems.PointerEventData(null);
        sticker.OnBeginDrag(ped);
        // Only x and y of the target are used as the pointer position; begin, drag and end are
        // called in that order.
        ped.position = new Vector2(to.x, to.y);
        sticker.OnDrag(ped);
        sticker.OnEndDrag(ped);
        // Time for the sticker to fly to its place or back before the caller asserts.
        Run(1.5f);
    }

    [Fact]
    public void GluingANewStickerLandsItOnItsPlace()
    {
        GameManager gm = StartWithFirstPacks();
        // Opening a pack is what gives the player stickers to glue.
        OpenAndClose(gm, "CommonPackets");
        Click(Find("AlbumButton").transform);
        Run(1f);
        StickerController sticker = gm.availableStickers.Values.First();
        Stickers.rowIds id = sticker.ID;
        StickerController place = gm.GetPlacementSticker(id);
        // The place starts as a template, the empty outline of the sticker.
        Assert.True(place.IsTemplate);

        // The toolbar gives 1-based page numbers and ChangeCurrentPageInPages takes a 0-based
        // index: page 13 gives index 12, the same shift as "13/21" and pages[12] below.
        gm.ChangeCurrentPageInPages(gm.ToolBar.GetNumberPage(gm.GetAlbumIdForSticker(id)) - 1);
        Run(1.5f);
        Drag(sticker, place.transform.position);

        Assert.Equal("1/183 Stickers", gm.CountStickers.text);
        // 1/183 ≈ 0.00546, compared to 4 decimals.
        Assert.Equal(1f / 183f, gm.ProgressStickers.fillAmount, 4);
        Assert.False(place.IsTemplate);
        Assert.False(GameData.Instance.StickersAvailable[id].IsStick);
        Assert.False(sticker.gameObject.activeInHierarchy);
        // The glued count must also reach the server row.
        RunUntil(() => ServerRows("AvailableStickers")[0]["CountSticked"].ToObject<int>() == 1);
    }

    // A saved game: the given stickers glued, and one new sticker waiting to be glued.
    private static void SavedGame(IEnumerable<Stickers.rowIds> glued, Stickers.rowIds toGlue)
    {
        foreach (Stickers.rowIds id in glued)
        {
            // A glued sticker is stored with count 0 and both flags false.
            GameData.Instance.StickersAvailable[id] = new StickerData(id.ToString(), 0, false, false);
        }
        // The sticker to glue has count 1 and both flags true.
        GameData.Instance.StickersAvailable[toGlue] = new StickerData(toGlue.ToString(), 1, true, true);
        // Saved before the game starts so the started game reads this state.
        GameData.Instance.Save();
    }

    private static IEnumerable<Stickers.rowIds> AllStickers()
    {
        // Every member of Stickers.rowIds except Type; gluing all of them fills the album, as the
        // crown test's "183/183" shows.
        return System.Enum.GetValues(typeof(Stickers.rowIds)).Cast<Stickers.rowIds>().Where(id => id != Stickers.rowIds.Type);
    }

    [Fact]
    public void TheLastStickerOfAPageGivesAnUncommonOrRarePack()
    {
        // Every beach sticker but beach8 is glued, so the page has 7 of 8 before the drop.
        SavedGame(AllStickers().Where(id => id.ToString().StartsWith("Id_beach") && id != Stickers.rowIds.Id_beach8), Stickers.rowIds.Id_beach8);
        GameManager gm = StartWithFirstPacks();
        Click(Find("AlbumButton").transform);
        Run(1f);
        StickerController sticker = gm.availableStickers[Stickers.rowIds.Id_beach8];
        StickerController place = gm.GetPlacementSticker(Stickers.rowIds.Id_beach8);
        Vector3 start = sticker.transform.position;

        // A drop 500 units to the right of the place misses it: the sticker returns to its start
        // and nothing is glued.
        Drag(sticker, place.transform.position + new Vector3(500f, 0f, 0f));
        Assert.Equal(start, sticker.transform.position);
        Assert.True(place.IsTemplate);
        Assert.Equal("7/183 Stickers", gm.CountStickers.text);

        Drag(sticker, place.transform.position);
        Assert.Equal("8/183 Stickers", gm.CountStickers.text);
        Assert.True(gm.CongratulationPopupWdn.gameObject.activeSelf);
        Assert.True(Find("ContenForPage").activeSelf);
        // The rare pack from the synchronisation plus the one from the finished page: 1 + 1 = 2.
        Assert.Equal(2, GameData.Instance.CountUncommonPackets + GameData.Instance.CountRarePackets);
        // A full page is not a full album, so no crown.
        Assert.False(gm.Crown.activeSelf);
    }

    [Fact]
    public void AStickerWithoutItsWobbleGluesToo()
    {
        // The scene is built as usual, then the pool's sticker prefab is replaced by a node with
        // only an Image, a Shadow, a Number text and the StickerController, so stickers made from
        // the pool carry nothing else.
        Engine.RegisterScene("Game", () =>
        {
            GameScene.Build();
            Pool pool = Object.FindObjectOfType<Pool>();
            GameObject bare = SceneBuilder.Node(pool.PrefabStickerController.transform.parent, "StickerController");
            bare.AddComponent<Image>();
            bare.AddComponent<Shadow>();
            SceneBuilder.Node<Text>(bare.transform, "Number");
            pool.PrefabStickerController = bare.AddComponent<StickerController>();
        });
        SavedGame(new Stickers.rowIds[0], Stickers.rowIds.Id_beauty1);
        GameManager gm = StartWithFirstPacks();
        Click(Find("AlbumButton").transform);
        Run(1f);

        Drag(gm.availableStickers[Stickers.rowIds.Id_beauty1], gm.GetPlacementSticker(Stickers.rowIds.Id_beauty1).transform.position);
        Assert.Equal("1/183 Stickers", gm.CountStickers.text);
        Assert.False(gm.GetPlacementSticker(Stickers.rowIds.Id_beauty1).IsTemplate);
    }

    [Fact]
    public void GluingAllWithNoPacksLeftGivesTwoCommonPacks()
    {
        SavedGame(new Stickers.rowIds[0], Stickers.rowIds.Id_beauty1);
        GameManager gm = StartWithFirstPacks();
        // With no common or rare packs left, gluing the last waiting sticker leaves the player
        // with nothing to open.
        GameData.Instance.CountCommonPackets = 0;
        GameData.Instance.CountRarePackets = 0;
        Click(Find("AlbumButton").transform);
        Run(1f);

        Drag(gm.availableStickers[Stickers.rowIds.Id_beauty1], gm.GetPlacementSticker(Stickers.rowIds.Id_beauty1).transform.position);
        Assert.True(Find("ContenForSpentAll").activeSelf);
        // The spent-all screen gives two common packs, which must both show on the home tab after
        // Exit.
        Assert.Equal(2, GameData.Instance.CountCommonPackets);
        Click(Find("ExitButton").transform);
        Run(1f);
        Assert.Equal(2, Packs(gm, "CommonPackets").Count);
    }

    [Fact]
    public void GluingTheLastStickerOfTheAlbumShowsTheCrown()
    {
        SavedGame(AllStickers().Where(id => id != Stickers.rowIds.Id_beach8), Stickers.rowIds.Id_beach8);
        GameManager gm = StartWithFirstPacks();
        // The crown stays hidden while one sticker is still missing.
        Assert.False(gm.Crown.activeSelf);
        Click(Find("AlbumButton").transform);
        Run(1f);

        Drag(gm.availableStickers[Stickers.rowIds.Id_beach8], gm.GetPlacementSticker(Stickers.rowIds.Id_beach8).transform.position);
        Assert.Equal("183/183 Stickers", gm.CountStickers.text);
        Assert.True(gm.Crown.activeSelf);
        Assert.True(Find("ContenForFullAlbum").activeSelf);
    }

    // A finger on the album pages drags them by the given part of the strip and lets go.
    private static void Swipe(GameManager gm, float by)
    {
        ScrollRect scroll = SceneBuilder.Get<ScrollRect>(gm.AlbumPageScrollView, "listScrollView");
        UnityEngine.EventSystems.EventTrigger finger = scroll.GetComponent<UnityEngine.EventSystems.EventTrigger>();
        // Pointer down, then the scroll is moved by part of its 0 to 1 range, then pointer up;
        // with by = 0 this is a tap.
        finger.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
        scroll.horizontalNormalizedPosition += by;
        finger.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
        // Time for the pages to snap after the finger lets go.
        Run(1.5f);
    }

    [Fact]
    public void BrowsingTheAlbumTurnsPagesAndFlagsPagesToGlue()
    {
        SavedGame(new Stickers.rowIds[0], Stickers.rowIds.Id_hotel1);
        GameManager gm = StartWithFirstPacks();
        Click(Find("AlbumButton").transform);
        Run(1f);
        Text counter = SceneBuilder.Get<Text>(gm.ToolBar, "countPage");
        PageController[] pages = gm.ContentPages.GetComponentsInChildren<PageController>(true);

        Click(SceneBuilder.Get<Button>(gm.AlbumPageScrollView, "buttonRight"));
        Run(1.5f);
        // The right button turns from page 1 to page 2.
        Assert.Equal("2/21", counter.text);
        // A tap on the pages with no drag turns none.
        Swipe(gm, 0f);
        Assert.Equal("2/21", counter.text);
        Click(SceneBuilder.Get<Button>(gm.AlbumPageScrollView, "buttonRight"));
        Run(1.5f);
        Click(SceneBuilder.Get<Button>(gm.AlbumPageScrollView, "buttonLeft"));
        Run(1.5f);
        // Right then left ends on the page it started from.
        Assert.Equal("2/21", counter.text);

        // A drag of 0.3 of the strip turns one page: page 3, which is pages[2].
        Swipe(gm, 0.3f);
        Assert.Equal("3/21", counter.text);
        Assert.True(pages[2].gameObject.activeSelf);

        GameObject toolbarContent = SceneBuilder.Get<Transform>(gm.ToolBar, "Content").gameObject;
        // The toolbar's page list starts closed.
        Assert.False(toolbarContent.activeSelf);
        Click(gm.ToolBar.transform.Find("ShowHideButton"));
        Run(0.5f);
        // The arrow turns forwards through its 180 degrees.
        Assert.InRange(SceneBuilder.Get<RotateObject>(gm.ToolBar, "arrowRotate").transform.localEulerAngles.z, 1f, 179f);
        Run(0.5f);
        Assert.True(toolbarContent.activeSelf);
        // Button 12 is the hotel page, page 13; it is flagged because Id_hotel1 waits to be glued,
        // and button 11 is not.
        ToolBarButton hotel = gm.ToolBar.GetButtons()[12];
        Assert.True(hotel.transform.Find("HaveStickers").gameObject.activeSelf);
        Assert.True(SceneBuilder.Get<GameObject>(gm.ToolBar, "FlagNewStickers").activeSelf);
        Assert.False(gm.ToolBar.GetButtons()[11].transform.Find("HaveStickers").gameObject.activeSelf);
        Click(hotel);
        Run(1.5f);
        // Clicking a toolbar button jumps straight to its page, hides the page left and closes the
        // toolbar.
        Assert.Equal("13/21", counter.text);
        Assert.True(pages[12].gameObject.activeSelf);
        Assert.False(pages[2].gameObject.activeSelf);
        Assert.False(toolbarContent.activeSelf);
    }

    [Fact]
    public void AlbumStaysBrowsableAfterCutTurnsOverscrollAndOnTwoPages()
    {
        GameManager gm = StartWithFirstPacks();
        Click(Find("AlbumButton").transform);
        Run(1f);
        Text counter = SceneBuilder.Get<Text>(gm.ToolBar, "countPage");
        Button right = SceneBuilder.Get<Button>(gm.AlbumPageScrollView, "buttonRight");
        // The tab already shown is shown again, not hidden.
        gm.MainMenuPages.ForceNumberSlide(1);
        Run(1.5f);
        Assert.True(gm.AlbumPageScrollView.gameObject.activeInHierarchy);

        // A turn cut short by a jump to the first page, then by the album being hidden.
        Click(right);
        // 0.3 seconds is shorter than a turn, so the jump to the first page cuts it mid-way.
        Run(0.3f);
        gm.AlbumPageScrollView.SetFirstElement();
        Run(1.5f);
        Click(right);
        Run(1.5f);
        Assert.Equal("2/21", counter.text);
        Click(right);
        Run(0.3f);
        gm.AlbumPageScrollView.gameObject.SetActive(false);
        gm.AlbumPageScrollView.gameObject.SetActive(true);
        Click(right);
        Run(1.5f);
        // From page 2, the turn cut by hiding still counts, then one more: 2 + 1 + 1 = 4.
        Assert.Equal("4/21", counter.text);

        // A swipe past the end of the last page stays on it.
        gm.ChangeCurrentPageInPages(20);
        Run(1.5f);
        Swipe(gm, 0.3f);
        Assert.Equal("21/21", counter.text);
        // On the last page the right button is disabled.
        Assert.False(right.interactable);

        // An album of two pages starts on the first with the way on open.
        gm.AlbumPageScrollView.SetFirstElement();
        foreach (PageController page in gm.ContentPages.GetComponentsInChildren<PageController>(true).Skip(2))
        {
            Object.Destroy(page.gameObject);
        }
        // A short run before ReInit so the destroyed pages are gone when it sets up again.
        Run(0.1f);
        gm.AlbumPageScrollView.ReInit();
        // With two pages, the first page still has a next one, so the right button is enabled.
        Assert.True(right.interactable);
    }

    private static List<Stickers.rowIds> ShownInStickersTab(GameManager gm)
    {
        // Sorted by ID so the comparison ignores the order of the tab's layout.
        return gm.ContentStickersForStickersTab.GetComponentsInChildren<StickerContainer>().Select(c => c.Sticker.ID).OrderBy(id => id).ToList();
    }

    [Fact]
    public void StickersTabFiltersAllToGlueAndForSale()
    {
        // Id_beach3 glued with one spare, Id_beach2 to glue, Id_beach1 held five times without
        // being glued.
        SavedGame(new[] { Stickers.rowIds.Id_beach3 }, Stickers.rowIds.Id_beach2);
        GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach3].Count = 1;
        GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach1] = new StickerData("Id_beach1", 5, false, false);
        GameData.Instance.Save();
        GameManager gm = StartWithFirstPacks();
        StickersTabButtons tab = gm.stickersTabButtons;

        Click(Find("StickersButton").transform);
        Run(2f);
        // Main page 2 is the stickers tab.
        Assert.Equal(2, gm.GetCurrentMainPage());
        Assert.Equal(new[] { Stickers.rowIds.Id_beach1, Stickers.rowIds.Id_beach2, Stickers.rowIds.Id_beach3 }, ShownInStickersTab(gm));
        Click(SceneBuilder.Get<Button>(tab, "StickButton"));
        Run(2f);
        // The stick filter shows only the sticker waiting to be glued.
        Assert.Equal(new[] { Stickers.rowIds.Id_beach2 }, ShownInStickersTab(gm));
        Assert.True(tab.IsActiveStick);
        Click(SceneBuilder.Get<Button>(tab, "SellButton"));
        Run(2f);
        // The sale filter shows Id_beach1 but not the glued Id_beach3 with its single spare.
        Assert.Equal(new[] { Stickers.rowIds.Id_beach1 }, ShownInStickersTab(gm));
        Click(SceneBuilder.Get<Button>(tab, "AllButton"));
        Run(2f);
        Assert.Equal(3, ShownInStickersTab(gm).Count);
        Assert.True(tab.IsActiveAll);
    }

    private static StickerController InStickersTab(GameManager gm, Stickers.rowIds id)
    {
        // First throws if the sticker is not shown in the tab.
        return gm.ContentStickersForStickersTab.GetComponentsInChildren<StickerContainer>().First(c => c.Sticker.ID == id).Sticker;
    }

    private static string InfoText(GameManager gm, string field)
    {
        return SceneBuilder.Get<Text>(gm.SticketInfoPopupWdn, field).text;
    }

    [Fact]
    public void StickerInfoTellsAboutTheStickerAndTurnsToItsPage()
    {
        SavedGame(new Stickers.rowIds[0], Stickers.rowIds.Id_hotel1);
        GameManager gm = StartWithFirstPacks();
        Click(Find("StickersButton").transform);
        Run(2f);

        Click(InStickersTab(gm, Stickers.rowIds.Id_hotel1));
        Run(1f);
        StickersRow row = Stickers.Instance.GetRow(Stickers.rowIds.Id_hotel1);
        Assert.True(gm.SticketInfoPopupWdn.gameObject.activeSelf);
        Assert.Equal("#" + row._Number, InfoText(gm, "Number"));
        Assert.Equal(row._Name, InfoText(gm, "NameSticker"));
        // The category text comes from the hotel page, matching the toolbar's hotel button.
        Assert.Equal("Hotel", InfoText(gm, "NameCategorie"));
        // Nothing glued yet and one held.
        Assert.Equal("(0 glued, 1 left)", InfoText(gm, "OtherInfo"));
        // The common marker is shown exactly when the row's type is common.
        Assert.Equal(row._Type == GameManager.TYPE_COMMON, SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "TypeCommon").activeSelf);

        Click(SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "ButtonStick").transform);
        Run(2f);
        Assert.False(gm.SticketInfoPopupWdn.gameObject.activeSelf);
        // The stick button leaves the stickers tab for the album (main page 1) on the sticker's
        // page, 13 of 21.
        Assert.Equal(1, gm.GetCurrentMainPage());
        Assert.Equal("13/21", SceneBuilder.Get<Text>(gm.ToolBar, "countPage").text);
        Assert.True(gm.ContentPages.GetComponentsInChildren<PageController>(true)[12].gameObject.activeSelf);
    }

    [Fact]
    public void StickerInfoOfAGluedStickerClosesBackIntoItsPlace()
    {
        SavedGame(new[] { Stickers.rowIds.Id_beach6 }, Stickers.rowIds.Id_hotel1);
        // Id_beach6 is glued and two more are held, giving "(1 glued, 2 left)".
        GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach6].Count = 2;
        GameData.Instance.Save();
        GameManager gm = StartWithFirstPacks();
        Click(Find("StickersButton").transform);
        Run(2f);
        StickerController sticker = InStickersTab(gm, Stickers.rowIds.Id_beach6);
        Transform container = sticker.transform.parent;

        Click(sticker);
        Run(1f);
        Assert.Equal("(1 glued, 2 left)", InfoText(gm, "OtherInfo"));
        // Id_beach6 is expected to be rare; as it is already glued there is no stick button.
        Assert.True(SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "TypeRare").activeSelf);
        Assert.False(SceneBuilder.Get<GameObject>(gm.SticketInfoPopupWdn, "ButtonStick").activeSelf);
        // While the popup is open the sticker is moved out of its container; closing puts it back
        // into the same one.
        Assert.NotEqual(container, sticker.transform.parent);

        Click(gm.SticketInfoPopupWdn.transform.Find("CloseButton"));
        Run(1.5f);
        Assert.False(gm.SticketInfoPopupWdn.gameObject.activeSelf);
        Assert.Equal(container, sticker.transform.parent);
    }
}
