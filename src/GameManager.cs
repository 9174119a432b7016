using Google2u;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Events;

#if UNITY_ANDROID
using Stores;
#else
using UnityEngine.Purchasing;
#endif

using Firebase.Analytics;
using Firebase.Messaging;

using Zalmera;

public class GameManager : MonoBehaviour
{
    public const string TYPE_RARE = "Rare";
    public const string TYPE_UNCOMMON = "Uncommon";
    public const string TYPE_COMMON = "Common";

    public const int COUNT_COMMON_FOR_SELL = 5;
    public const int COUNT_UNCOMMON_FOR_SELL = 4;
    public const int COUNT_RARE_FOR_SELL = 3;

    public const string ASK_MESSAGE = "Asking {0} for 1x \"{1}\"...";
    public const string ASK_MESSAGE2 = "Done! You asked {0} for 1x \"{1}\"!";

    public const string SEND_MESSAGE = "Do you really want to send 1x \"{0}\" to {1}?";
    public const string SEND_MESSAGE2 = "Your sticker was sent successfully!";

    public Transform ContentPages;
    public Transform ContentStickersForStickersTab;
    public MainMenuScrollView AlbumPageScrollView;
    public MainMenuScrolling MainMenuPages;
    public GameObject LoadingScreen;
    public StickerInfo SticketInfoPopupWdn;
    public SettingsPopup SettingsPopupWdn;
    public GameObject MoreGamesPopupWdn;
    public GameObject CrossPromoPopupWdn;
    public GameObject ShopPopupWdn;
    public CongratulationPopup CongratulationPopupWdn;
    public GameObject RatePopupWdn;
    public NewStickers NewStickersPopupWdn;
    public GameObject TradeDuplicatedStikersPopupWnd;
    public MessagePopup MessagePopupWnd;
    public MessagePopup MessagePopupWhithCancelWnd;
    public MessagePopup MessagePopupWhithNoWnd;
    public GameObject LoadingMoreGames;
    public GameObject SellingStickersClosedPopupWnd;

    public GameObject GetStickerFromGalleryWnd;
    public SendToGallery SendStickerToGalleryWnd;

    public ToolbarController ToolBar;

    public Transform CenterPointForStickers;
    public Transform CenterPoint;
    public Transform PointForStartStickers;
    public float TimeInitMoveStikers = 0.5f;
    public float OffsetTimeInitMoveStikers = 0.05f;
    public const int COUNT_STICKERS_FOR_OFFSET_ANIMATION = 15;

    public Text CountStickers;
    public Image ProgressStickers;
    public StickersTabButtons stickersTabButtons;

    public Text TimeForNextFreeStickers;

    public HomeTabButtons HomeTabButtons;

    public GameObject HaveNewMessages;

    public GameObject Crown;

    public Transform ContentMoreGames;

    public ParticleSystem ParticlesSticked;

    private static bool isLoadAlbomPages = false;

    [NonSerialized]
    public Dictionary<Stickers.rowIds, StickerController> PlacementStickersDict = new Dictionary<Stickers.rowIds, StickerController>();
    [NonSerialized]
    public Dictionary<AlbumPages.rowIds, PageController> Pages = new Dictionary<AlbumPages.rowIds, PageController>();
    [NonSerialized]
    public Dictionary<Stickers.rowIds, StickerController> availableStickers = new Dictionary<Stickers.rowIds, StickerController>();
    [NonSerialized]
    public List<StickerContainer> StickersContainers = new List<StickerContainer>();

    IList<int> CommonStickersNum = new List<int>();
    IList<int> UnCommonStickersNum = new List<int>();
    IList<int> RareStickersNum = new List<int>();

    private static GameManager _instance;
    private string selectedFbId;
    private StickerController selectedSticker;
    private Transform selectedParent;
    private AnimatePopup apSticketInfoPopupWdn;
    private AnimatePopup apSettingsPopupWdn;
    private AnimatePopup apMoreGamesPopupWdn;
    private AnimatePopup apCrossPromoPopupWdn;
    private AnimatePopup apShopPopupWdn;
    private AnimatePopup apCongratulationPopupWdn;
    private AnimatePopup apRatePopupWdn;
    private AnimatePopup apTradeDuplicatedStikersPopupWnd;
    private AnimatePopup apNewStickersPopupWdn;
    private AnimatePopup apMessagePopupWnd;
    private AnimatePopup apMessagePopupWhithCancelWnd;
    private AnimatePopup apSellingStickersClosedWnd;
    private AnimatePopup apMessagePopupWhithNoWnd;

    private AnimatePopup apGetStickerFromGalleryWnd;
    private AnimatePopup apSendStickerToGalleryWnd;

    private float prevSeconds;
    private IDictionary<GameObject, Action> listPopup = new Dictionary<GameObject, Action>();

    private Dictionary<Stickers.rowIds, StickerData> newStickersAvailable;
    private bool isNeedSave;

    [NonSerialized]
    public bool IsNeedSaveGameData;
    [NonSerialized]
    public bool isConnected = false;
    [NonSerialized]
    public bool isWaitParse = false;
    [NonSerialized]
    public bool isAllInited = false;
    [NonSerialized]
    public bool IsHaveForSell = false;
    [NonSerialized]
    public bool IsHaveForStick = false;

    private Ping ping;
    private bool isInternet = false;

    private float nextTimeForAds;

    public DateTime currentTime;
    public DateTime endTime;

    Vector3 selectedPos;

    List<StickerContainer> newContainers;
    Action callBackForSellingStickersClosed;
    Coroutine coroutineStickerTab;

    private AudioSource prevAudioForPage = null;
    private AudioSource prevPrevAudioForPage = null;

    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    void Awake()
    {
        if (!_instance)
        {
            _instance = this;
        }
    }


    IEnumerator WaitInitAndCloseLoadingScreen()
    {
        yield return new WaitForSeconds(1.0f);
        CheckInternetConnection();
        MainMenuPages.SetActiveSlide(1, true);
        CommonStickersNum.Clear();
        UnCommonStickersNum.Clear();
        RareStickersNum.Clear();
        int pos = 0;
        foreach (StickersRow stickerId in Stickers.Instance.Rows)
        {
            if (stickerId._Type == TYPE_COMMON)
            {
                CommonStickersNum.Add(pos);
            }
            else if (stickerId._Type == TYPE_UNCOMMON)
            {
                UnCommonStickersNum.Add(pos);
            }
            else if (stickerId._Type == TYPE_RARE)
            {
                RareStickersNum.Add(pos);
            }
            pos++;
        }
        yield return new WaitForSeconds(0.5f);
        MainMenuPages.SetActiveSlide(1, false);
        yield return new WaitForSeconds(0.5f);
        MainMenuPages.SetActiveSlide(2, true);
        yield return new WaitForSeconds(0.5f);
        MainMenuPages.SetActiveSlide(2, false);

        float wait = 0.0f;
        float alltime = 0.0f;
        while (isWaitParse)
        {
            wait += Time.deltaTime;
            alltime += Time.deltaTime;
            if (wait >= 1.0f)
            {
                Debug.Log("Wait init parse ...");
                wait = 0.0f;
            }
            yield return null;
        }

        isAllInited = true;

        UpdateHomeButtons(true);

        LoadingScreen.SetActive(false);
        Debug.Log("Hide loading screen");

        SoundManager.Instance.PlayMusic(1.0f);

        ReInitPlacementStickersDict();
    }

