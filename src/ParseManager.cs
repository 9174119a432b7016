using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Parse;
using System.Threading.Tasks;
using System.Linq;
using Google2u;


public class ParseManager : MonoBehaviour
{

    public delegate void PurchasedPacketDelegate(bool purchased, long sessions);
    public event PurchasedPacketDelegate PurchasedPacketInvoke;


    private static ParseManager _instance;
    public static ParseManager Instance
    {
        get
        {
            return _instance;
        }
    }

    int GameID
    {
        get
        {
            return 0;
        }
    }


    private string UserID;
    string OS
    {
        get
        {
            return "android";
        }
    }
    string OSVersion
    {
        get
        {
            return SystemInfo.operatingSystem;
        }
    }

    DateTime SystemTime
    {
        get
        {
            return System.DateTime.Now;
        }
    }




    #region Save Available Stickers
    private const string TABLE_AVAILABLE_STICKERS = "AvailableStickers";
    private const string TABLE_MORE_GAMES = "MoreGames";
    private const string TABLE_GALERY = "Gallery";
    private const string FIELD_PARSE_USER = "ParseUser";
    private const string FIELD_STICKERS = "Stickers";
    private const string FIELD_ADS_ACTIVE = "AdsActive";
    private const string FIELD_COUNT_STICKED = "CountSticked";
    private const string FIELD_COUNT_AVAIABLE = "AvaiableStickers";
    private const string FIELD_FACEBOOK_ID = "FacebookId";
    private const string FIELD_STICKER_PERCENT = "StickerPercent";
    private const string FIELD_PURCHASED_PACKET = "PurchasedPacket";
    private const string FIELD_BOUGHT_PACKET = "boughtPacket";
    private const string FIELD_BOUGHT_PACKETS = "BoughtPackets";
    private const string FIELD_SESSIONS_BEFORE_IAP = "SessionsBeforeIAP";
    private const string FIELD_SESSIONS_PLAYED = "SessionsPlayed";
    private const string FIELD_VIDEO_ADS_VIEWED = "VideoAdsViewed";
    private const string FIELD_COUNT_COMMON = "CountCommon";
    private const string FIELD_COUNT_UNCOMMON = "CountUncommon";
    private const string FIELD_COUNT_RARE = "CountRare";
    private const string FIELD_COUNT_FREE = "CountFree";
    private const string FIELD_IS_GLUE_ALL = "IsGlueAll";
    private const string FIELD_NAME = "Name";
    private const string FIELD_LINK_PICTURE = "LinkPicture";
    private const string FIELD_LINK_INSTALL = "LinkInstall";
    private const string FIELD_PLAYER_ID = "PlayerId"; 
    private const string FIELD_STICKER_ID = "StickerId";
    private const string FIELD_STICKER_CODE = "StickerCode";

    private const float MIN_TIME_REQUEST = 60f;
    private const float MIN_TIME_MORE_GAMES = 300f; //5 мин

    private bool isGetTradeMessages = false; //происходит процесс работы с сообщениями
    private float nextTimeGetTradeMessages = 0; //время когда можно обновить

    private bool isGetMoreGames = false;
    private bool isGetMyTownGames = false;
    private float nextTimeGetMoreGames = 0; //время когда можно обновить

    //Обмен стикерами
    private Dictionary<string, Dictionary<Stickers.rowIds, StickerData>> friendsStickers;

    private Dictionary<Stickers.rowIds, string> StickersGallery;

    //Кросс маркетинг
    private IList<MoreGameInfo> moreGames;

    /// <summary>
    /// Get More Games from Server
    /// </summary>
    public bool IsSuccessLastGetMoreGames { get; private set; }
    public IList<MoreGameInfo> MoreGames
    {
        get
        {
            return moreGames;
        }
    }
    public Dictionary<Stickers.rowIds, string> Gallery
    {
        get
        {
            return StickersGallery;
        }
    }
    public bool IsNeedFirstSynchronisation { get; private set; }

    private bool updateOnlyServer;
    private bool updateOnlyServerWithoutSynchro;

    #endregion




    #region Init

    public bool IsResetCompleted { get; private set; }


