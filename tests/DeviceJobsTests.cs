/*
 * Exercises device-facing parts of the game after a normal start. These include settings toggles
 * and their saved values, and the free-pack notification scheduled on pause and quit. Other areas
 * are the retry of a failed first sync, push and message popups, the back key, attribution data,
 * the Android permission bridge, trade messages and the friends list. Helpers read private fields
 * of scene objects through SceneBuilder.Get. Platform callbacks are fed in through the engine's
 * deliver and send-message calls, and results are read back from recorded calls, opened URLs and
 * popup texts.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Messaging;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J14 settings, J18 notifications, J19 push message, J20 back key, J21 links and messages,
// J22 attribution, J23 Android permission plug-in, J24 trade messages, J25 friends list.
public class DeviceJobsTests : TestGame
{
    private static Toggle Toggle(string field)
    {
        return SceneBuilder.Get<Toggle>(GameManager.Instance.SettingsPopupWdn, field);
    }

    private static AudioSource Music
    {
        get { return SceneBuilder.Get<AudioSource>(SoundManager.Instance, "Music"); }
    }

    private static string Title(MessagePopup popup)
    {
        return SceneBuilder.Get<Text>(popup, "Title").text;
    }

    private static LocalNotification.StandInNotification Pending()
    {
        // SingleOrDefault throws if two notifications with id 1 are pending, so each scheduling
        // must replace the earlier one, not add another.
        return LocalNotification.StandInPending().SingleOrDefault(n => n.id == 1);
    }

    // The free-pack timer runs: the next free pack is due in the given seconds.
    private static void TimerRunning()
    {
        // Starts the free-pack countdown from the game's current time. The notification delay
        // asserted later is measured against it.
        GameData.Instance.SetTimeForNextFreeStickers();
    }

    [Fact]
    public void SettingsShowSavedTogglesAndKeepChanges()
    {
        GameManager gm = StartGame();
        TimerRunning();
        // Pausing with the timer set schedules the notification, which gives the alerts toggle
        // below something to cancel.
        Engine.ApplicationPause(true);
        Assert.NotNull(Pending());
        GameData.Instance.SoundEnabled = false;
        Click(Find("SettingsButton").transform);
        Run(1f);
        Assert.True(gm.SettingsPopupWdn.gameObject.activeSelf);
        // Music and alerts show their default on state, while sound shows the false value set just
        // before the popup opened.
        Assert.True(Toggle("MusicCheckBox").isOn && !Toggle("SoundCheckBox").isOn && Toggle("AlertsCheckBox").isOn);
        Assert.True(Music.isPlaying);

        Toggle("MusicCheckBox").isOn = false;
        Toggle("AlertsCheckBox").isOn = false;
        // Toggles act at once: music stops and the pending notification is cancelled without
        // another pause.
        Assert.False(Music.isPlaying);
        Assert.Null(Pending());
        Click(Find("PrivacyButton").transform);
        Click(Find("TermsButton").transform);
        Assert.Equal(new[] { GameSettings.Instance.PrivacyPolicyLink, GameSettings.Instance.TermsOfServiceLink }, Engine.OpenedUrls.TakeLast(2));

        // Clearing the private singleton makes GameData.Instance load again from prefs. All three
        // flags then read false, which shows the toggles were saved.
        typeof(GameData).GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Assert.False(GameData.Instance.MusicEnabled || GameData.Instance.SoundEnabled || GameData.Instance.AlertsEnabled);
        // Turning music back on plays it even though sound stays off.
        Toggle("MusicCheckBox").isOn = true;
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void PauseSchedulesTheFreePackNotificationResumeCancelsAndQuitSchedules()
    {
        StartGame();
        TimerRunning();
        Engine.ApplicationPause(true);
        // The delay may be up to two seconds below SecondsNextFreePacket, but never above it.
        Assert.InRange(Pending().delay, GameSettings.Instance.SecondsNextFreePacket - 2, GameSettings.Instance.SecondsNextFreePacket);
        Engine.ApplicationPause(false);
        Assert.Null(Pending());
        Engine.ApplicationQuit();
        Assert.NotNull(Pending());
    }

    [Fact]
    public void NoNotificationWithAlertsOffOrNoTimer()
    {
        StartGame();
        // -1 means no timer is running. The packet tests in GameDataTests also expect this value
        // after opening a free pack.
        GameData.Instance.NextTimeFreeStickers = -1;
        Engine.ApplicationPause(true);
        Assert.Null(Pending());
        TimerRunning();
        GameData.Instance.AlertsEnabled = false;
        Engine.ApplicationQuit();
        Assert.Null(Pending());
    }

    [Fact]
    public void ResumeRetriesTheFirstSynchronisationThatFailed()
    {
        // With the server unreachable, the first sync fails and stays flagged as still needed.
        Parse.ParseClient.ServerUnreachable = true;
        StartGame();
        Run(2f);
        Assert.True(ParseManager.Instance.IsNeedFirstSynchronisation);
        Parse.ParseClient.ServerUnreachable = false;
        // A pause followed by a resume retries the sync. Success shows up as one AvailableStickers
        // row on the server.
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        RunUntil(() => ServerRows("AvailableStickers").Count == 1);
    }

    [Fact]
    public void PushMessageOpensTheMessagePopup()
    {
        GameManager gm = StartGame();
        // The title and body of the delivered message end up in the popup's Title and Message
        // texts.
        FirebaseMessaging.StandInDeliverMessage("service", "Hello", "New stickers are here");
        Run(1f);
        Assert.True(gm.MessagePopupWnd.gameObject.activeSelf);
        Assert.Equal("Hello", Title(gm.MessagePopupWnd));
        Assert.Equal("New stickers are here", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Message").text);
    }

    [Fact]
    public void BackKeyClosesTheTopPopupThenAsksToExit()
    {
        GameManager gm = StartGame();
        gm.ShowSettings();
        gm.ShowInternetError();
        Run(1f);
        // The first Escape closes only the internet-error popup opened last and leaves settings
        // open. The second Escape closes settings.
        Engine.KeyUp(KeyCode.Escape);
        Run(1.5f);
        Assert.False(gm.MessagePopupWnd.gameObject.activeSelf);
        Assert.True(gm.SettingsPopupWdn.gameObject.activeSelf);
        Engine.KeyUp(KeyCode.Escape);
        Run(1.5f);
        Assert.False(gm.SettingsPopupWdn.gameObject.activeSelf);

        // With no popup left, Escape opens the exit prompt, and the quit request is raised only by
        // its Ok button.
        Engine.KeyUp(KeyCode.Escape);
        Run(1f);
        Assert.Equal("Exit Game", Title(gm.MessagePopupWhithNoWnd));
        Assert.False(Engine.QuitRequested);
        Click(SceneBuilder.Get<Button>(gm.MessagePopupWhithNoWnd, "ButtonOk"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LinksAndMessagesOpen()
    {
        GameManager gm = StartGame();
        Click(Find("FacebookButton").transform);
        Run(1f);
        Assert.Equal(GameSettings.Instance.FacebookLink, Engine.OpenedUrls.Last());
        Click(Find("InviteButton").transform);
        Assert.Equal("Invite Friends", Title(gm.MessagePopupWnd));
        Click(Find("StickersButton").transform);
        Run(2f);
        // The disabled stick button shows the New Stickers message instead of sticking.
        Click(Find("StickButtonDisabled").transform);
        Assert.Equal("New Stickers", Title(gm.MessagePopupWnd));
        // ShowInternetError sets a new title on the popup that is already open, and the popup
        // stays active.
        gm.ShowInternetError();
        Assert.Equal("Oops!", Title(gm.MessagePopupWnd));
        Run(1f);
        Assert.True(gm.MessagePopupWnd.gameObject.activeSelf);
    }

    [Fact]
    public void AttributionGivesTheMediaSourceAndTellsListeners()
    {
        Engine.LoadScene("Game");
        Appsflyer appsflyer = Appsflyer.Instance;
        appsflyer.AppsflyerKey = "key1";
        appsflyer.appIds.android = "com.maker.album";
        RunUntil(() => GameManager.Instance.isAllInited);
        Assert.Contains("setAppsFlyerKey(key1)", AppsFlyer.StandInCalls);
        Assert.Contains("setAppID(com.maker.album)", AppsFlyer.StandInCalls);
        List<string> told = new List<string>();
        appsflyer.OnAppsflyerComplete += told.Add;

        // The call returns true when the data is taken, and media_source fills MediaSource.
        Assert.True(AppsFlyer.StandInDeliverConversionData("{\"media_source\":\"partner\",\"campaign\":\"c\"}"));
        Assert.Equal("partner", appsflyer.MediaSource);
        // Data without media_source, and also an error, still notify listeners with the last known
        // value. So three deliveries give three "partner" entries.
        AppsFlyer.StandInDeliverConversionData("{\"campaign\":\"c\"}");
        AppsFlyer.StandInDeliverConversionDataError("timeout");
        Assert.Equal(new[] { "partner", "partner", "partner" }, told);
    }

    [Fact]
    public void PermissionRequestAnswersTheCallback()
    {
        StartGame();
        FrameworkAndroidPluginInterface.PermissionResult? result = null;
        // The request reaches the plugin class by name, and the answer comes back as a Unity
        // message whose argument "1" maps to Allow.
        FrameworkAndroidPluginInterface.RequestPermission(FrameworkAndroidPluginInterface.AndroidPermission.CAMERA, r => result = r);
        Assert.Contains(FrameworkAndroidPluginInterface.PackageClassName + ".requestPermission(android.permission.CAMERA)", AndroidJavaObject.StandInCalls);
        Assert.True(AndroidJavaObject.StandInUnitySendMessage("FrameworkAndroidPluginInterfaceObject", "PermissionRequestResult", "1"));
        Assert.Equal(FrameworkAndroidPluginInterface.PermissionResult.Allow, result);
        // Even after the Allow answer, both checks report false and used memory reads 0.
        Assert.False(FrameworkAndroidPluginInterface.IsBlocked(FrameworkAndroidPluginInterface.AndroidPermission.CAMERA));
        Assert.False(FrameworkAndroidPluginInterface.IsPermitted(FrameworkAndroidPluginInterface.AndroidPermission.CAMERA));
        Assert.Equal(0f, FrameworkAndroidPluginInterface.GetUsedMemoryInMB());
    }

    [Fact]
    public void TradeMessagesShowRequestsFirstAndOkAddsTheTradedStickers()
    {
        GameManager gm = StartGame();
        TradeStickers trade = gm.TradeDuplicatedStikersPopupWnd.GetComponent<TradeStickers>();
        // A trade entry holds a sticker id followed by its count as a long. A request entry holds
        // only the id, and its message reads 1x.
        Dictionary<string, IList<object>> forTrade = new Dictionary<string, IList<object>> { ["friend1"] = new List<object> { "Id_beach2", 2L } };
        Dictionary<string, IList<object>> forRequest = new Dictionary<string, IList<object>> { ["friend2"] = new List<object> { "Id_beach1" } };
        gm.TradeDuplicatedStikersPopupWnd.SetActive(true);
        trade.Init(forTrade, forRequest);
        Text message = SceneBuilder.Get<Text>(trade, "currentMessages");
        // Requests show before trades, and countMessages gives how many messages remain after the
        // current one.
        Assert.Equal("Asks for 1x \"" + gm.GetStickerName("Id_beach1") + "\"!", message.text);
        Assert.Equal("1", SceneBuilder.Get<Text>(trade, "countMessages").text);

        // No removes the entry from the friend's list in place, so the caller's list ends up
        // empty.
        Click(SceneBuilder.Get<Button>(trade, "NoBtn"));
        Assert.Empty(forRequest["friend2"]);
        Run(1.5f);
        trade.InitNext();
        Assert.Equal("Sends you 2x \"" + gm.GetStickerName("Id_beach2") + "\"!", message.text);
        Assert.Equal("0", SceneBuilder.Get<Text>(trade, "countMessages").text);
        // Counts the held stickers before Ok, using 0 when the sticker is not held.
        int before = GameData.Instance.StickersAvailable.TryGetValue(Stickers.rowIds.Id_beach2, out StickerData d) ? d.Count : 0;
        Click(SceneBuilder.Get<Button>(trade, "OkBtn"));
        Assert.Equal(before + 2, GameData.Instance.StickersAvailable[Stickers.rowIds.Id_beach2].Count);
        Assert.Empty(forTrade["friend1"]);

        // No, then Ok while the answer shows: one message, one entry removed.
        Run(1.5f);
        List<object> asked = new List<object> { "Id_beach1", "Id_beach3" };
        trade.Init(new Dictionary<string, IList<object>>(), new Dictionary<string, IList<object>> { ["friend2"] = asked });
        // asked is the very list passed to Init, so what remains in it shows that only Id_beach1
        // was removed.
        Click(SceneBuilder.Get<Button>(trade, "NoBtn"));
        Click(SceneBuilder.Get<Button>(trade, "OkBtn"));
        Assert.Equal(new List<object> { "Id_beach3" }, asked);
    }

    [Fact]
    public void FriendsListShowsThePlayerRowWhichOpensSettings()
    {
        GameManager gm = StartGame();
        FriendsFacebook friends = Object.FindObjectOfType<FriendsFacebook>();
        friends.Init();
        // With no friends loaded, the content holds only the player's own row.
        FriendButton me = Assert.Single(SceneBuilder.Get<Transform>(friends, "Content").GetComponentsInChildren<FriendButton>());
        Assert.True(me.IsMy);
        Assert.Equal(gm.MyProgress, me.Progress.fillAmount);
        Click(me);
        Run(1f);
        Assert.True(gm.SettingsPopupWdn.gameObject.activeSelf);

        // A friend's row asks that friend by name.
        SceneBuilder.Set(gm, "selectedSticker", gm.GetPlacementSticker(Stickers.rowIds.Id_beach1));
        // The same button is switched to an ask row for another friend, and its click then opens
        // the asking message.
        me.IsMy = false;
        me.IsAsk = true;
        me.Name.text = "Anna";
        Click(me);
        Assert.Contains("Asking Anna for 1x", SceneBuilder.Get<Text>(gm.MessagePopupWnd, "Message").text);
    }
}