    public void Start()
    {
        string key = "YOUR_KEY_HERE";
        Input.multiTouchEnabled = false;
        if (!isLoadAlbomPages)
        {
            LoadAlbomPages();
        }
        ReInit();

        apSticketInfoPopupWdn = SticketInfoPopupWdn.GetComponent<AnimatePopup>();
        apSettingsPopupWdn = SettingsPopupWdn.GetComponent<AnimatePopup>();
        apMoreGamesPopupWdn = MoreGamesPopupWdn.GetComponent<AnimatePopup>();
        apCrossPromoPopupWdn = CrossPromoPopupWdn.GetComponentInChildren<AnimatePopup>(true);
        apShopPopupWdn = ShopPopupWdn.GetComponent<AnimatePopup>();

        apCongratulationPopupWdn = CongratulationPopupWdn.GetComponent<AnimatePopup>();
        apRatePopupWdn = RatePopupWdn.GetComponent<AnimatePopup>();
        apTradeDuplicatedStikersPopupWnd = TradeDuplicatedStikersPopupWnd.GetComponent<AnimatePopup>();
        apNewStickersPopupWdn = NewStickersPopupWdn.GetComponent<AnimatePopup>();
        apMessagePopupWnd = MessagePopupWnd.GetComponent<AnimatePopup>();
        apMessagePopupWhithCancelWnd = MessagePopupWhithCancelWnd.GetComponent<AnimatePopup>();
        apSellingStickersClosedWnd = SellingStickersClosedPopupWnd.GetComponent<AnimatePopup>();
        apMessagePopupWhithNoWnd = MessagePopupWhithNoWnd.GetComponent<AnimatePopup>();

        apGetStickerFromGalleryWnd = GetStickerFromGalleryWnd.GetComponent<AnimatePopup>();
        apSendStickerToGalleryWnd = SendStickerToGalleryWnd.GetComponent<AnimatePopup>();

        
        listPopup.Add(SticketInfoPopupWdn.gameObject, new Action(HideSticketInfoPopup));
        listPopup.Add(SettingsPopupWdn.gameObject, new Action(HideSettings));
        listPopup.Add(MoreGamesPopupWdn, new Action(HideFreeGames));
        listPopup.Add(CrossPromoPopupWdn, new Action(HideCrossPromo));
        listPopup.Add(ShopPopupWdn, new Action(HideShopPopup));
        listPopup.Add(CongratulationPopupWdn.gameObject, new Action(HideCongratulationPopup));
        listPopup.Add(RatePopupWdn, new Action(HideRatePopup));
        listPopup.Add(NewStickersPopupWdn.gameObject, new Action(HideNewStickersPopup));
        listPopup.Add(TradeDuplicatedStikersPopupWnd, new Action(HideTradeDuplicatedStikersPopup));
        listPopup.Add(MessagePopupWnd.gameObject, new Action(HideMessagePopup));
        listPopup.Add(MessagePopupWhithCancelWnd.gameObject, new Action(HideMessagePopupWithCancel));
        listPopup.Add(SellingStickersClosedPopupWnd, new Action(HideSellingStickersClosedPopup));
        listPopup.Add(MessagePopupWhithNoWnd.gameObject, new Action(HideMessagePopupWithNo));
        listPopup.Add(GetStickerFromGalleryWnd, new Action(HideGetStickerFromGalleryPopupWnd));
        listPopup.Add(SendStickerToGalleryWnd.gameObject, new Action(HideSendStickerToGalleryPopupWnd));


        StartCoroutine(WaitInitAndCloseLoadingScreen());

        try
        {
            dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }



        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitialzeFirebase();
                }
                else
                {
                    Debug.Log(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitialzeFirebase();
        }
        

        
        currentTime = NTPTime.NetworkTime();
        currentTime.ToLocalTime();
        endTime = currentTime.AddHours(6);
        StartCoroutine(AdvanceCurrentTime());
    }
    #region NTPTime
    IEnumerator AdvanceCurrentTime()
    {
        yield return null;

        while (true)
        {
            currentTime = currentTime.AddSeconds(1);
            yield return new WaitForSeconds(1);
        }
    }
    #endregion

    void InitialzeFirebase()
    {
        Debug.Log("InitialzeFirebase...");

        // Setup message event handlers.
        FirebaseMessaging.MessageReceived += OnMessageReceived;
        FirebaseMessaging.TokenReceived += OnTokenReceived;

        Debug.Log("Firebase Messaging Initialized");

        Debug.Log("Enable data collection.");
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

        Debug.Log("Set user properties.");
        // Set the user's sign up method.
        FirebaseAnalytics.SetUserProperty(
          FirebaseAnalytics.UserPropertySignUpMethod,
          "Google");

        Debug.Log("Set user ID.");
        FirebaseAnalytics.SetUserId(SystemInfo.deviceUniqueIdentifier);
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
    }

    public void OnTokenReceived(object sender, Firebase.Messaging.TokenReceivedEventArgs token)
    {
        Debug.Log("Received Registration Token!");
        Debug.Log("Received Registration Token: " + token.Token);
    }

    public void OnMessageReceived(object sender, Firebase.Messaging.MessageReceivedEventArgs e)
    {
        Debug.Log("Received a new message from: " + e.Message.From);

        Firebase.Messaging.FirebaseNotification note = e.Message.Notification;
        if (note != null)
        {
            ShowMessagePopup(note.Title, note.Body, true);
        }
    }

    public void ReInit()
    {
        InitStickersTab();
        UpdateIsHaveForSellAndIsStick();
        InitAlbumTab();
        UpdateToolBar();
        UpdateCountStickers();
        IsFullAlbum();
    }

    public static GameManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public float MyProgress
    {
        get
        {
            return ProgressStickers.fillAmount;
        }
    }

    public int FullCountStickers
    {
        get
        {
            return Stickers.Instance.Rows.Count - 1;
        }
    }

    public StickerController SelectedSticker
    {
        get { return selectedSticker; }
    }

    public string SelectedFbId
    {
        get { return selectedFbId; }
    }

    public void UpdateIsHaveForSellAndIsStick()
    {
        IsHaveForSell = false;
        IsHaveForStick = false;
        foreach (StickerContainer item in StickersContainers)
        {
            if(ConditionForSell(item.Count, item))
            {
                if(!IsHaveForSell)
                {
                    IsHaveForSell = true;
                }
            }
            if(item.IsStick)
            {
                if(!IsHaveForStick)
                {
                    IsHaveForStick = true;
                }
            }
            if(IsHaveForSell && IsHaveForStick)
            {
                break;
            }
        }
    }

    private void UpdateCountStickers()
    {
        int fullStickers = 0;
        foreach (KeyValuePair<Stickers.rowIds, StickerData> item in GameData.Instance.StickersAvailable)
        {
            if (!item.Value.IsStick)
            {
                fullStickers++;
            }
        }
        int fullCountStickers = FullCountStickers;
        CountStickers.text = string.Format(STR_COUNT_STICKERS, fullStickers, fullCountStickers);
        float progress = (float)fullStickers / (float)fullCountStickers;
        ProgressStickers.fillAmount = progress;
        FirebaseAnalytics.LogEvent("progress", "sticker_percent", progress*100.0f);
        if (GameData.Instance.IsCanGetTwoPackets(fullStickers))
        {
            ShowCongratulationPopup(3);
        }
    }

    public void AddNewSticker(Stickers.rowIds idSticker, int count)
    {
        GameData.Instance.AddSticker(idSticker, count);
    }

    public void SetActiveHome()
    {
        if (MainMenuPages.CurrentSlide != 0)
        {
            if(MainMenuPages.IsCanChangeSlide)
            {
                SoundManager.Instance.PlayButtonClick();
                CheckInternetConnection();
                MainMenuPages.ForceNumberSlide(0);
                UpdateHomeButtons(true);
                FirebaseAnalytics.LogEvent("active_HomeTab");
            }
        }
    }

    public void SetActiveAlbum()
    {
        if (MainMenuPages.CurrentSlide != 1)
        {
            if (MainMenuPages.IsCanChangeSlide)
            {
                SoundManager.Instance.PlayButtonClick();
                if (NewStickersPopupWdn.gameObject.activeSelf)
                {
                    HideNewStickersPopup();
                }
                MainMenuPages.ForceNumberSlide(1);
                AlbumPageScrollView.SetFirstElement();
                FirebaseAnalytics.LogEvent("active_AlbumTab");
            }
        }
    }

    public void SetActiveAlbum(bool firstPage = true)
    {
        if (MainMenuPages.CurrentSlide != 1)
        {
            if (MainMenuPages.IsCanChangeSlide)
            {
                SoundManager.Instance.PlayButtonClick();
                if (NewStickersPopupWdn.gameObject.activeSelf)
                {
                    HideNewStickersPopup();
                }
                MainMenuPages.ForceNumberSlide(1);
                if (firstPage)
                {
                    AlbumPageScrollView.SetFirstElement();
                }
                FirebaseAnalytics.LogEvent("active_AlbumTab");
            }
        }
    }

    public void SetActiveStickers()
    {
        if (MainMenuPages.CurrentSlide != 2)
        {
            if (MainMenuPages.IsCanChangeSlide)
            {
                SoundManager.Instance.PlayButtonClick();
                if(NewStickersPopupWdn.gameObject.activeSelf)
                {
                    HideNewStickersPopup();
                }
                
                stickersTabButtons.SetDefaultState();
                MainMenuPages.ForceNumberSlide(2);
                AnimateStickersInStikersTab(MainMenuPages.TimeOneScroling + 0.2f);
                FirebaseAnalytics.LogEvent("active_StickersTab");
            }
        }
    }