    void Start()
    {

        //Only use only instance parse manager
        if (_instance)
        {
            return;
        }

#if UNITY_EDITOR
        UserID = SystemInfo.deviceUniqueIdentifier;
#else
        UserID = SystemInfo.deviceUniqueIdentifier;
#endif

        IsNeedFirstSynchronisation = true;
        _instance = this;




        ParseClient.Initialize(new ParseClient.Configuration
        {
            ApplicationId = "YOUR_PARSE_APPLICATION_ID",
            WindowsKey = "YOUR_PARSE_CLIENT_KEY",
            Server = "https://parseapi.back4app.com"
        }
        );
        
        friendsStickers = new Dictionary<string, Dictionary<Stickers.rowIds, StickerData>>();
        moreGames = new List<MoreGameInfo>();
        StickersGallery = new Dictionary<Stickers.rowIds, string>();
        CheckRegisteredUser();

        Debug.Log("Device ID = [" + UserID + "]");
    }




    /// <summary>
    /// Проверка на синхронизацию данных, если только 
    /// </summary>
    public void ReCheckRegisterUser()
    {
        if (IsNeedFirstSynchronisation)
        {
            CheckRegisteredUser();
        }
    
    }


    public void ReLogin()
    {
    }
    #endregion


    #region Synchronisation


