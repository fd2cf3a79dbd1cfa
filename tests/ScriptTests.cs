/*
 * Checks the game's scripts against the stub player: tests run frames with Player.Frame, queue
 * clicks in GUI.clicks and keys in Input, send messages as NGUI or a native plug-in would, and
 * read results from captured console output, PlayerPrefs and publicVar. Those, the scene list and
 * Time are static and shared, so the assembly attribute turns off parallel runs and the
 * constructor resets the scene and several shared values before each test.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its part of the example's scene, with the game's own classes on stand-in objects,
// in a scene emptied before it, and calls what the host calls.
public class ScriptTests {
    static readonly Color White = new Color(1f, 1f, 1f, 1f);

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test; emptying
    /// GameObject.all drops the objects of earlier tests from frames and from GameObject.Find.
    /// </summary>
    public ScriptTests() {
        GameObject.all.Clear();
        GUI.clicks = 0;
        Time.timeScale = 1f;
        publicVar.isChinese = true;
        publicVar.ctrlMode = 0;
        publicVar.productIdIndex = 0;
        publicVar.useProduct2 = false;
        // The stub PlayerPrefs has no delete, so the stored unlock value is overwritten to clear
        // what an earlier test saved.
        PlayerPrefs.SetString("usePro2", string.Empty);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter and restores it in finally, so a throwing action or
    /// failed assert inside still leaves output going to the console.
    /// </summary>
    static string Output(Action action) {
        TextWriter stdout = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        try {
            action();
        }
        finally {
            Console.SetOut(stdout);
        }
        return screen.ToString();
    }

    static IAPStore Store() {
        GameObject storeObj = new GameObject("IAPStore");
        // The object is inactive so frames skip the store until a test activates it, which also
        // sends the store its OnEnable.
        storeObj.active = false;
        return storeObj.AddComponent<IAPStore>();
    }

    [Theory]
    [InlineData(2, true, "操作失败,或无法连接到Apple! ", "[确    定]")]
    [InlineData(3, false, "You didn't buy products!", "[Confirm]")]
    public void BuyButtonOpensTheStoreWithThePlugInsAnswer_AndConfirmClosesIt(int productIdIndex, bool chinese, string text, string confirm) {
        IAPStore store = Store();
        UIButtonActivate buy = new GameObject("BuyButton").AddComponent<UIButtonActivate>();
        buy.target = store.gameObject;
        publicVar.isChinese = chinese;
        publicVar.productIdIndex = productIdIndex;
        // Starting from 0 shows that confirming sets Time.timeScale back to 1 rather than leaving
        // it alone.
        Time.timeScale = 0f;
        Assert.Contains(text, Output(() => {
            // The click activates the store's object, which calls the store's OnEnable; the frame
            // then draws the plug-in's answer, and the store is expected to reset productIdIndex
            // to 0.
            buy.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Player.Frame();
        }));
        Assert.Equal(0, publicVar.productIdIndex);
        // The queued click is taken by the first button drawn, the confirm, whose text GUI.Button
        // prints in brackets, for example [Confirm] in English.
        GUI.clicks = 1;
        Assert.Contains(confirm, Output(Player.Frame));
        Assert.False(store.gameObject.active);
        Assert.False(store.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StoreWaitsForAppleWithoutAButton_UntilProductInfoAnswersNotInfo() {
        IAPStore store = Store();
        // Activating runs the store's OnEnable; the queued click must stay unused, shown by no
        // bracketed button text in the waiting frame.
        store.gameObject.active = true;
        GUI.clicks = 1;
        string waiting = Output(Player.Frame);
        Assert.Contains("连接Apple,请稍后...", waiting);
        Assert.DoesNotContain("[", waiting);
        store.initIAP();
        Assert.True(publicVar.isInitProducting);
        Assert.Contains("操作失败,无法获取产品信息! ", Output(Player.Frame));
    }

    [Fact]
    public void StoreAnswersUnlockAndRestore() {
        IAPStore store = Store();
        store.gameObject.active = true;
        // Called directly as the plug-in's callback would be; no frame is needed for the flag and
        // the stored value, only for the drawn message.
        store.transactionState("unlockPracticeMode");
        Assert.True(publicVar.useProduct2);
        Assert.Equal("sl25f39lde4529x", PlayerPrefs.GetString("usePro2"));
        Assert.Contains("购买成功!", Output(Player.Frame));
        store.transactionState("reUnlockLevel");
        Assert.Contains("您之前购买过的: <基础版>已恢复成功!", Output(Player.Frame));
    }

    static shareCallBackCtrl Share(bool isMainMenuScene) {
        shareCallBackCtrl share = new GameObject("Share").AddComponent<shareCallBackCtrl>();
        share.isMainMenuScene = isMainMenuScene;
        share.shareCallbackInfoV = Panel("SharePlantV");
        share.shareCallbackInfoH = Panel("SharePlantH");
        share.sharePlantV = share.shareCallbackInfoV.transform;
        share.sharePlantH = share.shareCallbackInfoH.transform;
        // publicVar.shareRecode is static, so it is cleared here to start each test with no
        // platform counted.
        Array.Clear(publicVar.shareRecode);
        return share;
    }

    static UILabel Panel(string name) {
        GameObject panel = new GameObject(name);
        panel.active = false;
        return panel.AddComponent<UILabel>();
    }

    [Fact]
    public void ShareScoresEachPlatformOnce_AndPausesTheLevel() {
        shareCallBackCtrl share = Share(false);
        publicVar.isChinese = false;
        share.ShareComplete("QQ");
        // The second QQ must add no points: two platforms give 30, and the horizontal panel shows
        // because ctrlMode is 0.
        share.ShareComplete("QQ");
        share.ShareComplete("WeChatTimeline");
        Assert.Equal(30, PlayerPrefs.GetInt("shareCount"));
        Assert.True(share.sharePlantH.active);
        Assert.StartsWith("Sharing points your current game is 30 points", share.shareCallbackInfoH.text);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(publicVar.isMenuShowing);
    }

    [Fact]
    public void ShareUnlocksProAtFiftyPoints_AndTheMainMenuDoesNotPause() {
        shareCallBackCtrl share = Share(true);
        share.ShareComplete("Facebook");
        Assert.False(publicVar.useProduct2);
        // The second platform reaches the unlock, writing the same stored value as a bought
        // unlock; a later share shows only the plain completion text.
        share.ShareComplete("LinkedIn");
        Assert.True(publicVar.useProduct2);
        Assert.Equal("sl25f39lde4529x", PlayerPrefs.GetString("usePro2"));
        Assert.Equal("恭喜您，您已经解锁<练习模式>！", share.shareCallbackInfoH.text);
        share.ShareComplete("QQ");
        Assert.Equal("分享完成", share.shareCallbackInfoH.text);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShareErrorShowsOnTheVerticalPanelInControlMode1() {
        shareCallBackCtrl share = Share(false);
        publicVar.ctrlMode = 1;
        publicVar.isChinese = false;
        share.ShareError();
        Assert.True(share.sharePlantV.active);
        Assert.False(share.sharePlantH.active);
        Assert.Equal("Share Failed!", share.shareCallbackInfoV.text);
        Assert.Equal(0f, Time.timeScale);
    }

    static Localization NewLocalization() {
        Localization localization = new GameObject("Localization").AddComponent<Localization>();
        localization.languages = new TextAsset[] { new TextAsset { name = "Chinese" }, new TextAsset { name = "English" } };
        localization.currentLanguage = "Chinese";
        return localization;
    }

    [Fact]
    public void StartMakesTheGameChinese_AndTheDeviceLanguageDecides() {
        Localization localization = NewLocalization();
        getAndSetLocalize localize = new GameObject("getAndSetLocalize").AddComponent<getAndSetLocalize>();
        publicVar.isChinese = false;
        // The first frame runs getAndSetLocalize's Start, which is expected to force Chinese and
        // store 0 under localize even though isChinese was false.
        Player.Frame();
        Assert.True(publicVar.isChinese);
        Assert.Equal(0, PlayerPrefs.GetInt("localize"));
        // Sent as the native plug-in would through UnitySendMessage, with a language code.
        localize.SendMessage("SetLanguage", "en", SendMessageOptions.DontRequireReceiver);
        Assert.False(publicVar.isChinese);
        Assert.Equal(1, PlayerPrefs.GetInt("localize"));
        Assert.Equal("English", localization.currentLanguage);
        getAndSetLocalize.GetIosLanguage();
        // The result follows this machine's LANG variable, so the test holds with or without a
        // Chinese locale.
        Assert.Equal((Environment.GetEnvironmentVariable("LANG") ?? string.Empty).StartsWith("zh"), publicVar.isChinese);
    }

    [Fact]
    public void LanguagePopupListsTheLanguages_AndAPickSetsTheCurrentOne() {
        Localization localization = NewLocalization();
        GameObject language = new GameObject("Language");
        UIPopupList list = language.AddComponent<UIPopupList>();
        language.AddComponent<LanguageSelection>();
        // The frame runs LanguageSelection's Start, expected to list the language asset names and
        // select the current language.
        Player.Frame();
        Assert.Equal(new[] { "Chinese", "English" }, list.items);
        Assert.Equal("Chinese", list.selection);
        list.selection = "English";
        Assert.Equal("English", localization.currentLanguage);
    }

    static UIButton Button(out UILabel label) {
        label = new GameObject("BuyLabel").AddComponent<UILabel>();
        // The label is white before the first frame, so UIButtonColor's start records white as the
        // default.
        label.color = White;
        GameObject buyObj = new GameObject("BuyButton");
        buyObj.AddComponent<Collider>();
        UIButton button = buyObj.AddComponent<UIButton>();
        button.tweenTarget = label.gameObject;
        Player.Frame();
        return button;
    }

    [Fact]
    public void ButtonHighlightsWhileEnabled_AndTakesTheDisabledColour() {
        UIButton button = Button(out UILabel label);
        // Each change is followed by a frame because the tween applies the colour in its Update.
        button.OnHover(true);
        Player.Frame();
        Assert.Equal(button.hover, label.color);
        button.OnPress(true);
        Player.Frame();
        Assert.Equal(button.pressed, label.color);
        button.OnPress(false);
        Player.Frame();
        Assert.Equal(White, label.color);
        button.isEnabled = false;
        Player.Frame();
        Assert.Equal(button.disabledColor, label.color);
        button.OnHover(true);
        Player.Frame();
        Assert.Equal(button.disabledColor, label.color);
        button.isEnabled = true;
        Player.Frame();
        Assert.Equal(White, label.color);
    }

    [Fact]
    public void DisabledButtonTakesTheDisabledColourAtOnceWhenEnabled() {
        UIButton button = Button(out UILabel label);
        // Disabling the collider and reactivating the object calls the button's OnEnable with no
        // frame, so the disabled colour must be set directly rather than through a tween.
        button.collider.enabled = false;
        button.active = false;
        button.active = true;
        Assert.Equal(button.disabledColor, label.color);
    }

    [Fact]
    public void ClickActivatesTheTarget() {
        GameObject target = new GameObject("Target");
        target.active = false;
        UIButtonActivate activate = new GameObject("Button").AddComponent<UIButtonActivate>();
        activate.target = target;
        activate.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        Assert.True(target.active);
    }

    [Fact]
    public void BoundKeyPressesAndClicks_UnlessAnInputHasFocus() {
        UIButton button = Button(out UILabel label);
        GameObject target = new GameObject("Target");
        target.active = false;
        button.gameObject.AddComponent<UIButtonActivate>().target = target;
        button.gameObject.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
        // A focused input must block the binding; the flag is static and is set back to false
        // below.
        UICamera.inputHasFocus = true;
        Key(KeyCode.Return, true);
        Key(KeyCode.Return, false);
        Assert.Equal(White, label.color);
        Assert.False(target.active);
        UICamera.inputHasFocus = false;
        Key(KeyCode.Return, true);
        Assert.Equal(button.pressed, label.color);
        // The release is expected to click, activating the target.
        Key(KeyCode.Return, false);
        Assert.True(target.active);
    }

    // A frame with the key pressed or released, then one to end the colour's tween.
    static void Key(KeyCode key, bool down) {
        Input.keyDown = down ? key : KeyCode.None;
        Input.keyUp = down ? KeyCode.None : key;
        Player.Frame();
        // Clearing both keys lets the second frame run only the colour tween.
        Input.keyDown = Input.keyUp = KeyCode.None;
        Player.Frame();
    }

    static string TempFolder() {
        // A new, empty temporary folder per call, with a trailing slash because file names are
        // appended to it directly.
        return Directory.CreateTempSubdirectory().FullName + "/";
    }

    [Fact]
    public void LoadTexFileSplitsItemsAtAmpersands_OrGivesTheErrorItem() {
        string folder = TempFolder();
        // Items split at & and at line ends, and the final newline adds no empty item.
        File.WriteAllText(folder + "texts.txt", "one&two\nthree\n");
        Assert.Equal(new[] { "one", "two", "three" }, readWriteStream.LoadTexFile(folder, "texts.txt"));
        string[] missing = null;
        Output(() => missing = readWriteStream.LoadTexFile(folder, "none.txt"));
        Assert.Equal(new[] { "读取文件失败，请重启游戏或重新安装游戏！" }, missing);
    }

    [Fact]
    public void ConvertStrToIntIsZeroForAWord() {
        Assert.Equal(42, readWriteStream.convertStrToInt("42"));
        Assert.Equal(0, readWriteStream.convertStrToInt("forty"));
    }

    [Fact]
    public void ExtractionCopiesTheAssets_KeepsFilesAlreadyThere_AndGoesOnPastMissingOnes() {
        string folder = TempFolder();
        using (ZipArchive zip = ZipFile.Open(folder + "game.apk", ZipArchiveMode.Create)) {
            foreach (string name in new[] { "Chinese.txt", "English.txt", "docn2.txt", "00.dat", "23.dat" }) {
                using (StreamWriter w = new StreamWriter(zip.CreateEntry("assets/" + name).Open())) w.Write("new " + name);
            }
        }
        // An existing English.dat must be kept, so extraction writes only files that are missing.
        File.WriteAllText(folder + "English.dat", "old");
        Application.dataPath = folder + "game.apk";
        publicVar.androidFilePath = folder;
        Output(() => {
            // Both coroutines run to their end here, since the WWW stub reads the archive in its
            // constructor.
            Run(readWriteStream.ExtractTutorialFile());
            Run(readWriteStream.ExtractTextresFile());
        });
        Assert.Equal("new Chinese.txt", File.ReadAllText(folder + "Chinese.dat"));
        Assert.Equal("old", File.ReadAllText(folder + "English.dat"));
        Assert.Equal("new docn2.txt", File.ReadAllText(folder + "docn2.dat"));
        // Entry 00.dat lands as 0.dat while 23.dat keeps its name; menuInfo0 has no entry, so its
        // absence shows the extraction goes on past a missing asset.
        Assert.Equal("new 00.dat", File.ReadAllText(folder + "0.dat"));
        Assert.Equal("new 23.dat", File.ReadAllText(folder + "23.dat"));
        Assert.False(File.Exists(folder + "menuInfo0.dat"));
    }

    static void Run(IEnumerator routine) {
        while (routine.MoveNext()) { }
    }

    [Theory]
    [InlineData(4, 0, "Level", "start", "UmengIIS(Level_01, start, )")]
    [InlineData(4, 9, "Level", "start", "UmengIIS(Level_10, start, )")]
    [InlineData(3, 0, "Level", "end", "UmengIIS(LevelIn_01, end, )")]
    [InlineData(2, 10, "Level", "end", "UmengIIS(LevelTop_11, end, )")]
    [InlineData(1, 4, "Level", "start", "UmengIIS(Level_T5, start, )")]
    [InlineData(4, 12, "Event", "Retry", "UmengIIS(Retry, level-13, level)")]
    [InlineData(3, 0, "Event", "Retry", "UmengIIS(Retry, level-01, inView)")]
    [InlineData(2, 0, "Event", "Retry", "UmengIIS(Retry, level-01, topView)")]
    [InlineData(1, 0, "Event", "Retry", "UmengIIS(Retry, teach_3, teach)")]
    [InlineData(1, 0, "Event", "MainMenu", "UmengIIS(MainMenu, Setting, )")]
    [InlineData(1, 0, "Event", "Doc", "UmengIIS(Doc, 2-3, )")]
    public void AnalyticsEventIsNamedFromTheGameState(int ctrlMode, int levelId, string type, string eventName, string reported) {
        publicVar.ctrlMode = ctrlMode;
        publicVar.nowLevelId = levelId;
        publicVar.nowTeachId = 2;
        publicVar.nowMainMenu = "Setting";
        publicVar.docMainMenuId = 1;
        publicVar.docSonMenuId = 2;
        // Trim drops the newline of the printed call. From the cases: nowLevelId 9 in mode 4
        // reports Level_10, the id plus one padded to two digits; mode 1 reports Level_T5 for id 4
        // and teach_3 from nowTeachId 2; Doc joins docMainMenuId 1 and docSonMenuId 2 as 2-3.
        Assert.Equal(reported, Output(() => publicVar.UmengIISHandle(type, eventName)).Trim());
    }

    [Theory]
    [InlineData(NetworkReachability.NotReachable, false)]
    [InlineData(NetworkReachability.ReachableViaCarrierDataNetwork, true)]
    [InlineData(NetworkReachability.ReachableViaLocalAreaNetwork, true)]
    public void CheckNetworkSaysWhetherTheNetworkCanBeReached(NetworkReachability reachability, bool reachable) {
        // The override is static and stays set for later tests, since nothing clears it.
        Application.internetReachability = reachability;
        Assert.Equal(reachable, publicVar.CheckNetwork());
    }
}