    #region Load page albom and all stickers scene

    private void LoadAlbomPages()
    {
        Pages.Clear();
        PageController[] pgs = ContentPages.GetComponentsInChildren<PageController>(true);

        foreach (var item in pgs)
        {
            AlbumPagesRow ap = AlbumPages.Instance.GetRow(item.IdPage);
            item.PageName = ap._Name;
            Pages.Add(item.IdPage, item);
            foreach (var ts in item.TemplateStickers)
            {
                if (!PlacementStickersDict.ContainsKey(ts.ID))
                {
                    PlacementStickersDict.Add(ts.ID, ts);
                }
            }
        }
        AlbumPageScrollView.ReInit();
        ToolBar.Init();
        isLoadAlbomPages = true;
    }

    public void ShowSettings()
    {
        SettingsPopupWdn.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideSettings()
    {
        apSettingsPopupWdn.DisablePopup(null);
    }

    private IEnumerator FetchGamePicture(MoreGameInfo mgi, Image img)
    {
        WWW www = new WWW(mgi.LinkPicture);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            www.Dispose();
            yield break;
        }
        mgi.SpritePicture = Sprite.Create(www.texture, new Rect(0.0f, 0.0f, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        www.Dispose();
        if(img != null)
            img.sprite = mgi.SpritePicture;
    }

    private IEnumerator CoroutineLoadMoreGames()
    {
        Task task = ParseManager.Instance.GetMoreGames();

        if (task != null)
        {
            LoadingMoreGames.SetActive(true);
            SoundManager.Instance.PlayShowPopup();
            while (!task.IsCompleted)
                yield return null;
            yield return null;

            LoadingMoreGames.SetActive(false);
        }

        if (task != null) { 
            if (task.IsCanceled || task.IsFaulted || !ParseManager.Instance.IsSuccessLastGetMoreGames)
            {
                ShowInternetError();
                yield break;
            }
        }

        if (ParseManager.Instance.MoreGames.Count > 0)
        {
            foreach (MoreGame item in ContentMoreGames.GetComponentsInChildren<MoreGame>(true))
            {
                Pool.Instance.ReturnToPool(item);
            }

            foreach (MoreGameInfo item in ParseManager.Instance.MoreGames)
            {
                MoreGame mg = Pool.Instance.GetMoreGame();
                mg.Name.text = item.GameName;
                mg.LinkInstall = item.LinkInstall;
                mg.transform.SetParent(ContentMoreGames, false);
                mg.gameObject.SetActive(true);
                if (item.SpritePicture != null)
                {
                    mg.Picture.sprite = item.SpritePicture;
                }
                else
                {
                    StartCoroutine(FetchGamePicture(item, mg.Picture));
                }
            }
            MoreGamesPopupWdn.SetActive(true);
        }
    }

    public void ShowFreeGames()
    {
        StartCoroutine("CoroutineLoadMoreGames");
    }

    public void HideFreeGames()
    {
        apMoreGamesPopupWdn.DisablePopup(null);
    }

    private IEnumerator CoroutineLoadCrossPromoGames()
    {
        LoadingMoreGames.SetActive(true);

        if (!ParseManagerMT.instance.IsOnline)
        {
            LoadingMoreGames.SetActive(false);
            ShowInternetError();
            yield break;
        }

        CrossPromoPopupWdn.SetActive(true);

        yield return new WaitUntil(() => !apCrossPromoPopupWdn.active);

        UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.CrossPromo);

        yield return new WaitUntil(() => UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT.IsReady && UICanvasMainScene.Instance.screenCrossPromo.bottomContentMLP.IsReady);

        apCrossPromoPopupWdn.DisablePopup(() => {
            StopCoroutine("YShowCrossPromoPopupWindow");
            StartCoroutine("YShowCrossPromoPopupWindow");
        });
    }

    private IEnumerator YShowCrossPromoPopupWindow()
    {
        yield return new WaitForSeconds(0.5f);
        LoadingMoreGames.SetActive(false);
        CrossPromoPopupWdn.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        CrossPromoPopupWdn.SetActive(true);
        FirebaseAnalytics.LogEvent("active_CrossPromo");
    }

    public void ShowCrossPromo()
    {
        StartCoroutine("CoroutineLoadCrossPromoGames");
    }

    public void HideCrossPromo()
    {
        apCrossPromoPopupWdn.DisablePopup(() =>
        {
            CrossPromoPopupWdn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2000, 2000);
        });
    }


