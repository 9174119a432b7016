using System.Collections.Generic;
using System.Linq;
using Google2u;
using KidozSDK;
using UnityEngine;
using UnityEngine.UI;
using Zalmera;
using static SceneBuilder;

/// <summary>
/// The Game scene: every object that the game's scripts look up or bind, with blank art. Objects
/// are made in the order the scripts must start in (ParseManager before IAPManager).
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        new GameObject("EventsManager").AddComponent<EventsManager>();
        Node<SoundManager>(null, "SoundManager");
        BuildSpritePool();
        Transform prefabs = Node(null, "Prefabs", false).transform;
        Pool pool = Node(null, "Pool").AddComponent<Pool>();
        Node<ParseManager>(null, "ParseManager");
        IAPManager iap = Node<IAPManager>(null, "IAPManager");
        Node<UnityAdsHandler>(null, "UnityAdsHandler");
        Node<Appsflyer>(null, "Appsflyer");
        Node<KidozInit>(null, "KidozInit");

        Transform canvas = Node(null, "Canvas").transform;
        GameManager gm = canvas.gameObject.AddComponent<GameManager>();
        BuildSlides(gm, canvas);
        BuildToolbar(gm, canvas);
        BuildPopups(gm, iap, canvas);
        AutoWire(gm);
        Click(Node(canvas, "HomeButton").transform, gm, "SetActiveHome");
        Click(Node(canvas, "AlbumButton").transform, gm, "SetActiveAlbum");
        Click(Node(canvas, "StickersButton").transform, gm, "SetActiveStickers");
        Click(Node(canvas, "SettingsButton").transform, gm, "ShowSettings");
        Click(Node(canvas, "FacebookButton").transform, gm, "LinkToFacebookPage");
        Click(Node(canvas, "InviteButton").transform, gm, "ShowInviteFacebookPopup");
        Node<FriendsFacebook>(canvas, "FriendsFacebook");

        BuildPrefabs(pool, prefabs);
        BuildCrossPromo(prefabs, Get<Transform>(gm.CrossPromoPopupWdn.GetComponent<AnimatePopup>(), "Popup"));
    }

    private static void BuildSpritePool()
    {
        SpritePool spritePool = Node<SpritePool>(null, "SpritePool");
        IEnumerable<string> resources = Stickers.Instance.Rows.Skip(1).Select(r => r._Resource)
            .Concat(AlbumPages.Instance.Rows.Select(r => r._Resource));
        spritePool.Sprites = resources.Select(r => r.Substring(r.LastIndexOf('\\') + 1)).Distinct()
            .Select(BlankSprite).ToArray();
    }

    // The three main slides: home, album and stickers.
    private static void BuildSlides(GameManager gm, Transform canvas)
    {
        MainMenuScrolling slides = Node<MainMenuScrolling>(canvas, "MainMenuPages");
        gm.MainMenuPages = slides;
        Transform content = Get<Transform>(slides, "contentElements");
        Transform home = Node(content, "Home").transform;
        Transform album = Node(content, "Album").transform;
        Transform stickers = Node(content, "Stickers").transform;
        Set(slides, "elements", new List<Transform> { home, album, stickers });

        HomeTabButtons homeTab = Node<HomeTabButtons>(home, "HomeTabButtons");
        gm.HomeTabButtons = homeTab;
        BuildPacket(gm, homeTab, "FreePacket", TypeStickers.rowIds.Id_Free);
        BuildPacket(gm, homeTab, "CommonPacket", TypeStickers.rowIds.Id_Common);
        BuildPacket(gm, homeTab, "UncommonPacket", TypeStickers.rowIds.Id_Uncommon);
        BuildPacket(gm, homeTab, "RarePacket", TypeStickers.rowIds.Id_Rare);
        Get<MoveObject>(homeTab, "RarePacket").transform.localPosition = new Vector3(400f, 0f, 0f);
        Get<Transform>(homeTab, "PointTopMax").localPosition = new Vector3(0f, 600f, 0f);
        Get<Transform>(homeTab, "PointTopMin").localPosition = new Vector3(0f, 300f, 0f);
        Click(Get<MoveObject>(homeTab, "EnterStickerCodeBtn"), gm, "ShowGetStickerFromGalleryPopupWnd");
        Click(Get<MoveObject>(homeTab, "GetFreePacketBtn"), gm, "ShowUnityAdsVideo");
        Click(Get<MoveObject>(homeTab, "GetBuyPacketBtn"), gm, "ShowShopPopup");
        Click(Get<MoveObject>(homeTab, "MoreGamesBtn"), gm, "ShowCrossPromo");
        Set(homeTab, "BtnEnterStickerCodeBtn", Get<MoveObject>(homeTab, "EnterStickerCodeBtn").GetComponent<Button>());
        gm.TimeForNextFreeStickers = Node<Text>(Get<MoveObject>(homeTab, "FreeStickersAfterTime").transform, "TimeForNextFreeStickers");
        Click(home, "FreeGamesButton", gm, "ShowFreeGames");

        MainMenuScrollView albumView = Node<MainMenuScrollView>(album, "AlbumPageScrollView");
        gm.AlbumPageScrollView = albumView;
        ScrollRect scroll = Get<ScrollRect>(albumView, "listScrollView");
        scroll.content = Node(scroll.transform, "Content").GetComponent<RectTransform>();
        gm.ContentPages = scroll.content;
        // A finger on the pages: down and up tell the view a swipe starts and ends.
        UnityEngine.EventSystems.EventTrigger swipe = scroll.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        foreach (bool down in new[] { true, false })
        {
            UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = down ? UnityEngine.EventSystems.EventTriggerType.PointerDown : UnityEngine.EventSystems.EventTriggerType.PointerUp };
            entry.callback.AddPersistentListener(albumView, "set_ActiveMouse", down);
            swipe.triggers.Add(entry);
        }
        foreach (AlbumPages.rowIds pageId in System.Enum.GetValues(typeof(AlbumPages.rowIds)))
        {
            BuildPage(scroll.content, pageId);
        }

        StickersTabButtons tabButtons = Node<StickersTabButtons>(stickers, "StickersTabButtons");
        gm.stickersTabButtons = tabButtons;
        Click(Get<Button>(tabButtons, "AllButton"), tabButtons, "OnClickAllButton");
        Click(Get<Button>(tabButtons, "StickButton"), tabButtons, "OnClickStickButton");
        Click(Get<Button>(tabButtons, "SellButton"), tabButtons, "OnClickSellButton");
        Click(Get<GameObject>(tabButtons, "StickButtonDisabled").transform, gm, "ShowNoStikersForStickPopup");
        gm.ContentStickersForStickersTab = Node(stickers, "ContentStickersForStickersTab").transform;
    }

    private static void BuildPacket(GameManager gm, HomeTabButtons homeTab, string field, TypeStickers.rowIds type)
    {
        MoveObject move = Node<MoveObject>(homeTab.transform, field);
        PacketStickers packet = move.gameObject.AddComponent<PacketStickers>();
        Set(packet, "TypeSticker", type);
        Set(packet, "Object", move);
        Click(move, packet, "ClickPacket");
        Set(homeTab, field, move);
    }

    // One album page with a template sticker for each of its stickers in the Stickers table.
    private static void BuildPage(Transform content, AlbumPages.rowIds pageId)
    {
        PageController page = Node<PageController>(content, pageId.ToString());
        page.IdPage = pageId;
        List<StickerController> templates = new List<StickerController>();
        Transform stickers = Get<Transform>(page, "ParentStickers");
        foreach (Stickers.rowIds id in System.Enum.GetValues(typeof(Stickers.rowIds)))
        {
            if (id != Stickers.rowIds.Type && Stickers.Instance.GetRow(id)._AlbumId == pageId.ToString())
            {
                StickerController template = BuildSticker(stickers, id.ToString());
                template.ID = id;
                template.isTemplate = true;
                templates.Add(template);
            }
        }
        Set(page, "templateStickers", templates.ToArray());
    }

    private static StickerController BuildSticker(Transform parent, string name, bool active = true)
    {
        GameObject go = Node(parent, name, active);
        go.AddComponent<Image>();
        go.AddComponent<Shadow>();
        go.AddComponent<FluctuationSticker>();
        Node<Text>(go.transform, "Number");
        return go.AddComponent<StickerController>();
    }

    private static void BuildToolbar(GameManager gm, Transform canvas)
    {
        ToolbarController toolbar = Node<ToolbarController>(canvas, "ToolBar");
        gm.ToolBar = toolbar;
        Click(toolbar.transform, "ShowHideButton", toolbar, "ToolbatShowHide");
        Transform content = Get<Transform>(toolbar, "Content");
        foreach (AlbumPages.rowIds pageId in System.Enum.GetValues(typeof(AlbumPages.rowIds)))
        {
            GameObject go = Node(content, pageId.ToString());
            go.AddComponent<Button>();
            Node<Image>(go.transform, "Icon");
            Node<Image>(go.transform, "HaveStickers");
            Node<Text>(go.transform, "Title");
            Set(go.AddComponent<ToolBarButton>(), "IdPage", pageId);
        }
    }

    private static T Popup<T>(Transform canvas, string name) where T : Component
    {
        T popup = Node<T>(canvas, name, false);
        if (popup.GetComponent<AnimatePopup>() == null)
        {
            AutoWire(popup.gameObject.AddComponent<AnimatePopup>());
        }
        return popup;
    }

    // A message popup whose OK runs the popup's callback, then closes it.
    private static MessagePopup BuildMessagePopup(GameManager gm, Transform canvas, string name, string hide)
    {
        MessagePopup popup = Popup<MessagePopup>(canvas, name);
        Click(Get<Button>(popup, "ButtonOk"), popup, "ClickOk");
        Click(Get<Button>(popup, "ButtonOk"), gm, hide);
        return popup;
    }

    private static void BuildPopups(GameManager gm, IAPManager iap, Transform canvas)
    {
        gm.LoadingScreen = Node(canvas, "LoadingScreen");

        StickerInfo info = Popup<StickerInfo>(canvas, "SticketInfoPopupWdn");
        gm.SticketInfoPopupWdn = info;
        foreach (string button in new[] { "ButtonStick", "ButtonSendToFriend", "ButtonAscFriend", "ButtonSell" })
        {
            GameObject go = Get<GameObject>(info, button);
            go.AddComponent<MoveObject>().Content = go.transform;
        }
        Click(Get<GameObject>(info, "ButtonStick").transform, gm, "TranslateToAlbomPageForSticker");
        Click(Get<GameObject>(info, "ButtonSendToFriend").transform, info, "OnClickSend");
        Click(Get<GameObject>(info, "ButtonAscFriend").transform, info, "OnClickAsk");
        Transform sell = Get<GameObject>(info, "ButtonSell").transform;
        Click(sell, info, "OnClickSell");
        Node<Text>(sell, "Title");
        MenuButton sellButton = sell.gameObject.AddComponent<MenuButton>();
        Set(sellButton, "IsShowTitle", true);
        Set(info, "MButtonSell", sellButton);
        Click(info.transform, "CloseButton", gm, "HideSticketInfoPopup");

        SettingsPopup settings = Popup<SettingsPopup>(canvas, "SettingsPopupWdn");
        gm.SettingsPopupWdn = settings;
        Click(settings.transform, "PrivacyButton", settings, "OnClickPrivacy");
        Click(settings.transform, "TermsButton", settings, "OnClickTerms");
        Click(settings.transform, "ResetButton", gm, "ResetAllProgress");
        Click(settings.transform, "CloseButton", gm, "HideSettings");

        gm.MoreGamesPopupWdn = Popup<AnimatePopup>(canvas, "MoreGamesPopupWdn").gameObject;
        gm.ContentMoreGames = Node(gm.MoreGamesPopupWdn.transform, "ContentMoreGames").transform;
        gm.LoadingMoreGames = Node(gm.MoreGamesPopupWdn.transform, "LoadingMoreGames");
        Click(gm.MoreGamesPopupWdn.transform, "CloseButton", gm, "HideFreeGames");

        gm.CrossPromoPopupWdn = Popup<AnimatePopup>(canvas, "CrossPromoPopupWdn").gameObject;
        gm.CrossPromoPopupWdn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2000f, 2000f);
        Click(gm.CrossPromoPopupWdn.transform, "CloseButton", gm, "HideCrossPromo");

        gm.ShopPopupWdn = Popup<AnimatePopup>(canvas, "ShopPopupWdn").gameObject;
        string[] fields = { "Purchasing1", "Purchasing2", "Purchasing3" };
        Products[] products = { Products.id_small_set, Products.id_middle_pack, Products.id_big_pack };
        for (int i = 0; i < 3; i++)
        {
            Button buy = Click(gm.ShopPopupWdn.transform, "Buy" + products[i], iap, "BuyProductID", products[i].ToString().Replace('_', '.'));
            Set(iap, fields[i], Node<Text>(buy.transform, "Price"));
        }
        Click(gm.ShopPopupWdn.transform, "CloseButton", gm, "HideShopPopup");

        gm.CongratulationPopupWdn = Popup<CongratulationPopup>(canvas, "CongratulationPopupWdn");
        Click(Get<GameObject>(gm.CongratulationPopupWdn, "ExitButton").transform, gm, "HideCongratulationPopup");

        gm.RatePopupWdn = Popup<AnimatePopup>(canvas, "RatePopupWdn").gameObject;
        Click(gm.RatePopupWdn.transform, "RateButton", gm, "LinkToRate");
        Click(gm.RatePopupWdn.transform, "NeverButton", gm, "SetNotShowRate");
        Click(gm.RatePopupWdn.transform, "CloseButton", gm, "HideRatePopup");

        NewStickers newStickers = Popup<NewStickers>(canvas, "NewStickersPopupWdn");
        gm.NewStickersPopupWdn = newStickers;
        Set(newStickers, "placesForStickers", Enumerable.Range(0, 3).Select(i => Node(newStickers.transform, "Place" + i).transform).ToArray());
        Set(newStickers, "particlesForPlaces", Enumerable.Range(0, 3).Select(i => Node<ParticleSystem>(newStickers.transform, "Particles" + i)).ToArray());
        Click(newStickers.transform, "CloseButton", gm, "HideNewStickersPopup");

        TradeStickers trade = Popup<TradeStickers>(canvas, "TradeDuplicatedStikersPopupWnd");
        Get<Button>(trade, "NoBtn").transform.SetParent(Node(trade.transform, "NoGroup").transform, false);
        gm.TradeDuplicatedStikersPopupWnd = trade.gameObject;
        Click(Get<Button>(trade, "OkBtn"), trade, "ClickOk");
        Click(Get<Button>(trade, "NoBtn"), trade, "ClickNo");
        Click(Get<Button>(trade, "CloseBtn"), gm, "HideTradeDuplicatedStikersPopup");

        gm.MessagePopupWnd = BuildMessagePopup(gm, canvas, "MessagePopupWnd", "HideMessagePopup");
        gm.MessagePopupWhithCancelWnd = BuildMessagePopup(gm, canvas, "MessagePopupWhithCancelWnd", "HideMessagePopupWithCancel");
        Click(gm.MessagePopupWhithCancelWnd.transform, "CancelButton", gm, "HideMessagePopupWithCancel");
        gm.MessagePopupWhithNoWnd = BuildMessagePopup(gm, canvas, "MessagePopupWhithNoWnd", "HideMessagePopupWithNo");
        Click(gm.MessagePopupWhithNoWnd.transform, "NoButton", gm, "HideMessagePopupWithNo");

        gm.SellingStickersClosedPopupWnd = Popup<AnimatePopup>(canvas, "SellingStickersClosedPopupWnd").gameObject;
        Click(gm.SellingStickersClosedPopupWnd.transform, "CloseButton", gm, "HideSellingStickersClosedPopup");

        GetFromGallery fromGallery = Popup<GetFromGallery>(canvas, "GetStickerFromGalleryWnd");
        gm.GetStickerFromGalleryWnd = fromGallery.gameObject;
        Click(Get<Button>(fromGallery, "OkBtn"), fromGallery, "FromGallery");
        Click(fromGallery.transform, "CloseButton", gm, "HideGetStickerFromGalleryPopupWnd");

        gm.SendStickerToGalleryWnd = Popup<SendToGallery>(canvas, "SendStickerToGalleryWnd");
        Click(Get<Button>(gm.SendStickerToGalleryWnd, "SaveBtn"), gm.SendStickerToGalleryWnd, "SaveToGallery");
        Click(gm.SendStickerToGalleryWnd.transform, "CloseButton", gm, "HideSendStickerToGalleryPopupWnd");
    }

    // Prefabs are templates under an inactive holder: they wake only when instantiated.
    private static void BuildPrefabs(Pool pool, Transform prefabs)
    {
        pool.PrefabStickerContainer = Node<StickerContainer>(prefabs, "StickerContainer");
        pool.PrefabStickerController = BuildSticker(prefabs, "StickerController");
        pool.PrefabFriendButton = Node<FriendButton>(prefabs, "FriendButton");
        Click(pool.PrefabFriendButton, pool.PrefabFriendButton, "OnClick");
        pool.PrefabMoreGame = Node<MoreGame>(prefabs, "MoreGame");
        Click(pool.PrefabMoreGame, pool.PrefabMoreGame, "OnClick");
        List<RareSticker> rares = new List<RareSticker>();
        foreach (Stickers.rowIds id in System.Enum.GetValues(typeof(Stickers.rowIds)))
        {
            if (id != Stickers.rowIds.Type && Stickers.Instance.GetRow(id)._Type == GameManager.TYPE_RARE)
            {
                RareSticker rare = Node<RareSticker>(prefabs, "Rare_" + id);
                rare.StickerID = id;
                rares.Add(rare);
            }
        }
        pool.PrefabsRareStickers = rares.ToArray();
    }

    // The cross-promotion canvas with its screens and the parental gate, woken once built. The
    // cross-promo screen's scroll view with the two icon grids is the game's cross-promo popup.
    private static void BuildCrossPromo(Transform prefabs, Transform popup)
    {
        Node<ParseManagerMT>(null, "ParseManagerMT");
        GameObject root = Node(null, "UICanvasMainScene", false);
        UICanvasMainScene canvas = root.AddComponent<UICanvasMainScene>();
        Set(canvas, "crossPromoIconPrefab", Node<UIIconCrossPromo>(prefabs, "CrossPromoIcon"));
        UIScreenCrossPromo screen = Node(root.transform, "screenCrossPromo").AddComponent<UIScreenCrossPromo>();
        screen.scrollView = Node(popup, "ScrollView").GetComponent<RectTransform>();
        screen.scrollViewContainer = Node(screen.scrollView, "Container").GetComponent<RectTransform>();
        screen.scrollViewContainer.gameObject.AddComponent<VerticalLayoutGroup>();
        screen.topContentMT = Node(screen.scrollViewContainer, "topContentMT").GetComponent<RectTransform>();
        screen.topContentMLP = Node(screen.scrollViewContainer, "topContentMLP").GetComponent<RectTransform>();
        screen.bottomContentMT = Node<UIScreenCrossPromoBottomContent>(screen.scrollViewContainer, "bottomContentMT");
        screen.bottomContentMLP = Node<UIScreenCrossPromoBottomContent>(screen.scrollViewContainer, "bottomContentMLP");
        screen.bottomContentMT.gameObject.AddComponent<GridLayoutGroup>().constraintCount = 3;
        screen.bottomContentMLP.gameObject.AddComponent<GridLayoutGroup>().constraintCount = 3;
        screen.bottomContentMLP.type = UIScreenCrossPromoBottomContent.GameType.MY_LITTLE_PRINCESS;
        canvas.screenCrossPromo = screen;
        AutoWire(canvas);
        UIScreenParentalControl gate = Get<UIScreenParentalControl>(canvas, "screenParentalControl");
        UIMathBoard board = Get<UIMathBoard>(gate, "mathBoard");
        UITextButton[] answers = Enumerable.Range(0, 3).Select(i => Node<UITextButton>(board.transform, "Answer" + i)).ToArray();
        for (int i = 0; i < answers.Length; i++)
        {
            answers[i].uniqueID = "answer" + i;
        }
        Set(board, "txtBtnAnswers", answers);
        root.SetActive(true);
    }
}