    private void Synchronisation(Task<ParseObject> task)
    {
        Debug.Log("Synchronisation");

        ParseObject serverStickers = null;

        #region Initialize

        IList<object> serverStickersDataIL = new List<object>();
        Dictionary<Stickers.rowIds, StickerData> serverStickersDict = null;
        IList<object> serverBoughtProductsIL = new List<object>();
        Dictionary<Products, ProductsData> serverBoughtProductsDict = new Dictionary<Products, ProductsData>();
        

        bool isNeedUpdateForStickers = false;
        bool isNeedUpdateServer = false;
        
        bool isFirstSubmit = true;
        #endregion



        serverStickersDict = new Dictionary<Stickers.rowIds, StickerData>();
        int countSticked = 0;
        int countAvaiable = 0;

        long serverVideoAdsViewed = 0;

        
        if (task.IsCompleted && !task.IsCanceled && !task.IsFaulted)
        {
            serverStickers = task.Result;

            IsNeedFirstSynchronisation = false;


            if (serverStickers != null)
            {
                serverStickersDataIL = (IList<object>)serverStickers[FIELD_STICKERS];

                isFirstSubmit = serverStickers.ObjectId == null;

                if (serverStickersDataIL == null)
                    serverStickersDataIL = new List<object>();

                //Создаем словарь из таблицы сервера
                if (serverStickersDataIL.Count > 0 && !updateOnlyServerWithoutSynchro)
                {
                    for (int i = 0; i < serverStickersDataIL.Count; i += 4)
                    {
                        StickerData newDataSticker = new StickerData((string)serverStickersDataIL[i], (int)(long)serverStickersDataIL[i + 1], (bool)serverStickersDataIL[i + 2], (bool)serverStickersDataIL[i + 3]);
                        serverStickersDict.Add((Stickers.rowIds)System.Enum.Parse(typeof(Stickers.rowIds), newDataSticker.StickerId), newDataSticker);

                        if (!newDataSticker.IsStick)
                            countSticked++;

                        countAvaiable++;
                    }
                }

                serverBoughtProductsIL = (IList<object>)serverStickers[FIELD_BOUGHT_PACKETS];

                if (serverBoughtProductsIL == null)
                    serverBoughtProductsIL = new List<object>();

                if (serverBoughtProductsIL.Count > 0)
                {
                    for (int i = 0; i < serverBoughtProductsIL.Count; i += 2)
                    {
                        ProductsData BoughtProduct = new ProductsData((string)serverBoughtProductsIL[i], (int)(long)serverBoughtProductsIL[i + 1]);
                        serverBoughtProductsDict.Add((Products)System.Enum.Parse(typeof(Products), BoughtProduct.product), BoughtProduct);
                    }
                }

                object purchasedPacketValue;
                try { purchasedPacketValue = serverStickers[FIELD_PURCHASED_PACKET]; }
                catch (Exception) { purchasedPacketValue = null; }
                bool serverPurchasedPacket = purchasedPacketValue == null ? false : (bool)purchasedPacketValue;


                object sessionsBeforeIAPValue;
                try { sessionsBeforeIAPValue = serverStickers[FIELD_SESSIONS_BEFORE_IAP]; }
                catch (Exception) { sessionsBeforeIAPValue = null; }
                long serverSessionsBeforeIAP = sessionsBeforeIAPValue == null ? 0 : (long)sessionsBeforeIAPValue;

                if(PurchasedPacketInvoke != null)
                    PurchasedPacketInvoke(serverPurchasedPacket, serverSessionsBeforeIAP);


                object videoAdsViewedValue;
                try { videoAdsViewedValue = serverStickers[FIELD_VIDEO_ADS_VIEWED]; }
                catch (Exception)
                {
                    videoAdsViewedValue = null;
                }

                serverVideoAdsViewed = videoAdsViewedValue == null ? 0 : (long)videoAdsViewedValue;

                object adsActiveValue;
                try
                {
                    adsActiveValue = serverStickers[FIELD_ADS_ACTIVE];
                }
                catch (Exception)
                {
                    adsActiveValue = null;
                }
                bool serverAdsActive = adsActiveValue == null ? true : (bool)adsActiveValue;

                if (!serverAdsActive)
                {
                    GameData.Instance.AdsActive = false;
                    GameManager.Instance.IsNeedSaveGameData = true;
                }
                else
                {
                    if (!GameData.Instance.AdsActive)
                    {
                        serverStickers[FIELD_ADS_ACTIVE] = false;
                        isNeedUpdateServer = true;
                    }
                }
            }
        }
        else 
        //Ошибка получения данных с сервера
        {

            GameManager.Instance.isWaitParse = false;

            Debug.Log("Error get info from parse!");
            ParseErrorHandler.HandleParseError(task.Exception);
            return;
        }



        #region Merge info on Client and Sever
        foreach (KeyValuePair<Stickers.rowIds, StickerData> stick in GameData.Instance.StickersAvailable)
        {
            if (serverStickersDict.ContainsKey(stick.Key))
            {
                if (serverStickersDict[stick.Key].Count != stick.Value.Count)
                {
                    int serverCount = serverStickersDict[stick.Key].Count + (!serverStickersDict[stick.Key].IsStick ? 1 : 0);
                    int localCount = stick.Value.Count + (!stick.Value.IsStick ? 1 : 0);

                    serverStickersDict[stick.Key].Count = Math.Max(localCount, serverCount) - ((serverStickersDict[stick.Key].IsStick && stick.Value.IsStick) ? 0 : 1);

                    isNeedUpdateForStickers = true;
                }

                
                if (serverStickersDict[stick.Key].IsNew != stick.Value.IsNew)
                {
                    serverStickersDict[stick.Key].IsNew = false;
                    isNeedUpdateForStickers = true;
                }
                if (serverStickersDict[stick.Key].IsStick != stick.Value.IsStick)
                {
                    serverStickersDict[stick.Key].IsStick = false;
                    isNeedUpdateForStickers = true;
                }
                   
                
            }
            else
            {
                serverStickersDict.Add(stick.Key, stick.Value);
                isNeedUpdateForStickers = true;
            }
        }
        #endregion



        if (isNeedUpdateForStickers)
        {
            countSticked = 0;
            countAvaiable = 0;
            serverStickersDataIL.Clear(); //пересоздаем список для отправки на сервера

            foreach (KeyValuePair<Stickers.rowIds, StickerData> stick in serverStickersDict)
            {
                serverStickersDataIL.Add(stick.Key.ToString());
                serverStickersDataIL.Add(stick.Value.Count);
                serverStickersDataIL.Add(stick.Value.IsNew);
                serverStickersDataIL.Add(stick.Value.IsStick);

                if (!stick.Value.IsStick)
                    countSticked++;

                countAvaiable++;
            }
        }



        bool isNeedUpdateProducts = false;

        foreach (KeyValuePair<Products, ProductsData> buyProduct in GameData.Instance.BoughtProducts)
        {
            if (serverBoughtProductsDict.ContainsKey(buyProduct.Key))
            {
                if (serverBoughtProductsDict[buyProduct.Key].count < buyProduct.Value.count)
                {
                    serverBoughtProductsDict[buyProduct.Key].count = buyProduct.Value.count;
                    isNeedUpdateProducts = true;
                }
            }
            else
            {
                serverBoughtProductsDict.Add(buyProduct.Key, buyProduct.Value);
                isNeedUpdateProducts = true;
            }
        }

        if (isNeedUpdateProducts)
        {
            serverBoughtProductsIL.Clear();
            foreach (KeyValuePair<Products, ProductsData> product in serverBoughtProductsDict)
            {
                serverBoughtProductsIL.Add(product.Key.ToString());
                serverBoughtProductsIL.Add(product.Value.count);
            }
        }

        if (isFirstSubmit)
        {

            Debug.Log("Server was empty");
            ParseObject stickersAvailable = new ParseObject(TABLE_AVAILABLE_STICKERS);
            stickersAvailable[FIELD_STICKERS] = serverStickersDataIL;
            stickersAvailable[FIELD_STICKER_PERCENT] = GameManager.Instance.MyProgress * 100;
            stickersAvailable[FIELD_PURCHASED_PACKET] = false;
            stickersAvailable[FIELD_BOUGHT_PACKETS] = serverBoughtProductsIL;
            stickersAvailable[FIELD_SESSIONS_BEFORE_IAP] = 0;
            stickersAvailable[FIELD_VIDEO_ADS_VIEWED] = UnityAdsHandler.Instance.videoAdsViewed;
            stickersAvailable[FIELD_COUNT_STICKED] = countSticked;
            stickersAvailable[FIELD_COUNT_AVAIABLE] = countAvaiable;
            stickersAvailable[FIELD_FACEBOOK_ID] = UserID;
            stickersAvailable[FIELD_ADS_ACTIVE] = GameData.Instance.AdsActive;
            GameData.Instance.CountCommonPackets += 2;
            GameData.Instance.CountRarePackets += 1;
            GameData.Instance.IsGetFirstFreePacks = true;
            stickersAvailable[FIELD_COUNT_COMMON] = GameData.Instance.CountCommonPackets;
            stickersAvailable[FIELD_COUNT_UNCOMMON] = GameData.Instance.CountUncommonPackets;
            stickersAvailable[FIELD_COUNT_RARE] = GameData.Instance.CountRarePackets;
            stickersAvailable[FIELD_COUNT_FREE] = GameData.Instance.CountFreePackets;
            stickersAvailable[FIELD_IS_GLUE_ALL] = GameData.Instance.IsGiveStickersForGlueAll;

            
            Debug.Log("Get the first free packages");


            stickersAvailable.SaveAsync().ContinueWith(t =>
            {
                if (t.IsCompleted && !t.IsFaulted && !t.IsCanceled)
                {
                    GameData.Instance.ParseStickersId = stickersAvailable.ObjectId;                   
                }
                else
                {
                    Debug.Log("Error save info to parse!");
                    ParseErrorHandler.HandleParseError(t.Exception);
                }
            });

            Debug.Log("First save stickers on Server");
            GameManager.Instance.IsNeedSaveGameData = true;
        }
        else if ((isNeedUpdateForStickers || (GameData.Instance.StickersAvailable.Count != serverStickersDict.Count)) && 
            serverStickersDataIL.Count > 0 || isNeedUpdateServer)
        {
            serverStickers[FIELD_STICKERS] = serverStickersDataIL;
            serverStickers[FIELD_COUNT_STICKED] = countSticked;
            serverStickers[FIELD_COUNT_AVAIABLE] = countAvaiable;
            serverStickers[FIELD_STICKER_PERCENT] = GameManager.Instance.MyProgress * 100;
            serverStickers[FIELD_SESSIONS_PLAYED] = IAPManager.Instance.sessionsPlayed;
            serverStickers[FIELD_PURCHASED_PACKET] = IAPManager.Instance.purchasedPacket;
            serverStickers[FIELD_BOUGHT_PACKETS] = serverBoughtProductsIL;

            if (IAPManager.Instance.purchasedPacket)
            {
                serverStickers[FIELD_SESSIONS_BEFORE_IAP] = IAPManager.Instance.sessionsBeforeIAP;
                serverStickers[FIELD_BOUGHT_PACKET] = IAPManager.Instance.boughtProduct.ToString();
            }
            else
                serverStickers[FIELD_SESSIONS_BEFORE_IAP] =  0;


            if (GameData.Instance.IsGetFirstFreePacks)
            {
                serverStickers[FIELD_COUNT_COMMON] = GameData.Instance.CountCommonPackets;
                serverStickers[FIELD_COUNT_UNCOMMON] = GameData.Instance.CountUncommonPackets;
                serverStickers[FIELD_COUNT_RARE] = GameData.Instance.CountRarePackets;
                serverStickers[FIELD_COUNT_FREE] = GameData.Instance.CountFreePackets;
                serverStickers[FIELD_IS_GLUE_ALL] = GameData.Instance.IsGiveStickersForGlueAll;
            }
            else
            {
                Debug.Log("Restory packages from server after reset local settings");
                GameData.Instance.IsGetFirstFreePacks = true;

                bool isServerHaveGetFreePacks = false;

                try
                {
                    isServerHaveGetFreePacks = serverStickers[FIELD_COUNT_COMMON] != null && serverStickers[FIELD_COUNT_UNCOMMON] != null &&
                        serverStickers[FIELD_COUNT_RARE] != null && serverStickers[FIELD_COUNT_FREE] != null && serverStickers[FIELD_IS_GLUE_ALL] != null;
                }
                catch (Exception)
                {
                }

                if (isServerHaveGetFreePacks)
                {
                    GameData.Instance.CountCommonPackets = (int)(long)serverStickers[FIELD_COUNT_COMMON];
                    GameData.Instance.CountUncommonPackets = (int)(long)serverStickers[FIELD_COUNT_UNCOMMON];
                    GameData.Instance.CountRarePackets = (int)(long)serverStickers[FIELD_COUNT_RARE];
                    GameData.Instance.CountFreePackets = (int)(long)serverStickers[FIELD_COUNT_FREE];
                    GameData.Instance.IsGiveStickersForGlueAll = (bool)serverStickers[FIELD_IS_GLUE_ALL];
                    GameManager.Instance.IsNeedSaveGameData = true;
                }
                else
                {
                    serverStickers[FIELD_COUNT_COMMON] = GameData.Instance.CountCommonPackets;
                    serverStickers[FIELD_COUNT_UNCOMMON] = GameData.Instance.CountUncommonPackets;
                    serverStickers[FIELD_COUNT_RARE] = GameData.Instance.CountRarePackets;
                    serverStickers[FIELD_COUNT_FREE] = GameData.Instance.CountFreePackets;
                    serverStickers[FIELD_IS_GLUE_ALL] = GameData.Instance.IsGiveStickersForGlueAll;
                }
            }

            if (serverVideoAdsViewed != UnityAdsHandler.Instance.videoAdsViewed)
            {
                serverStickers[FIELD_VIDEO_ADS_VIEWED] = serverVideoAdsViewed + UnityAdsHandler.Instance.videoAdsViewed;
                UnityAdsHandler.Instance.videoAdsViewed = 0;
            }


            serverStickers.SaveAsync().ContinueWith(t =>
            {
                if (t.IsCompleted && !t.IsFaulted && !t.IsCanceled)
                {
                    GameData.Instance.ParseStickersId = serverStickers.ObjectId;
                }
                else
                {
                    Debug.Log("Error save info to parse!");
                    ParseErrorHandler.HandleParseError(t.Exception);
                }
            });

            Debug.Log("Update stickers on Server");

            if (!updateOnlyServer)
            {
                GameManager.Instance.UpdateStickersFromServer(serverStickersDict);
                Debug.Log("Update stickers from Server");
            }
        }
        else
        {
            Debug.Log("Synchronization is not necessary");
        }

        GameManager.Instance.isWaitParse = false;
    }