    public void ShowRatePopup()
    {
        RatePopupWdn.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideRatePopup()
    {
        apRatePopupWdn.DisablePopup(null);
    }

    public void ShowShopPopup()
    {
        ShopPopupWdn.SetActive(true);
        SoundManager.Instance.PlayOpenShop();
    }

    public void HideShopPopup()
    {
        apShopPopupWdn.DisablePopup(null);
    }

    public void ShowMessagePopup(string title, string message, bool isEnableButton, Action callBack = null)
    {
        MessagePopupWnd.Init(title, message, isEnableButton, callBack);
        MessagePopupWnd.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideMessagePopup()
    {
        apMessagePopupWnd.DisablePopup(null);
    }

    public void ShowMessagePopupWithCancel(string title, string message, bool isEnableButton, Action callBack = null)
    {
        MessagePopupWhithCancelWnd.Init(title, message, isEnableButton, callBack);
        MessagePopupWhithCancelWnd.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideMessagePopupWithCancel()
    {
        apMessagePopupWhithCancelWnd.DisablePopup(null);
    }

    public void ShowMessagePopupWithNo(string title, string message, bool isEnableButton, Action callBack = null)
    {
        MessagePopupWhithNoWnd.Init(title, message, isEnableButton, callBack);
        MessagePopupWhithNoWnd.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideMessagePopupWithNo()
    {
        apMessagePopupWhithNoWnd.DisablePopup(null);
    }

    public void ShowCongratulationPopup(int type = 0)
    {
        if (type == 0)
        {
            isConnected = true;

            if (!GameData.Instance.IsRecivePacketForFaceBook)
            {
                GameData.Instance.AddPacketForLoginFacebook();
                CongratulationPopupWdn.InitForFacebook();
                CongratulationPopupWdn.gameObject.SetActive(true);
                SoundManager.Instance.PlayShowPopup();
            }
            ReInitPlacementStickersDict();
            UpdateHomeButtons(false);
        }
        else if (type == 1)
        {
            int page = UnityEngine.Random.Range(3,5);
            CongratulationPopupWdn.InitForPage(page);
            CongratulationPopupWdn.gameObject.SetActive(true);
            SoundManager.Instance.PlayShowPopup();
            GameData.Instance.NewPacket((TypeStickers.rowIds)page, 1, false);
        }
        else if (type == 2)
        {
            CongratulationPopupWdn.InitForFullAlbum();
            CongratulationPopupWdn.gameObject.SetActive(true);
            SoundManager.Instance.PlayShowPopup();
        }
        else if (type == 3)
        {
            CongratulationPopupWdn.InitSpentAll();
            CongratulationPopupWdn.gameObject.SetActive(true);
            SoundManager.Instance.PlayShowPopup();
            GameData.Instance.IsGiveStickersForGlueAll = true;
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Common, 2, false);
        }
    }

    public void HideCongratulationPopup()
    {
        apCongratulationPopupWdn.DisablePopup(null);
        if (CongratulationPopupWdn.GetTypeCongratulation() != 2)
        {
            UpdateHomeButtons();
        }
    }

    public void ShowGetStickerFromGalleryPopupWnd()
    {
        GetStickerFromGalleryWnd.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideGetStickerFromGalleryPopupWnd()
    {
        apGetStickerFromGalleryWnd.DisablePopup(null);
    }

    public void ShowSendStickerToGalleryPopupWnd()
    {
        StickersRow sr = Stickers.Instance.GetRow(selectedSticker.ID);
        AlbumPages.rowIds AlbumId = (AlbumPages.rowIds)Enum.Parse(typeof(AlbumPages.rowIds), sr._AlbumId);
        AlbumPagesRow ap = AlbumPages.Instance.GetRow(AlbumId);

        SendStickerToGalleryWnd.Init(ap._Name, ToolBar.GetSpritePage(AlbumId), selectedSticker.StickerImage.sprite, sr._Type, selectedSticker.ID.ToString());

        SendStickerToGalleryWnd.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideSendStickerToGalleryPopupWnd()
    {
        StickersRow sr = Stickers.Instance.GetRow(selectedSticker.ID);
        AlbumPages.rowIds AlbumId = (AlbumPages.rowIds)Enum.Parse(typeof(AlbumPages.rowIds), sr._AlbumId);
        AlbumPagesRow ap = AlbumPages.Instance.GetRow(AlbumId);
        if (GameData.Instance.StickersAvailable.ContainsKey(selectedSticker.ID))
        {
            StickerData result = GameData.Instance.StickersAvailable[selectedSticker.ID];
            SticketInfoPopupWdn.Init(selectedSticker.StickerNumber, sr._Name, ap._Name, ToolBar.GetSpritePage(AlbumId), !result.IsStick, result.Count, sr._Type);
        }
        else
        {
            SticketInfoPopupWdn.UpdateCountZero();
        }
        apSendStickerToGalleryWnd.DisablePopup(null);
    }

    public void ShowSticketInfoPopup()
    {
        StickersRow sr = Stickers.Instance.GetRow(selectedSticker.ID);
        AlbumPages.rowIds AlbumId = (AlbumPages.rowIds)Enum.Parse(typeof(AlbumPages.rowIds), sr._AlbumId);
        AlbumPagesRow ap = AlbumPages.Instance.GetRow(AlbumId);
        if (!selectedSticker.isFriend)
        {
            StickerData result = GameData.Instance.StickersAvailable[selectedSticker.ID];
            SticketInfoPopupWdn.Init(selectedSticker.StickerNumber, sr._Name, ap._Name, ToolBar.GetSpritePage(AlbumId), !result.IsStick, result.Count, sr._Type);
        }
        else
        {
            SticketInfoPopupWdn.Init(selectedSticker.StickerNumber, sr._Name, ap._Name, ToolBar.GetSpritePage(AlbumId), false, -1, sr._Type);
        }
        SticketInfoPopupWdn.gameObject.SetActive(true);

        selectedParent = selectedSticker.transform.parent;

        selectedPos = selectedSticker.transform.position;

        selectedSticker.transform.SetParent(CenterPointForStickers.transform);
        selectedSticker.MoveToPosition(CenterPointForStickers.position, true, null, null);
        selectedSticker.EnableRareAnimation(true);
        SoundManager.Instance.PlayStickerZoom();
    }

    public void HideSticketInfoPopup()
    {
        SoundManager.Instance.PlayStickerOutZoom();
        if(selectedSticker.ActiveAnimation == true)
        {
            return;
        }
        if(SendStickerToGalleryWnd.IsNeedReinit == true)
        {
            SendStickerToGalleryWnd.IsNeedReinit = false;
            StartCoroutine(CoroutineReInitStickersTabForSticker(GetStickerIdByStr(SendStickerToGalleryWnd.StickerId), 0.5f));
        }
        if (selectedParent.name == "StickerPlace")
        {
            selectedSticker.MoveToPosition(selectedParent.position, false, SticketInfoPopupWdn.gameObject, selectedParent);
        }
        else
        {
            selectedSticker.MoveToPosition(selectedPos, false, SticketInfoPopupWdn.gameObject, selectedParent);
        }
        SticketInfoPopupWdn.HideButtons();
        apSticketInfoPopupWdn.DisablePopup(null);

        if (MainMenuPages.CurrentSlide != 0)
        {
            selectedSticker.EnableRareAnimation(false);
        }
  
    }

    public void ShowNewStickersPopup(TypeStickers.rowIds type)
    {
        GameData.Instance.OpenPakcet(type);
        if (newContainers != null)
        {
            foreach (var item in newContainers)
            {
                Pool.Instance.ReturnToPool(item.Sticker);
                Pool.Instance.ReturnToPool(item);
            }
            newContainers.Clear();
        }
        List<Stickers.rowIds> newStikers = new List<Stickers.rowIds>();
        newStikers.Add(GetRandomSticker(false, type, newStikers));
        AddNewSticker(newStikers[0], 1);
        for (int i = 1; i < COUNT_STICKERS_IN_PACKET; i++)
        {
            newStikers.Add(GetRandomSticker(true, type, newStikers));
            AddNewSticker(newStikers[i], 1);
        }

        ReInit();
        ParseManager.Instance.SaveAvailableStickers(true);
        newContainers = GetStickerContainers(newStikers);
        for (int i = 0; i < COUNT_STICKERS_IN_PACKET; i++)
        {
            newContainers[i].Sticker.EnableRareAnimation(true);
            NewStickersPopupWdn.SetSticker(newContainers[i].transform, i, Stickers.Instance.GetRow(newContainers[i].Sticker.ID)._Type);
            StrechFull(newContainers[i].GetComponent<RectTransform>());
        }
        NewStickersPopupWdn.Init(type);
        NewStickersPopupWdn.gameObject.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    private IEnumerator CoroutineHideNewStickersPopup()
    {
        NewStickersPopupWdn.StickersOut();
        yield return new WaitForSeconds(0.5f);
        
        bool isHavePackets = GameData.Instance.CountFreePackets > 0 || GameData.Instance.CountCommonPackets > 0 ||
            GameData.Instance.CountUncommonPackets > 0 || GameData.Instance.CountRarePackets > 0;

        if (!isHavePackets)
        {
            HomeTabButtons.InitMove(false);
        }

        if (newContainers != null)
        {
            foreach (var item in newContainers)
            {
                Pool.Instance.ReturnToPool(item.Sticker);
                Pool.Instance.ReturnToPool(item);
            }
            newContainers.Clear();
            newContainers = null;
        }

        ReInit();

        apNewStickersPopupWdn.DisablePopup(null);

        if (GameData.Instance.IsShowRate())
        {
            ShowRatePopup();
        }
    }

    public void SetNotShowRate()
    {
        GameData.Instance.IsNeedShowRate = false;
    }

    public void HideNewStickersPopup()
    {
        StartCoroutine(CoroutineHideNewStickersPopup());
        SoundManager.Instance.PlayStickersFlyToMenu();
    }

    public void ShowTradeDuplicatedStikersPopup()
    {
        if (GameData.Instance.CountSales >= GameSettings.Instance.CountSalesInDay)
        {
            if (GameData.Instance.DateSales >= DateTime.Now.Date)
            {
                ShowSellingStickersClosedPopup();
            }
            else
            {
                TradeDuplicatedStikersPopupWnd.SetActive(true);
                SoundManager.Instance.PlayShowPopup();
            }
        }
        else
        {
            TradeDuplicatedStikersPopupWnd.SetActive(true);
            SoundManager.Instance.PlayShowPopup();
        }
    }

    public void HideTradeDuplicatedStikersPopup()
    {
        apTradeDuplicatedStikersPopupWnd.DisablePopup(null);
    }

    public void ShowNoStikersForStickPopup()
    {

        ShowMessagePopup("New Stickers", "You don't have any new sticker\r\nto glue in your album right now.", true);
        SoundManager.Instance.PlayShowPopup();
    }

    private IEnumerator CoroutineWaitCloseMessageInvite()
    {
        while(MessagePopupWnd.gameObject.activeSelf == true)
        {
            yield return null;
        }
    }

    public void ShowInviteFacebookPopup()
    {
        ShowMessagePopup("Invite Friends", "Get a Common Packet for every friend\r\nyou have invited to play\r\nMy Town Sticker Book and\r\nhave connected with Facebook.", true);
        StartCoroutine(CoroutineWaitCloseMessageInvite());
    }

    public void ShowUnityAdsVideo()
    {
        UnityAdsHandler.Instance.ShowRewardedVideo(RewardedVideoCollback);
    }

    public void ShowUnityAdsInterstitialFirst()
    {
        if(!GameData.Instance.IsAdsShowFirst)
        {
            ShowUnityAdsInterstitial();
        }
    }

    public void ShowUnityAdsInterstitial()
    {
        if (GameData.Instance.AdsActive && Time.realtimeSinceStartup >= nextTimeForAds)
        {
            UnityAdsHandler.Instance.ShowInterstitial(RewardedInterstitialCollback);
            nextTimeForAds = Time.realtimeSinceStartup + GameSettings.Instance.SecondsNextInterstitial;
        }
    }

    public void ShowSellingStickersClosedPopup(Action callBack = null)
    {
        callBackForSellingStickersClosed = callBack;
        SellingStickersClosedPopupWnd.SetActive(true);
        SoundManager.Instance.PlayShowPopup();
    }

    public void HideSellingStickersClosedPopup()
    {
        apSellingStickersClosedWnd.DisablePopup(null);
        if(callBackForSellingStickersClosed != null)
        {
            callBackForSellingStickersClosed();
        }
    }

    public void ShowInternetError()
    {
        ShowMessagePopup("Oops!", "Some internet error happened.\r\nPlease try again later.", true);
    }

    private void RewardedVideoCollback(bool result)
    {
        if(result)
        {
            EventsManager.instance.QueueEvent(QueueRewardVideoCallback);
        }
    }

    private void QueueRewardVideoCallback()
    {
        GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Free, 1, false);
        GameData.Instance.DecreseCountAdsVideo();
        GameData.Instance.MusicEnabled = true;
        SoundManager.Instance.PlayMusic();
        UpdateHomeButtons();
    }

    private void RewardedInterstitialCollback(bool result)
    {
        if (result)
        {
           EventsManager.instance.QueueEvent(QueueRewardInterstitialCallback);
        }
    }


    private void QueueRewardInterstitialCallback()
    {
        GameData.Instance.MusicEnabled = true;
        SoundManager.Instance.PlayMusic();
    }

    #endregion Load page albom and all stickers scene

    #region Public
    public Stickers.rowIds GetStickerIdByStr(string strId)
    {
        return (Stickers.rowIds)Enum.Parse(typeof(Stickers.rowIds), strId);
    }

    public string GetStickerNumber(Stickers.rowIds id)
    {
        return "#" + Stickers.Instance.GetRow(id)._Number;
    }

    public string GetStickerNumber(string id)
    {
        return "#" + Stickers.Instance.GetRow(id)._Number;
    }

    public string GetStickerName(Stickers.rowIds id)
    {
        return Stickers.Instance.GetRow(id)._Name;
    }

    public string GetStickerName(string id)
    {
        return Stickers.Instance.GetRow(id)._Name;
    }

    public string GetSelectedStickerName()
    {
        return Stickers.Instance.GetRow(SelectedSticker.ID)._Name;
    }

    public StickerController GetPlacementSticker(Stickers.rowIds id)
    {
        return PlacementStickersDict[id];
    }
    #endregion Public

    #region StickerInfo
    public void ClickSticker(StickerController sc)
    {
        selectedSticker = sc;

        SoundManager.Instance.PlayPickupSticker();
        if (sc.isFriend || GameData.Instance.StickersAvailable.ContainsKey(sc.ID))
        {
            if (!sc.IsCanDrag && !sc.IsTemplate)
            {
                ShowSticketInfoPopup();
            }
        }
    }

    private IEnumerator CoroutineLinkToFacebookPage()
    {
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL(GameSettings.Instance.FacebookLink);
    }

    public void LinkToFacebookPage()
    {
        StartCoroutine(CoroutineLinkToFacebookPage());
    }

    private IEnumerator CoroutineLinkToRate()
    {
        yield return new WaitForSeconds(0.5f);
        Application.OpenURL(GameSettings.Instance.RateUrlGoogle);
        SetNotShowRate();
    }

    public void LinkToRate()
    {
        StartCoroutine(CoroutineLinkToRate());
    }
    #endregion StickerInfo

    #region ToolBar
    public void ChangeCurrentPageInToolBar(int newPage)
    {
        ToolBar.SetCurrentPage(newPage);
    }

    public void ChangeCurrentPageInPages(int newPage)
    {
        AlbumPageScrollView.SetCurrentElement(newPage, false);
    }
    #endregion ToolBar

    public Transform GetCenterPointForStickers()
    {
        return CenterPointForStickers;
    }

    private Stickers.rowIds GetRandomSticker(bool anyType = true, TypeStickers.rowIds typeSticker = TypeStickers.rowIds.Id_Common, List<Stickers.rowIds> newStikers = null)
    {
        Stickers.rowIds result;
        if (anyType)
        {
            do
            {
                result = (Stickers.rowIds)UnityEngine.Random.Range(1,Stickers.Instance.Rows.Count);
            } while (newStikers != null && newStikers.Contains(result));
            return result;
        }
        else
        {
            if (typeSticker == TypeStickers.rowIds.Id_Common)
            {
                do
                {
                    result = (Stickers.rowIds)CommonStickersNum[UnityEngine.Random.Range(0, CommonStickersNum.Count)];
                } while (newStikers != null && newStikers.Contains(result));
                return result;
            }
            else if (typeSticker == TypeStickers.rowIds.Id_Uncommon)
            {
                do
                {
                    result = (Stickers.rowIds)UnCommonStickersNum[UnityEngine.Random.Range(0, UnCommonStickersNum.Count)];
                } while (newStikers != null && newStikers.Contains(result));
                return result;
            }
            do
            {
                result = (Stickers.rowIds)RareStickersNum[UnityEngine.Random.Range(0, RareStickersNum.Count)];
            } while (newStikers != null && newStikers.Contains(result));
            return result;
        }
    }

    public void StrechFull(RectTransform rt)
    {
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.pivot = new Vector2(0.5f, 0.5f);
        rt.anchoredPosition = Vector2.zero;
        rt.sizeDelta = Vector2.zero;
    }


    #region StickersTab
    public void InitStickersTab()
    {
        foreach (var item in availableStickers)
        {
            Pool.Instance.ReturnToPool(item.Value);
        }

        foreach (var item in StickersContainers)
        {
            Pool.Instance.ReturnToPool(item.Sticker);
            Pool.Instance.ReturnToPool(item);
        }

        availableStickers.Clear();
        StickersContainers.Clear();

        foreach (var item in GameData.Instance.StickersAvailable)
        {
            if (item.Value.Count < 1)
            {
                continue;
            }
            StickerContainer sc = Pool.Instance.GetStickerContainer();

           
            StickersRow sr = Stickers.Instance.GetRow(item.Key);

            sc.Number = sr._Number;
            sc.Count = item.Value.Count;
            sc.IsNew = item.Value.IsNew;
            sc.IsStick = item.Value.IsStick;
            sc.IsAsk = false;
            sc.IsWait = false;
            sc.IsSell = false;
            sc.transform.localScale = Vector3.one;
            sc.transform.localRotation = Quaternion.Euler(Vector3.zero);
            sc.gameObject.SetActive(true);
            sc.IsOpenPacket = false;

            StickerController sctr = Pool.Instance.GetStickerController();
            sctr.ParenContainer = sc;
            sctr.ID = item.Key;
            sctr.StickerImage.sprite = SpritePool.Instance.GetSprite(sr._Resource);
            sctr.IsTemplate = false;
            sctr.IsCanDrag = false;
            sctr.IsFluctuation = false;
            sctr.IsShadow = false;
            sctr.transform.localScale = Vector3.one;
            sctr.transform.localRotation = Quaternion.Euler(Vector3.zero);
            sctr.gameObject.SetActive(true);
            sctr.isFriend = false;

            if (sr._Type == TYPE_RARE)
            {
                RareSticker rs = Pool.Instance.GetRareSticker(item.Key);
                if (rs != null)
                {
                    rs.gameObject.SetActive(false);
                    rs.transform.localScale = rs.ScaleForContainer;
                    sctr.IsRare = true;
                    sctr.Rare = rs;
                    sctr.EnableRareAnimation(false);
                }
                else
                {
                    sctr.IsRare = false;
                }
            }
            else
            {
                sctr.IsRare = false;
            }


            if (item.Value.IsNew || item.Value.IsStick)
            {
                StickerController scnt = Pool.Instance.GetStickerController();
                scnt.ParenContainer = null;
                scnt.ID = item.Key;
                scnt.StickerImage.sprite = sctr.StickerImage.sprite;
                scnt.SetNativeSize();
                scnt.IsCanDrag = true;
                scnt.IsFluctuation = true;
                scnt.IsTemplate = false;
                scnt.IsShadow = true;
                scnt.transform.localScale = Vector3.one;
                scnt.transform.localRotation = Quaternion.Euler(Vector3.zero);
                scnt.gameObject.SetActive(true);
                scnt.isFriend = false;

                if (sr._Type == TYPE_RARE)
                {
                    RareSticker rs = Pool.Instance.GetRareSticker(item.Key);
                    if (rs != null)
                    {
                        rs.gameObject.SetActive(false);
                        scnt.IsRare = true;
                        scnt.Rare = rs;
                        scnt.EnableRareAnimation(false);
                    }
                    else
                    {
                        scnt.IsRare = false;
                    }
                }
                else
                {
                    scnt.IsRare = false;
                }

                availableStickers.Add(scnt.ID, scnt);
            }

            sc.Sticker = sctr;
            StrechFull(sctr.GetComponent<RectTransform>());
            StickersContainers.Add(sc);
        }

        StickersContainers.Sort((first, second) => Convert.ToInt32(first.Number).CompareTo(Convert.ToInt32(second.Number)));
        foreach (StickerContainer item in StickersContainers)
        {
            item.transform.SetParent(ContentStickersForStickersTab, false);
        }

    }

    private IEnumerator CoroutineReInitStickersTabForSticker(Stickers.rowIds stickerId, float wait)
    {
        yield return new WaitForSeconds(wait);
        ReInitStickersTabForSticker(stickerId);
    }

    public void ReInitStickersTabForSticker(Stickers.rowIds stickerId)
    {
        Dictionary<Stickers.rowIds, StickerData> StickersAvailable = GameData.Instance.StickersAvailable;
        bool isContains = StickersAvailable.ContainsKey(stickerId);
        if (!isContains || (!StickersAvailable[stickerId].IsNew && !StickersAvailable[stickerId].IsStick))
        {
            if (availableStickers.ContainsKey(stickerId))
            {
                Pool.Instance.ReturnToPool(availableStickers[stickerId]);
                availableStickers.Remove(stickerId);
            }
        }
        if (!isContains || StickersAvailable[stickerId].Count < 1)
        {
            StickerContainer sc = StickersContainers.Find(control => control.Sticker.ID == stickerId);
            if (sc != null)
            {
                Pool.Instance.ReturnToPool(sc.Sticker);
                Pool.Instance.ReturnToPool(sc);
                StickersContainers.Remove(sc);
            }
        }
        else if (isContains && StickersAvailable[stickerId].Count > 0)
        {
            StickerContainer sc = StickersContainers.Find(control => control.Sticker.ID == stickerId);
            if (sc != null)
            {
                sc.Count = StickersAvailable[stickerId].Count;
            }
            else
            {
                StickerContainer cont = Pool.Instance.GetStickerContainer();


                StickersRow sr = Stickers.Instance.GetRow(stickerId);
                cont.Number = sr._Number;
                cont.Count = StickersAvailable[stickerId].Count;
                cont.IsNew = StickersAvailable[stickerId].IsNew;
                cont.IsStick = StickersAvailable[stickerId].IsStick;
                cont.IsAsk = false;
                cont.IsWait = false;
                cont.IsSell = false;
                cont.transform.localScale = Vector3.one;
                cont.transform.localRotation = Quaternion.Euler(Vector3.zero);
                cont.gameObject.SetActive(true);
                cont.IsOpenPacket = false;

                StickerController sctr = Pool.Instance.GetStickerController();
                sctr.ParenContainer = cont;
                sctr.ID = stickerId;
                sctr.StickerImage.sprite = SpritePool.Instance.GetSprite(sr._Resource);
                sctr.IsTemplate = false;
                sctr.IsCanDrag = false;
                sctr.IsFluctuation = false;
                sctr.IsShadow = false;
                sctr.transform.localScale = Vector3.one;
                sctr.transform.localRotation = Quaternion.Euler(Vector3.zero);
                sctr.gameObject.SetActive(true);
                sctr.isFriend = false;

                if (sr._Type == TYPE_RARE)
                {
                    RareSticker rs = Pool.Instance.GetRareSticker(stickerId);
                    if (rs != null)
                    {
                        rs.gameObject.SetActive(false);
                        rs.transform.localScale = rs.ScaleForContainer;
                        sctr.IsRare = true;
                        sctr.Rare = rs;
                        sctr.EnableRareAnimation(false);
                    }
                    else
                    {
                        sctr.IsRare = false;
                    }
                }
                else
                {
                    sctr.IsRare = false;
                }


                if (StickersAvailable[stickerId].IsNew || StickersAvailable[stickerId].IsStick)
                {
                    StickerController scnt = Pool.Instance.GetStickerController();
                    scnt.ParenContainer = null;
                    scnt.ID = stickerId;
                    scnt.StickerImage.sprite = sctr.StickerImage.sprite;
                    scnt.SetNativeSize();
                    scnt.IsCanDrag = true;
                    scnt.IsFluctuation = true;
                    scnt.IsTemplate = false;
                    scnt.IsShadow = true;
                    scnt.transform.localScale = Vector3.one;
                    scnt.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    scnt.gameObject.SetActive(true);
                    scnt.isFriend = false;

                    if (sr._Type == TYPE_RARE)
                    {
                        RareSticker rs = Pool.Instance.GetRareSticker(stickerId);
                        if (rs != null)
                        {
                            rs.gameObject.SetActive(false);
                            scnt.IsRare = true;
                            scnt.Rare = rs;
                            scnt.EnableRareAnimation(false);
                        }
                        else
                        {
                            scnt.IsRare = false;
                        }
                    }
                    else
                    {
                        scnt.IsRare = false;
                    }

                    availableStickers.Add(scnt.ID, scnt);
                }


                cont.Sticker = sctr;
                StrechFull(sctr.GetComponent<RectTransform>());
                StickersContainers.Add(cont);
           
                StickersContainers.Sort((first, second) => Convert.ToInt32(first.Number).CompareTo(Convert.ToInt32(second.Number)));
            }
        }
        UpdateIsHaveForSellAndIsStick();
        UpdateToolBar();
        UpdateStickersTabButtons();
    }
    #endregion StickersTab


    #region AlbumTab
    public void InitAlbumTab()
    {
        foreach (var item in Pages)
        {
            item.Value.ClearNewStickers();
        }

        foreach (var item in availableStickers)
        {
            string strAlbumId = Stickers.Instance.GetRow(item.Value.ID)._AlbumId;
            AlbumPages.rowIds albumId = (AlbumPages.rowIds)Enum.Parse(typeof(AlbumPages.rowIds), strAlbumId);
            Pages[albumId].AddNewSticker(item.Value);
        }

    }

    private IEnumerator CoroutineTranslateAlbum()
    {
        while(selectedSticker.ActiveAnimation)
        {
            yield return new WaitForEndOfFrame();
        }
        SetActiveAlbum(false);
    }

    public AlbumPages.rowIds GetAlbumIdForSticker(Stickers.rowIds stickerId)
    {
        string strAlbumId = Stickers.Instance.GetRow(stickerId)._AlbumId;
        return (AlbumPages.rowIds)Enum.Parse(typeof(AlbumPages.rowIds), strAlbumId);
    }

    public void TranslateToAlbomPageForSticker()
    {
        HideSticketInfoPopup();
        MainMenuPages.SetActiveSlide(1, true);
        ChangeCurrentPageInPages(ToolBar.GetNumberPage(GetAlbumIdForSticker(selectedSticker.ID)) - 1);
        StartCoroutine(CoroutineTranslateAlbum());
    }

    public void UpdateToolBar()
    {
        bool isHaveAnyNotSticked = false;
        foreach (ToolBarButton item in ToolBar.GetButtons())
        {
            item.IsHaveNotStickedStickers = Pages[item.Id].IsHaveNotSticked;
            if(item.IsHaveNotStickedStickers)
            {
                isHaveAnyNotSticked = true;
            }
        }

        ToolBar.SetFlagNewStickers(isHaveAnyNotSticked);
    }

    public void UpdateStickersTabButtons()
    {
        stickersTabButtons.SetStateAfterSendSticker();
    }

    #endregion AlbumTab

    private IEnumerator CoroutinePlayParticleSticked()
    {
        ParticlesSticked.Stop();
        ParticlesSticked.Play();
        yield return new WaitForSeconds(1.0f);
        ParticlesSticked.transform.SetParent(null);
    }

    public void PlayParticleSticked(Transform sc)
    {
        Transform t = ParticlesSticked.transform;
        t.position = sc.position;
        t.SetParent(sc.parent);
        t.SetSiblingIndex(0);

        StopCoroutine("CoroutinePlayParticleSticked");
        StartCoroutine("CoroutinePlayParticleSticked");
    }

    public void StickedSticker(StickerController sc)
    {
        AlbumPages.rowIds albumId = GetAlbumIdForSticker(sc.ID);
        Pages[albumId].RemoveFromNewSticker(sc);



        Dictionary<Stickers.rowIds, StickerData> stickersAvailable = GameData.Instance.StickersAvailable;
        stickersAvailable[sc.ID].IsNew = false;
        stickersAvailable[sc.ID].IsStick = false;
        stickersAvailable[sc.ID].Count -= 1;
        GameData.Instance.Save();
        StickerContainer[] scontainers = ContentStickersForStickersTab.GetComponentsInChildren<StickerContainer>();
        foreach (StickerContainer item in scontainers)
        {
            if(item.Sticker.ID == sc.ID)
            {
                if (stickersAvailable[sc.ID].Count < 1)
                {
                    StickersContainers.Remove(item);
                    Pool.Instance.ReturnToPool(item.Sticker);
                    Pool.Instance.ReturnToPool(item);
                }
                else
                {
                    item.Count = stickersAvailable[sc.ID].Count;
                    item.IsNew = false;
                    item.IsStick = false;
                }
                break;
            }
        }
        UpdateCountStickers();
        UpdateToolBar();

        bool isAllFullThisPage = true;
        bool isAllFull = true;
        string str_AlbumId = albumId.ToString();
        ReInitPlacementStickersDict();
        foreach (var item in PlacementStickersDict)
        {
            if (item.Value.IsTemplate && item.Key != sc.ID)
            {
                isAllFull = false;
            }
            if (!Stickers.Instance.GetRow(item.Key)._AlbumId.Equals(str_AlbumId))
            {
                continue;
            }
            if (item.Key == sc.ID)
            {
                item.Value.IsTemplate = false;
            }
            if (item.Value.IsTemplate)
            {
                isAllFullThisPage = false;
            }
        }
        Pool.Instance.ReturnToPool(sc);

        ParseManager.Instance.SaveAvailableStickers(true);


        UpdateIsHaveForSellAndIsStick();

        if(isAllFullThisPage && !isAllFull)
        {
            ShowCongratulationPopup(1);
        }
        else if(isAllFull)
        {
            Crown.SetActive(true);
            ShowCongratulationPopup(2);
        }
    }

    bool ConditionForSell(int count, StickerContainer sc)
    {
        if (GameData.Instance.CountSales >= GameSettings.Instance.CountSalesInDay)
        {
            if (GameData.Instance.DateSales >= DateTime.Now.Date)
            {
                return false;
            }
        }

        if ((count >= COUNT_RARE_FOR_SELL && Stickers.Instance.GetRow(sc.Sticker.ID)._Type.Equals(TYPE_RARE)) ||
        (count >= COUNT_UNCOMMON_FOR_SELL && Stickers.Instance.GetRow(sc.Sticker.ID)._Type.Equals(TYPE_UNCOMMON)) ||
        (count >= COUNT_COMMON_FOR_SELL && Stickers.Instance.GetRow(sc.Sticker.ID)._Type.Equals(TYPE_COMMON)))
        {
            sc.IsSell = !sc.IsStick;
            return true;
        }
        return false;
    }

    IEnumerator CoroutineSound(float wait)
    {
        yield return new WaitForSeconds(wait);
        if (!SoundManager.Instance.IsPlayFlySingleSticker())
        {
            SoundManager.Instance.PlayFlySingleSticker();
        }
        else
        {
            if (!SoundManager.Instance.IsPlayFlySingleStickerTwo())
            {
                SoundManager.Instance.PlayFlySingleStickerTwo();
            }
            else
            {
                if (!SoundManager.Instance.IsPlayFlySingleStickerThree())
                {
                    SoundManager.Instance.PlayFlySingleStickerThree();
                }
            }
        }
    }

    void AnimateStickersInStikersTab(float offsetStart = 0.0f, int typeFilter = 0)
    {
        int countAnimated = 0;
        ContentStickersForStickersTab.localPosition = Vector3.zero;
        foreach (var item in StickersContainers)
        {
            if(typeFilter == 0 || 
                (typeFilter == 1 && item.IsStick == true) || 
                (typeFilter == 2 && ConditionForSell(item.Count, item)) )
            {
                
                item.gameObject.SetActive(true);
                if(++countAnimated <= GameManager.COUNT_STICKERS_FOR_OFFSET_ANIMATION)
                {
                    
                    item.AllContent.localScale = Vector3.zero;
                    item.InitMove(PointForStartStickers.position, TimeInitMoveStikers, offsetStart);

                    StartCoroutine(CoroutineSound(offsetStart));

                    offsetStart += OffsetTimeInitMoveStikers;
                }
                else 
                {
                    item.AllContent.localScale = Vector3.zero;
                    item.InitFailMove(PointForStartStickers.position, TimeInitMoveStikers, offsetStart);
                }
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    IEnumerator CoroutineStickersTabButtonClick(float offsetStart = 0.0f, int typeFilter = 0)
    {
       
        foreach (var item in StickersContainers)
        {
            if(item.gameObject.activeInHierarchy)
            {
                item.InitScale(1.0f, 0.0f, 0.2f);
            }
        }

        yield return new WaitForSeconds(0.3f);

        AnimateStickersInStikersTab(offsetStart, typeFilter);

        yield return new WaitForSeconds(TimeInitMoveStikers + COUNT_STICKERS_FOR_OFFSET_ANIMATION * OffsetTimeInitMoveStikers);

        coroutineStickerTab = null;
    }

    public bool AllButtonClick()
    {
        if (coroutineStickerTab != null)
            return false;
        coroutineStickerTab = StartCoroutine(CoroutineStickersTabButtonClick(0, 0));
        return true;
    }

    private void AllButtonClickNoReturn()
    {
        AllButtonClick();
    }

    void ResetFlagsForStickersTab()
    {
        foreach (var item in StickersContainers)
        {
            item.IsNew = false;
        }

        foreach (var item in GameData.Instance.StickersAvailable)
        {
            item.Value.IsNew = false;
        }
    }

    void ResetFlagsSell()
    {
        foreach (var item in StickersContainers)
        {
            if(item.IsSell)
            {
                item.IsSell = false;
            }
        }
    }

    public bool StickButtonClick()
    {
        if (coroutineStickerTab != null)
            return false;

        stickersTabButtons.HideStickButtonFlag();
        ResetFlagsForStickersTab();
        
        GameData.Instance.Save();

        coroutineStickerTab = StartCoroutine(CoroutineStickersTabButtonClick(0, 1));
        return true;
    }

    public bool SellButtonClick()
    {
        if (coroutineStickerTab != null)
            return false;

        if (GameData.Instance.CountSales >= GameSettings.Instance.CountSalesInDay)
        {
            if (GameData.Instance.DateSales >= DateTime.Now.Date)
            {
                GameManager.Instance.ShowSellingStickersClosedPopup();
                return false;
            }
        }

        stickersTabButtons.HideSellButtonFlag();
        ResetFlagsForStickersTab();

        GameData.Instance.Save();

        coroutineStickerTab = StartCoroutine(CoroutineStickersTabButtonClick(0, 2));
        return true;
    }

    void Update()
    {
        if (GameData.Instance.NextTimeFreeStickers != -1)
        {
            int currentSec = (int)((currentTime - new DateTime(2000, 1, 1)).TotalSeconds);
            int sec = GameData.Instance.NextTimeFreeStickers - currentSec;
            if (sec > 0 && prevSeconds != sec)
            {
                TimeForNextFreeStickers.text = FormatTime(sec);
                prevSeconds = sec;
            }else if(sec <= 0)
            {
                GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Free, 1, true);
                GameData.Instance.ResetCountShowAdsVideo();
                UpdateHomeButtons();
            }
        }

        if (isNeedSave)
        {
            
            isNeedSave = false;
            IsNeedSaveGameData = false;
            GameData.Instance.SetNewStickersAvailable(newStickersAvailable);
            ReInit();
            foreach (var item in PlacementStickersDict)
            {
                item.Value.UpdateSticker();
            }
            ReInitPlacementStickersDict();
        }else if(IsNeedSaveGameData)
        {
            IsNeedSaveGameData = false;
            GameData.Instance.Save();
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            CloseActivePopupOrQuit();
        }
    }

    const string TIME_FORMAT = "{0:0}:{1:00}:{2:00}";
    private string FormatTime(int seconds)
    {
        long temp = seconds;
        int hours = (int)(temp / 3600);
        temp %= 3600;
        int mins = (int)temp / 60;
        temp %= 60;
        int secs = ((int)temp);
        return string.Format(TIME_FORMAT, hours, mins, secs);
    }

    public void UpdateHomeButtons(bool forceInit = false)
    {
        if(isAllInited && MainMenuPages.CurrentSlide == 0)
        {
            HomeTabButtons.InitMove(forceInit);
        }
    }

    const string STR_COUNT_STICKERS = "{0}/{1} Stickers";
    const int COUNT_STICKERS_IN_PACKET = 3;

    private List<StickerContainer> GetStickerContainers(List<Stickers.rowIds> listID)
    {
        List<StickerContainer> result = new List<StickerContainer>();
        foreach (StickerContainer item in StickersContainers)
        {
            if(listID.Contains(item.Sticker.ID))
            {
                result.Add(item);
                item.IsOpenPacket = true;
                item.IsSell = false;
            }
        }
        foreach (var item in result)
        {
            StickersContainers.Remove(item);
        }
        return result;
    }


    public int GetCurrentMainPage()
    {
        return MainMenuPages.CurrentSlide;
    }

    public void UpdateStickersFromServer(Dictionary<Stickers.rowIds, StickerData> newStickersAvailable)
    {
        this.newStickersAvailable = newStickersAvailable;
        isNeedSave = true;
        isWaitParse = false;
    }

    IEnumerator CoroutineResetAllProgressInner()
    {
        GameData.Instance.ResetPrefs();
        ParseManager.Instance.ResetServerProgress();
        while(!ParseManager.Instance.IsResetCompleted)
        {
            yield return null;
        }

        ReInit();
        UpdateHomeButtons();
        SettingsPopupWdn.UpdatePopup();
        HideMessagePopupWithNo();
        Crown.SetActive(false);

        foreach (var item in PlacementStickersDict)
        {
            item.Value.IsTemplate = true;
            item.Value.ResetRare();
        }
        GameData.Instance.Save();
    }

    private void ResetAllProgressInner()
    {
        StartCoroutine(CoroutineResetAllProgressInner());
    }

    public void ResetAllProgress()
    {
        ShowMessagePopupWithNo("Warning", "Are you sure you want to reset the progress?", true, ResetAllProgressInner);
    }

    private IEnumerator CoroutinePing()
    {
        ping  = new Ping("8.8.8.8");
        float time = 15;
        while (time > 0 && ping != null && !ping.isDone)
        {
            time -= Time.deltaTime;
            yield return null;
        }

        isInternet = (ping != null && ping.isDone && ping.time != -1);

        EnableElementsWithInternet(isInternet);

        if (ping != null)
        {
            ping.DestroyPing();
            ping = null;
        }
    }

    private void CheckInternetConnection()
    {
        EnableElementsWithInternet(false);
        StartCoroutine(CoroutinePing());
    }

    private void EnableElementsWithInternet(bool isEnable)
    {
        HomeTabButtons.EnableElmetsWithInternet(isEnable);
    }

    public void SendNotification()
    {
        if (GameData.Instance.NextTimeFreeStickers == -1 || ! GameData.Instance.AlertsEnabled)
        {
            return;
        }
        int currentSec = (int)((currentTime - new DateTime(2000, 1, 1)).TotalSeconds);
        int fireDate = GameData.Instance.NextTimeFreeStickers - currentSec;
        
        LocalNotification.CancelNotification(1);
        LocalNotification.SendNotification(1, fireDate, "My Town Sticker Book", "New FREE stickers avaliable! Come and get th...", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);
    }
    
    public void CancelNotification()
    {
        LocalNotification.CancelNotification(1);
    }


    void OnApplicationPause(bool pauseStatus)
    {
        if (!isAllInited)
            return;

        if (pauseStatus)
        {
            SendNotification();
        }
        else
        {
            CancelNotification();
            if(ParseManager.Instance.IsNeedFirstSynchronisation)
            {
                ParseManager.Instance.ReCheckRegisterUser();
            }
        }
    }

    void OnApplicationQuit()
    {
        SendNotification();
    }

    public void GetFriendsProgress(bool isNewUser = false)
    {
    }

    public void SellStickersForPacket(Stickers.rowIds stickerId, int count, TypeStickers.rowIds typeSticker, int countPackets, string message)
    {
        HideSticketInfoPopup();
        ShowMessagePopup("Success!", message, true);
        GameData.Instance.RemoveSticker(stickerId, count);
        GameData.Instance.NewPacket(typeSticker, countPackets, false);
        ParseManager.Instance.SaveAvailableStickers(true, true);
        ReInit();

        if (GameData.Instance.CountSales < GameSettings.Instance.CountSalesInDay)
        {
            if (stickersTabButtons.IsActiveAll)
            {
                AnimateStickersInStikersTab(0, 0);
            }
            else if (stickersTabButtons.IsActiveStick)
            {
                StickButtonClick();
            }
            else
            {
                SellButtonClick();
            }
        }
        else
        {
            ResetFlagsSell();
            stickersTabButtons.SetDefaultState();
            ShowSellingStickersClosedPopup(AllButtonClickNoReturn);
        }
    }

    private void CloseActivePopupOrQuit()
    {
        if (!isAllInited)
        {
            return;
        }
        GameObject active = null;
        Action actionQuit = null;
        foreach (var item in listPopup)
        {
            if (item.Key.activeSelf)
            {
                if (active == null)
                {
                    active = item.Key;
                    actionQuit = item.Value;
                }
                else
                {
                    if(item.Key.transform.GetSiblingIndex() > active.transform.GetSiblingIndex())
                    {
                        active = item.Key;
                        actionQuit = item.Value;
                    }
                }
            }
        }

        if (active == null)
        {
            ShowMessagePopupWithNo("Exit Game", "Do you really want to quit?", true, () => Application.Quit());
        }
        else if(actionQuit != null)
        {
            actionQuit();
        }

    }

    public bool IsFullAlbum()
    {
        bool isFullAlbom = true;
        foreach (var item in PlacementStickersDict)
        {
            if(item.Value.isTemplate)
            {
                isFullAlbom = false;
                break;
            }
        }

        Crown.SetActive(isFullAlbom);

        return isFullAlbom;
    }

    private void ReInitPlacementStickersDict()
    {
        Dictionary<Stickers.rowIds, StickerData> StickersAvailable = GameData.Instance.StickersAvailable;
        foreach (var item in PlacementStickersDict)
        {
            item.Value.IsTemplate = !StickersAvailable.ContainsKey(item.Key) || 
                (StickersAvailable.ContainsKey(item.Key) && StickersAvailable[item.Key].IsStick);
        }
        IsFullAlbum();
    }

    public void GetRewardForPurchasing(Products product)
    {
        if(product == Products.id_small_set)
        {
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Common, 4, false);
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 1, false);
            ShowMessagePopup("Congratulation", "You are getting 4 common\r\nand 1 uncommon packets!", true, () => UpdateHomeButtons());
        }
        else if(product == Products.id_middle_pack)
        {
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Common, 6, false);
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 2, false);
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Rare, 2, false);
            GameData.Instance.AdsActive = false;
            ParseManager.Instance.SaveAvailableStickers(true);
            ShowMessagePopup("Congratulation", "You are getting 6 common\r\nand 2 uncommon and 2 rare packets\r\n and NO ADS!", true, () => UpdateHomeButtons());
        }
        else if(product == Products.id_big_pack)
        {
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Common, 10, false);
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Uncommon, 5, false);
            GameData.Instance.NewPacket(TypeStickers.rowIds.Id_Rare, 6, false);
            GameData.Instance.AdsActive = false;
            ParseManager.Instance.SaveAvailableStickers(true);
            ShowMessagePopup("Congratulation", "You are getting 10 common\r\nand 5 uncommon and 6 rare packets\r\n and NO ADS!", true, () => UpdateHomeButtons());
        }

        HideShopPopup();
    }


    public void PlaySoundForPageInAlbum(int numberPage)
    {
        AudioSource audio = Pages[ToolBar.GetButtons()[numberPage].Id].AudioPage;
        if(audio != null)
        {
            if (prevPrevAudioForPage != null && prevPrevAudioForPage.isPlaying)
            {
                prevPrevAudioForPage.Stop();
            }
            if (prevAudioForPage != null && prevAudioForPage.isPlaying)
            {
                prevAudioForPage.volume = 0.5f;
            }
            SoundManager.Instance.PlayAudioSource(audio);
            prevPrevAudioForPage = prevAudioForPage;
            prevAudioForPage = audio;
        }
        
    }

    public void UpdateGalery()
    {
        GameData.Instance.StickersGallery.Clear();
        foreach (var item in ParseManager.Instance.Gallery)
        {
            if(GameData.Instance.StickersGallery.ContainsKey(item.Key))
            {
                GameData.Instance.StickersGallery[item.Key] = item.Value;
            }
            else
            {
                GameData.Instance.StickersGallery.Add(item.Key, item.Value);
            }
        }
    }

    public void OnDestroy()
    {
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
    }
}
