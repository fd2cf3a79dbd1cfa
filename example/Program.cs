// The host program: plays Unity's part for the game's scripts. It builds the scene on stand-in GameObjects,
// runs frames, and turns each line of standard input into what a player, the device or an SDK would do.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;

class Program {
    const string Commands = "commands: buy | restore | info | confirm | key <KeyCode> | hover | unhover | disable | enable | lang | pick <language>\n"
        + "  | share <platform> | share error | load <folder/> <file> | int <text> | extract <package.apk> <folder/>\n"
        + "  | event <ctrlMode> <levelId> <type> <event> | network";

    static void Main() {
        // Localization stores itself in its static instance when constructed, so it exists before
        // any script starts in the first frame.
        Localization localization = new GameObject("Localization").AddComponent<Localization>();
        localization.languages = new TextAsset[] { new TextAsset { name = "Chinese" }, new TextAsset { name = "English" } };
        localization.currentLanguage = "Chinese";
        new GameObject("getAndSetLocalize").AddComponent<getAndSetLocalize>();
        // The popup and LanguageSelection share this object; the tests expect LanguageSelection to
        // fill the popup with the language names and a pick to set Localization.currentLanguage.
        GameObject language = new GameObject("Language");
        UIPopupList popupList = language.AddComponent<UIPopupList>();
        language.AddComponent<LanguageSelection>();

        GameObject storeObj = new GameObject("IAPStore");
        // Deactivated before the store is added, so frames skip the store until the buy button or
        // the info command activates it.
        storeObj.active = false;
        IAPStore store = storeObj.AddComponent<IAPStore>();
        GameObject buyLabel = new GameObject("BuyLabel");
        UILabel label = buyLabel.AddComponent<UILabel>();
        // UIButtonColor records this colour as its default on first start, so unhover and release
        // bring the label back to white.
        label.color = new Color(1f, 1f, 1f, 1f);
        GameObject buyObj = new GameObject("BuyButton");
        buyObj.AddComponent<Collider>();
        UIButton button = buyObj.AddComponent<UIButton>();
        button.tweenTarget = buyLabel;
        buyObj.AddComponent<UIButtonActivate>().target = storeObj;
        buyObj.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;

        shareCallBackCtrl share = new GameObject("Share").AddComponent<shareCallBackCtrl>();
        share.isMainMenuScene = false;
        share.shareCallbackInfoV = Panel("SharePlantV");
        share.shareCallbackInfoH = Panel("SharePlantH");
        share.sharePlantV = share.shareCallbackInfoV.transform;
        share.sharePlantH = share.shareCallbackInfoH.transform;

        // Runs Start, Update and OnGUI on each enabled behaviour of an active object before any
        // input is read; the inactive store is left out.
        Player.Frame();
        Console.WriteLine(Commands);
        string line;
        while ((line = Console.ReadLine()) != null) {
            // Dropping empty entries lets repeated spaces separate words and gives an empty line
            // no words, which falls to the default case.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w.Length > 0 ? w[0] : string.Empty) {
                case "buy":
                case "restore":
                    // The store is re-enabled first because activating its object calls OnEnable
                    // only on enabled behaviours; press, release and click then go to every
                    // component on the button's object.
                    publicVar.productIdIndex = w[0] == "buy" ? 2 : 3;
                    store.enabled = true;
                    button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    button.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Player.Frame();
                    break;
                case "info":
                    publicVar.productIdIndex = 0;
                    store.enabled = true;
                    // Activating the object directly runs the store's OnEnable when it was
                    // inactive, as the buy button's click would.
                    storeObj.active = true;
                    store.initIAP();
                    Player.Frame();
                    break;
                case "confirm":
                    // The queued click makes the first GUI.Button drawn in the frame return true;
                    // resetting to 0 keeps an unused click from reaching a later frame's button.
                    GUI.clicks = 1;
                    Player.Frame();
                    GUI.clicks = 0;
                    Console.WriteLine("store active: " + storeObj.active + ", timeScale: " + Time.timeScale);
                    break;
                case "key":
                    // The key is down in one frame and up in the next, so bindings acting on
                    // either see it; the stub KeyCode knows only None and Return.
                    Input.keyDown = Enum.Parse<KeyCode>(w[1]);
                    Player.Frame();
                    Input.keyUp = Input.keyDown;
                    Input.keyDown = KeyCode.None;
                    Player.Frame();
                    Input.keyUp = KeyCode.None;
                    break;
                case "hover":
                case "unhover":
                    button.OnHover(w[0] == "hover");
                    // TweenColor sets the colour only in its Update, so a frame must pass before
                    // the label shows the change.
                    Player.Frame();
                    Console.WriteLine("label colour: " + label.color);
                    break;
                case "disable":
                case "enable":
                    button.isEnabled = w[0] == "enable";
                    Player.Frame();
                    Console.WriteLine("label colour: " + label.color);
                    break;
                case "lang":
                    getAndSetLocalize.GetIosLanguage();
                    Console.WriteLine("isChinese: " + publicVar.isChinese + ", language: " + localization.currentLanguage);
                    break;
                case "pick":
                    popupList.selection = w[1];
                    Console.WriteLine("language: " + localization.currentLanguage);
                    break;
                case "share":
                    if (w[1] == "error") share.ShareError();
                    else share.ShareComplete(w[1]);
                    // Control mode 1 uses the vertical panel and any other mode the horizontal
                    // one, matching where the tests expect the share callbacks to write.
                    Console.WriteLine((publicVar.ctrlMode == 1 ? share.shareCallbackInfoV : share.shareCallbackInfoH).text);
                    break;
                case "load":
                    foreach (string item in readWriteStream.LoadTexFile(w[1], w[2])) Console.WriteLine(item);
                    break;
                case "int":
                    Console.WriteLine(readWriteStream.convertStrToInt(w.Length > 1 ? w[1] : string.Empty));
                    break;
                case "extract":
                    // dataPath is the package the WWW stub opens as a zip archive, and
                    // androidFilePath the folder that receives the assets; the sorted listing
                    // shows what was written or kept.
                    Application.dataPath = w[1];
                    publicVar.androidFilePath = w[2];
                    Run(readWriteStream.ExtractTutorialFile());
                    Run(readWriteStream.ExtractTextresFile());
                    Console.WriteLine(string.Join(" ", Directory.GetFiles(w[2]).Select(Path.GetFileName).OrderBy(f => f)));
                    break;
                case "event":
                    publicVar.ctrlMode = int.Parse(w[1]);
                    publicVar.nowLevelId = int.Parse(w[2]);
                    // As the tests expect, event 4 9 Level start prints UmengIIS(Level_10, start,
                    // ), the level shown one higher than nowLevelId.
                    publicVar.UmengIISHandle(w[3], w[4]);
                    break;
                case "network":
                    Console.WriteLine(publicVar.CheckNetwork());
                    break;
                default:
                    Console.WriteLine(Commands);
                    break;
            }
        }
    }

    // An inactive panel with its label.
    static UILabel Panel(string name) {
        GameObject panel = new GameObject(name);
        panel.active = false;
        return panel.AddComponent<UILabel>();
    }

    // Runs a coroutine to its end, as StartCoroutine would over frames.
    static void Run(IEnumerator routine) {
        // Each MoveNext runs to the next yield and the yielded values are ignored, which suffices
        // because the WWW stub finishes its read in its constructor.
        while (routine.MoveNext()) { }
    }
}