    void SaveAvailableStickersInner()
    {
        SaveAvailableStickers();
    }

    public void SaveAvailableStickers(bool updateOnlyServer = false, bool updateOnlyServerWithoutSynchro = false)
    {
        this.updateOnlyServer = updateOnlyServer;
        this.updateOnlyServerWithoutSynchro = updateOnlyServerWithoutSynchro;
    

        Debug.Log("SaveAvailableStickers");


        if (UserID != null)
        {
            ParseQuery<ParseObject> query = ParseObject.GetQuery(TABLE_AVAILABLE_STICKERS).WhereEqualTo(FIELD_FACEBOOK_ID, UserID);
            query.FirstOrDefaultAsync().ContinueWith(Synchronisation);
        }
        else
        {
            GameManager.Instance.isWaitParse = false;
        }
    }



    #endregion

    #region Cross Marketing
    public System.Threading.Tasks.Task GetMoreGames()
    {
         if (isGetMoreGames || Time.realtimeSinceStartup < nextTimeGetMoreGames && IsSuccessLastGetMoreGames)
            return null;


        isGetMoreGames = true;
        nextTimeGetMoreGames = Time.realtimeSinceStartup + MIN_TIME_MORE_GAMES;

        System.Threading.Tasks.Task getMoreGamesTask = ParseObject.GetQuery(TABLE_MORE_GAMES).FindAsync().ContinueWith(t =>
        {
            if (!t.IsFaulted && !t.IsCanceled)
            {
                List<MoreGameInfo> games = new List<MoreGameInfo>();

                foreach (ParseObject row in t.Result)
                {                    MoreGameInfo info = new MoreGameInfo((string)row[FIELD_NAME], (string)row[FIELD_LINK_PICTURE], (string)row[FIELD_LINK_INSTALL]);
                    games.Add(info);
                }
                moreGames = games;

                IsSuccessLastGetMoreGames = true;
            }
            else
            {
                IsSuccessLastGetMoreGames = false;
                Debug.Log("Error get more games from parse!");
                ParseErrorHandler.HandleParseError(t.Exception);
            }


            isGetMoreGames = false;
                       
            return;
        });


        return getMoreGamesTask;
    }
    #endregion



