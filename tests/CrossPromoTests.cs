/*
 * Drives the cross-promotion screen and its parental math gate from start to finish. Seed writes
 * server rows into the JSON named by PARSE_SERVER_DATA, and each test seeds before it starts the
 * game. StartWithList then waits until ParseManagerMT has filled at least one of its two game
 * lists. OpenCrossPromo waits until the popup is active, at position zero, and all MT icons report
 * Visibility. Tap calls a clickable's handler directly and lets half a second of game time pass.
 * Results are read from Engine.OpenedUrls, the icons' sprite names and the gate board's texts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

// J17: cross promotion from the server's games and cross_marketing rows, and the parental gate.
public class CrossPromoTests : TestGame
{
    // Server rows: the device owns game 7; each listed game is (game id, store link, app id, priority).
    private void Seed(params (int id, string url, string appId, int priority)[] listed)
    {
        string png = Path.Combine(DataPath, "icon.png");
        File.WriteAllBytes(png, new Texture2D(2, 2).EncodeToPNG());
        JArray ids = new JArray(), rows = new JArray();
        foreach (var g in listed)
        {
            // Each games_id object gets objectId "g" plus the game id, and the cross_marketing
            // pointer below refers to that same objectId.
            ids.Add(new JObject { ["objectId"] = "g" + g.id, ["game_id"] = g.id, ["android_url"] = g.url, ["AppIDAndroid"] = g.appId, ["game_bundle"] = "com.maker.game" + g.id });
            rows.Add(new JObject { ["game_id"] = g.id, ["android_banner_priority"] = g.priority, ["show_android"] = 1, ["image_android"] = "file://" + png,
                ["games_id"] = new JObject { ["__type"] = "Pointer", ["className"] = "games_id", ["objectId"] = "g" + g.id } });
        }
        // An extra row for game 8 is shown only on iOS and points at the first listed game. The
        // tests expect it to add no Android icon: with one listed game, only one MT icon appears.
        rows.Add(new JObject { ["game_id"] = 8, ["android_banner_priority"] = 0, ["show_android"] = 0, ["show_ios"] = 1,
            ["games_id"] = new JObject { ["__type"] = "Pointer", ["className"] = "games_id", ["objectId"] = "g" + listed[0].id } });
        // The games row ties this device's id to game 7, which is how the device comes to own that
        // game.
        JObject data = new JObject
        {
            ["games"] = new JArray(new JObject { ["user_id"] = SystemInfo.deviceUniqueIdentifier, ["game_id"] = 7 }),
            ["games_id"] = ids,
            ["cross_marketing"] = rows,
        };
        // PARSE_SERVER_DATA names the JSON that the server rows are read from, so the rows must be
        // written before the game starts.
        File.WriteAllText(Environment.GetEnvironmentVariable("PARSE_SERVER_DATA"), data.ToString());
    }

    private static GameManager StartWithList()
    {
        GameManager gm = StartGame();
        // Polls until either list is non-empty, then runs one more second of game time before
        // handing back the manager.
        RunUntil(() => ParseManagerMT.instance.GetMTGamesList.Count + ParseManagerMT.instance.GetMLPGamesList.Count > 0);
        Run(1f);
        return gm;
    }

    private static UIIconCrossPromo[] Icons(UIScreenCrossPromoBottomContent grid)
    {
        // Passing true also returns icons on inactive objects, so hidden icons count too.
        return grid.GetComponentsInChildren<UIIconCrossPromo>(true);
    }

    private static void OpenCrossPromo(GameManager gm)
    {
        gm.ShowCrossPromo();
        // The wait ends only when the open animation has brought the popup to anchoredPosition
        // zero and every MT icon's Visibility is true.
        RunUntil(() => gm.CrossPromoPopupWdn.activeSelf && gm.CrossPromoPopupWdn.GetComponent<RectTransform>().anchoredPosition == Vector2.zero
            && Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT).All(i => i.Visibility));
    }

    private static void Tap(UIClickable clickable)
    {
        // The pointer handler is invoked with null event data, so any handler tapped this way must
        // not read that argument.
        clickable.OnPointerClick(null);
        Run(0.5f);
    }

    private static UIMathBoard Board
    {
        get { return UICanvasMainScene.Instance.screenParentalControl.mathBoard; }
    }

    private static UITextButton Answer(bool correct)
    {
        // Takes the first button whose isCorrect matches. The gate test asserts that exactly one
        // answer is correct, so Answer(true) is unambiguous.
        return Board.txtBtnAnswers.First(b => b.isCorrect == correct);
    }

    [Fact]
    public void IconsOfOtherGamesShowAndTheRightSumOpensTheStoreLink()
    {
        // Game 5 goes to the MT grid and game 1005 to the MLP grid. The row with id 0 and app id
        // "self" gives an icon in neither grid, as the asserts below expect.
        Seed((5, "https://app.appsflyer.com/com.maker.game5", "id5", 2), (1005, "https://store.example/1005", "id1005", 1), (0, null, "self", 3));
        GameManager gm = StartWithList();
        // The app's own Android id, set here, becomes the pid parameter of the store link that is
        // opened below.
        Appsflyer.Instance.appIds.android = "com.maker.album";

        OpenCrossPromo(gm);
        UIScreenCrossPromo screen = UICanvasMainScene.Instance.screenCrossPromo;
        // Sprite names join the game id, the list's icon key and the index: game 5 at MT index 0
        // gives 5mt_game_icon_0.
        Assert.Equal(new[] { "5mt_game_icon_0" }, Icons(screen.bottomContentMT).Select(i => i.imgIcon.sprite.name));
        Assert.Equal(new[] { "1005mlp_game_icon_0" }, Icons(screen.bottomContentMLP).Select(i => i.imgIcon.sprite.name));
        // Each downloaded icon is kept in the data folder as a .png with an .xml beside it, both
        // named after the icon key and index.
        Assert.True(File.Exists(Path.Combine(DataPath, "mtg_mt_game_icon_0.xml")));
        Assert.True(File.Exists(Path.Combine(DataPath, "mtg_mt_game_icon_0.png")));

        Tap(Icons(screen.bottomContentMT)[0]);
        Assert.True(UICanvasMainScene.Instance.screenParentalControl.gameObject.activeInHierarchy);
        Tap(Answer(true));
        // The app.appsflyer.com link gets pid, c=icon and an empty af_sub1 appended. Compare the
        // plain market link the gate test expects for an empty URL.
        Assert.Equal("https://app.appsflyer.com/com.maker.game5?pid=com.maker.album&c=icon&af_sub1=", Engine.OpenedUrls.Last());
        Assert.False(UICanvasMainScene.Instance.screenParentalControl.gameObject.activeSelf);
    }

    [Fact]
    public void ListsSplitAtGameId1000AndPromoGameIsTheFirstNotInstalled()
    {
        // The asserts expect MT to hold 7 and 999 and MLP only 1001. Rows 1000 and 0 therefore
        // appear in neither list.
        Seed((7, "", "id7", 1), (999, "", "id999", 4), (1000, "", "id1000", 3), (1001, "", "id1001", 2), (0, "", "self", 9));
        StartWithList();
        ParseManagerMT manager = ParseManagerMT.instance;

        Assert.Equal(new[] { 7, 999 }, manager.GetMTGamesList.Select(g => g.gamesIDData.gameID));
        Assert.Equal(new[] { 1001 }, manager.GetMLPGamesList.Select(g => g.gamesIDData.gameID));
        // PromoGame is 1001 even though 7 comes first, because game 7 is owned through this
        // device's games row.
        Assert.Equal(1001, manager.PromoGame.gamesIDData.gameID);
        // Both MT entries get an icon, including the owned game 7.
        Assert.Equal(2, Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT).Length);
    }

    [Fact]
    public void GateAsksSmallSumsWithThreeAnswersAndAWrongAnswerAsksAgain()
    {
        Seed((5, "", "id5", 1));
        GameManager gm = StartWithList();
        OpenCrossPromo(gm);
        Tap(Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT)[0]);

        System.Collections.Generic.HashSet<string> questions = new System.Collections.Generic.HashSet<string>();
        // Thirty wrong answers in a row check that each new question stays in range and that the
        // store link is never opened.
        for (int i = 0; i < 30; i++)
        {
            questions.Add(Board.txtQuestion.text);
            // Questions have the form "a+b = ?". Stripping the suffix and splitting on '+' gives
            // the terms: "3+4 = ?" yields 3 and 4, with sum 7.
            int[] terms = Board.txtQuestion.text.Replace(" = ?", "").Split('+').Select(int.Parse).ToArray();
            Assert.InRange(terms[0] + terms[1], 2, 9);
            Assert.Equal(3, Board.txtBtnAnswers.Select(b => b.txt.text).Distinct().Count());
            Assert.Equal((terms[0] + terms[1]).ToString(), Assert.Single(Board.txtBtnAnswers, b => b.isCorrect).txt.text);
            Tap(Answer(false));
            Assert.True(Board.txtTryAgain.enabled);
            Assert.DoesNotContain(Engine.OpenedUrls, u => u.Contains("id5"));
        }

        // More than one distinct question over 30 rounds shows that a wrong answer brings a new
        // sum.
        Assert.True(questions.Count > 1);
        Tap(Answer(true));
        Assert.Equal("market://details?id=id5", Engine.OpenedUrls.Last());
        Tap(Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT)[0]);
        // Opening the gate again clears the try-again text left over from the earlier wrong
        // answers.
        Assert.False(Board.txtTryAgain.enabled);
        Tap(UICanvasMainScene.Instance.screenParentalControl.btnClose);
        Assert.False(UICanvasMainScene.Instance.screenParentalControl.gameObject.activeSelf);
    }

    [Fact]
    public void SecondShowWithUnchangedDataReadsTheKeptPicture()
    {
        Seed((5, "", "id5", 1));
        GameManager gm = StartWithList();
        OpenCrossPromo(gm);
        gm.HideCrossPromo();
        Run(2f);
        // Deleting the source picture makes the second show depend on the copy kept in the data
        // folder.
        File.Delete(Path.Combine(DataPath, "icon.png"));

        OpenCrossPromo(gm);
        UIIconCrossPromo icon = Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT)[0];
        // downloadURL is a private field read by reflection. It now points at the kept PNG instead
        // of the seeded icon.png.
        Assert.Equal("file://" + DataPath + "/mtg_mt_game_icon_0.png", SceneBuilder.Get<string>(icon, "downloadURL"));
        Assert.Equal("5mt_game_icon_0", icon.imgIcon.sprite.name);
    }

    [Fact]
    public void OfflineTheItemsKeptByAnEarlierStartAreLoadedAndListenersToldConnectionError()
    {
        Seed((5, "", "id5", 1), (1005, "", "id1005", 2));
        OpenCrossPromo(StartWithList());
        // Quitting, then resetting the engine and the statics, gives a fresh launch that still
        // sees what the first run saved.
        Engine.ApplicationQuit();
        Engine.Reset();
        ResetStatics();
        Program.RegisterScenes();
        // With no network, the request ends in an error, yet both lists are filled from items kept
        // by the first run.
        Application.internetReachability = NetworkReachability.NotReachable;
        ParseManagerMT.RequestResult? result = null;
        Engine.LoadScene("Game");
        // The listener is attached right after LoadScene and before any frame runs, so it sees the
        // first completion.
        ParseManagerMT.instance.OnCompleteAllRequests += r => result = r;
        RunUntil(() => result != null && Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMLP).Length == 1);

        Assert.Equal(ParseManagerMT.RequestResult.CONNECTION_ERROR, result);
        Assert.Equal(5, Assert.Single(ParseManagerMT.instance.GetMTGamesList).gamesIDData.gameID);
        Assert.Equal(1005, Assert.Single(ParseManagerMT.instance.GetMLPGamesList).gamesIDData.gameID);
        Assert.Single(Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT));
    }

    [Fact]
    public void AnExistingPlayersGamesRowIsUpdatedAtTheStart()
    {
        Seed((5, "", "id5", 1));
        string file = Environment.GetEnvironmentVariable("PARSE_SERVER_DATA");
        JObject data = JObject.Parse(File.ReadAllText(file));
        ((JArray)data["games"]).Add(new JObject { ["user_id"] = SystemInfo.deviceUniqueIdentifier, ["game_id"] = 0, ["os"] = "old" });
        File.WriteAllText(file, data.ToString());

        StartWithList();
        RunUntil(() => (string)ServerRows("games").Single(r => (int)r["game_id"] == 0)["os"] == "Android", 5f);
    }

    [Fact]
    public void EachCompletionRunsOneIconLoopAndANewOneStopsTheLastOne()
    {
        Seed((5, "", "id5", 1), (6, "", "id6", 2));
        StartWithList();
        UIScreenCrossPromo screen = UICanvasMainScene.Instance.screenCrossPromo;
        bool done = false;
        ParseManagerMT.instance.OnCompleteAllRequests += r => done = true;
        // Initialize is called again and the test waits for the next completion. After that, the
        // two listed games give two MT icons.
        UICanvasMainScene.Instance.Initialize();
        RunUntil(() => done);
        Run(1f);
        Assert.Equal(2, Icons(screen.bottomContentMT).Length);

        // Two completions in one frame: the first loop is stopped after it took the first icon.
        screen.Reset();
        // After Reset, one icon from the loop that was stopped plus two from the new loop give the
        // expected 3.
        ParseManagerMT.instance.OnCompleteAllRequests(ParseManagerMT.RequestResult.NO_EXCEPTION);
        ParseManagerMT.instance.OnCompleteAllRequests(ParseManagerMT.RequestResult.NO_EXCEPTION);
        Run(1f);
        Assert.Equal(3, Icons(screen.bottomContentMT).Length);
    }

    [Fact]
    public void AnIconsResetOrNewShowStopsTheDownloadStillRunning()
    {
        Seed((5, "", "id5", 1));
        OpenCrossPromo(StartWithList());
        Run(1f);
        UIIconCrossPromo icon = Icons(UICanvasMainScene.Instance.screenCrossPromo.bottomContentMT)[0];
        CrossPromoGameItem item = ParseManagerMT.instance.GetMTGamesList[0];
        CrossPromoGameItem moved = new CrossPromoGameItem { crossMarketingData = item.crossMarketingData, gamesIDData = item.gamesIDData };
        moved.crossMarketingData.serverIconURL = "file://" + DataPath + "/moved.png";
        moved.crossMarketingData.updatedAt = "later";
        // Each pass starts a download and steps 0.1 s so it is under way. It then stops the
        // download by Reset or by showing another item. The default sprite must still be shown
        // afterwards.
        foreach (Action stop in new Action[] { icon.Reset, () => icon.Show(moved) })
        {
            icon.Reset();
            icon.Show(item);
            Engine.Step(0.1f);
            stop();
            Run(1f);
            Assert.Same(icon.defaultImg, icon.imgIcon.sprite);
        }
    }

    [Fact]
    public void GateRandomizerOfOneValueDrawsItAgain()
    {
        // A range holding only 4 is used. getSemi runs on a worker task with a five-second limit,
        // so a call that never returns fails the wait, and the second draw must still give 4.
        Randomizer one = new Randomizer(4, 4);
        Task<int> second = Task.Run(() => { one.getSemi(); return one.getSemi(); });
        Assert.True(second.Wait(5000));
        Assert.Equal(4, second.Result);
    }
}