    #region AdSupport Methods

    IEnumerator CoroutineSendStickerAndGetCode(string StickerId, Action<string> callBack)
    {
        IDictionary<string, object> dict = new Dictionary<string, object>()
        {
            { FIELD_PLAYER_ID, UserID},
            { FIELD_STICKER_ID, StickerId},
        };

        Task<string> task = ParseCloud.CallFunctionAsync<string>("GenerateStickerCode", dict);
        while (!task.IsCompleted)
            yield return null;
            
        Debug.Log("GenerateStickerCode completed");

        
        if (task.IsCanceled || task.IsFaulted)
        {
            Debug.Log("Error execute cloud function!");
            if (callBack != null)
                callBack(string.Empty);
            ParseErrorHandler.HandleParseError(task.Exception);
            GameManager.Instance.ShowInternetError();
        }
        else
        {
            Debug.Log(task.Result);
            if (callBack != null)
            {
                callBack(task.Result);
            }
        }
    }

    public void SendStickerAndGetCode(string StickerId, Action<string> callBack)
    {
        StartCoroutine(CoroutineSendStickerAndGetCode(StickerId, callBack));
        Debug.Log("SendStickerAndGetCode execute");
    }

    IEnumerator CoroutineGetStickerForCode(string code, Action<string> callBack)
    {
        IDictionary<string, object> dict = new Dictionary<string, object>()
        {
            { FIELD_STICKER_CODE, code},
        };

        Task<string> task = ParseCloud.CallFunctionAsync<string>("GetStickersForCode", dict);
        while (!task.IsCompleted)
            yield return null;


        Debug.Log("GetStickersForCode completed");

        if (task.IsCanceled || task.IsFaulted)
        {
            Debug.Log("Error execute cloud function!");
            if (callBack != null)
                callBack(string.Empty);
            ParseErrorHandler.HandleParseError(task.Exception);
            GameManager.Instance.ShowInternetError();
        }
        else
        {
            Debug.Log(task.Result);
            if (callBack != null)
            {
                callBack(task.Result);
            }
        }
    }

    public void GetStickerForCode(string code, Action<string> callBack)
    {
        StartCoroutine(CoroutineGetStickerForCode(code, callBack));
        Debug.Log("GetStickerForCode execute");
    }

    private void GetGalleryFromServerInner()
    {
        GetGalleryFromServer(ActionGetGalleryFromServer);
    }

    Action ActionGetGalleryFromServer;

    public void GetGalleryFromServer(Action callBack)
    {
        if (callBack == null)
            return;

        ParseQuery<ParseObject> query = ParseObject.GetQuery(TABLE_GALERY).WhereEqualTo(FIELD_PLAYER_ID, UserID);

        query.FindAsync().ContinueWith(t =>
        {

            

            if (!t.IsFaulted && !t.IsCanceled)
            {

                StickersGallery.Clear();


                foreach (ParseObject row in t.Result)
                {
                    Stickers.rowIds key = GameManager.Instance.GetStickerIdByStr((string)row[FIELD_STICKER_ID]);

                    if (!StickersGallery.ContainsKey(key))
                        StickersGallery.Add(key, (string)row[FIELD_STICKER_CODE]);
                }


                callBack();
            }
            else
            {                
                ParseErrorHandler.HandleParseError(t.Exception);
            }
        });
    }
    #endregion





    void Reset(Task<ParseObject> task)
    {
        ParseObject stickersAvailable = null;
        

        if (task.IsCompleted && !task.IsCanceled && !task.IsFaulted)
        {
            if (task.Result != null)
            {
                stickersAvailable = task.Result;

                Debug.Log("Server will reset!!!");
                stickersAvailable[FIELD_STICKERS] = null;
                stickersAvailable[FIELD_COUNT_STICKED] = 0;
                stickersAvailable[FIELD_COUNT_AVAIABLE] = 0;
                stickersAvailable[FIELD_STICKER_PERCENT] = 0;

                stickersAvailable[FIELD_FACEBOOK_ID] = UserID;
                GameData.Instance.CountCommonPackets = 2;
                GameData.Instance.CountRarePackets = 1;
                GameData.Instance.IsGetFirstFreePacks = true;
                stickersAvailable[FIELD_COUNT_COMMON] = 2;
                stickersAvailable[FIELD_COUNT_UNCOMMON] = 0;
                stickersAvailable[FIELD_COUNT_RARE] = 1;
                stickersAvailable[FIELD_COUNT_FREE] = 0;
                stickersAvailable[FIELD_IS_GLUE_ALL] = false;

                stickersAvailable.SaveAsync().ContinueWith(t =>
                {
                    if (t.IsCompleted && !t.IsFaulted && !t.IsCanceled)
                    {
                        GameData.Instance.ParseStickersId = stickersAvailable.ObjectId;
                        Debug.Log("Server was reset!!!");
                    }
                    else
                    {
                        ParseErrorHandler.HandleParseError(t.Exception);
                    }
                    IsResetCompleted = true;
                });
                return;
            }
        }
        else
        {
            ParseErrorHandler.HandleParseError(task.Exception);
        }

        IsResetCompleted = true;
    }

    public void ResetServerProgress()
    {
        if (UserID != null)
        {
            IsResetCompleted = false;
            ParseQuery<ParseObject> query = ParseObject.GetQuery(TABLE_AVAILABLE_STICKERS).WhereEqualTo(FIELD_FACEBOOK_ID, UserID);
            query.FirstOrDefaultAsync().ContinueWith(Reset);
        }
    }

    void Awake()
    {
        ParseObject.RegisterSubclass<games>();
        ParseObject.RegisterSubclass<games_id>();
        ParseObject.RegisterSubclass<cross_marketing>();
    }


    void CheckRegisteredUser()
    {
        ParseQuery<games> query = new ParseQuery<games>().WhereEqualTo("user_id", UserID);

        query.FindAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {

                print("### PARSE: Error getting games table: " + t.Exception.GetBaseException());
            }
            else
            {
                print("### PARSE: Check if user is registered...");

                IEnumerable<games> result = t.Result;

                int records = 0;
                bool userExists = false;
                foreach (games info in result)
                {
                    records++;
                    if (info.game_id == GameID)
                    {

                        userExists = true;
                    }
                }

                if (records == 0 || !userExists)
                {
                    print("### PARSE: User was not found!");
                    EventsManager.instance.QueueEvent(new System.Action(RegisterUser));
                }
                else
                {
                    print("### PARSE: User is already registered!");
                    EventsManager.instance.QueueEvent(new System.Action(SaveAvailableStickersInner));
                    ActionGetGalleryFromServer = new System.Action(GameManager.Instance.UpdateGalery);
                    EventsManager.instance.QueueEvent(new System.Action(GetGalleryFromServerInner));
                }
            }
        });
    }

    void RegisterUser()
    {
        print("### PARSE: Registering the user...");

        games userGame = new games
        {
            user_id = UserID,
            game_id = GameID,
            os = OS,
            os_version = OSVersion,
            time_stamp = SystemTime
        };
        userGame.SaveAsync().ContinueWith(t =>
        {
            if (t.IsFaulted || t.IsCanceled)
            {
                print("### PARSE: Error creating games table: " + t.Exception.GetBaseException());
            }
            else
            {
                print("### PARSE: Registering user was successfully complete!");

                EventsManager.instance.QueueEvent(new System.Action(SaveAvailableStickersInner));
                ActionGetGalleryFromServer = new System.Action(GameManager.Instance.UpdateGalery);
                EventsManager.instance.QueueEvent(new System.Action(GetGalleryFromServerInner));
                
            }
        });

    }
}
