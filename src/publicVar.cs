/*
 * Holds game-wide static state that other scripts read and write directly: screen and control
 * sizes, settings toggles, purchase flags, menu and level selections, and per-level tables.
 * CheckNetwork reports connectivity from Unity's reachability value, and GetFilePath returns the
 * stored Android path. UmengIISHandle builds three event strings from ctrlMode, nowLevelId,
 * nowTeachId and the doc menu ids, then passes them to the current Android activity through
 * Unity's Java bridge. UmengIISHandle reads these statics at call time, so callers must set them
 * before calling it.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class publicVar: MonoBehaviour {

    [DllImport("__Internal", EntryPoint="UmengIIS")]
    private static extern void UmengIIS(string eve, string type, string info);

	public static int screenHeight = 0;
	public static int screenWidth = 0;
	
	public static int steerSize = 0;
	public static string androidFilePath = string.Empty;

	/// <summary>
	/// Base names only: readWriteStream.ExtractTutorialFile appends ".txt" to read each asset and
	/// ".dat" to name its saved copy under androidFilePath.
	/// </summary>
	public static string[] tutorialFileName = new string[] {"Chinese", "English", "menuInfo0", "menuInfo1", "menuInfo2", "teachInfo0", "teachInfo1", "teachInfo2", "teachInfo3", "teachInfo4", "docm1", "docm2", "docn1", "docn2"};
	
	#region Setting相关
	public static bool vibrateState = true;
    public static bool soundState = true;
    public static bool musicState = true;
	public static bool AdvCtrlState = false;
    public static bool radarSoundState = true;
	
	public static int currentColorId = 0;
	public static int currentHubId = 0; 
	public static int currentBrakeId = 0;
	
	public static int productIdIndex = 0;
	public static bool useProduct1 = true;
	public static bool useProduct2 = false;
	public static bool useRadar = true;
	public static bool isInitProducting = false;
	public static string[] productPrice = new string[]{"...", "..."};

	public static int freeLevel = 7;
	/// <summary>
	/// One slot per share platform, filled with fixed points by shareCallBackCtrl.ShareComplete,
	/// which sums every slot into the saved share total.
	/// </summary>
	public static int[] shareRecode = new int[10];
	#endregion	
	
	#region 道具相关
    public static int ctrlMode = 0;
    public static int targetScene = 1;
    public static string nowMainMenu = string.Empty;
    public static string nowSonMenuBt = string.Empty;
    public static bool gsMenuState = false;
    public static bool[] extractDoc = new bool[24];
    public static bool isMenuShowing = false;
    public static bool isCustomShowing = false;
    public static bool isChinese = true;
    public static bool takeCtrl = true;
    public static bool completeBtState = false;
	
	public static int colliderTimes = 2;
	public static int brakeTiems = 0;

    public static bool enableLCD = false;
    #endregion
	
	#region 教学相关
    public static int nowLevelId = 0;
    /// <summary>
    /// These three tables each hold 40 entries in parallel, one per position.
    /// </summary>
    public static int[] levelLowestBrTimes = new int[]{2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 1, 1, 2, 2, 4, 5, 6, 1, 5, 5, 1, 1, 5, 3, 2, 4, 6, 4, 3, 5, 5, 5, 1, 1, 8, 4, 3, 2, 2};
    public static int[] levelViewMode = new int[]{0, 0, 2, 0, 0, 0, 1, 0, 0, 0, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 1, 1, 1, 2, 1, 2, 1, 1, 2, 1, 1, 1, 1, 2, 1, 1, 1, 2, 2};
    public static int[] levelPicType = new int[]{0, 0, 0, 1, 1, 1, 1, 2, 2, 0, 0, 2, 2, 2, 2, 1, 1, 0, 4, 3, 3, 6, 6, 1, 2, 0, 0, 3, 1, 1, 3, 3, 3, 5, 5, 3, 3, 3, 3, 3};

    public static int lastLevelId = 0;

    public static int nowTeachId = 0;

    public static int docMainMenuId = 0;
    public static int docMainMenuLastId = 0;
    public static int docSonMenuId = 0;
    #endregion
	
	public static bool CheckNetwork() {
        // Both carrier data and local network count as online; NotReachable and any other value
        // return false.
        switch (Application.internetReachability)	
	       {
		   case NetworkReachability.NotReachable:		
			return false;
		   case NetworkReachability.ReachableViaCarrierDataNetwork:
			return true;
		   case NetworkReachability.ReachableViaLocalAreaNetwork:		
			return true;
		   default:        
			return false;
	    }
    }

    public static string GetFilePath() {
        return androidFilePath;
    }

    public static void UmengIISHandle(string myType, string myEvent) {
        string a = string.Empty;
        string b = string.Empty;
        string c = string.Empty;

        // Level events zero-pad the 1-based level to two digits: with ctrlMode 4, nowLevelId 8
        // gives "Level_09" and 9 gives "Level_10". ctrlMode 1 gives "Level_T" plus the level with
        // no padding, any other mode leaves a empty, and c stays empty.
        if(myType == "Level") {
            switch(ctrlMode) {
                case 4:
                a = nowLevelId < 9 ? "Level_0" + (nowLevelId + 1) : ("Level_" + (nowLevelId + 1));
                break;
                case 3:
                a = nowLevelId < 9 ? "LevelIn_0" + (nowLevelId + 1) : ("LevelIn_" + (nowLevelId + 1));
                break;
                case 2:
                a = nowLevelId < 9 ? "LevelTop_0" + (nowLevelId + 1) : ("LevelTop_" + (nowLevelId + 1));
                break;
                case 1:
                a = "Level_T" + (nowLevelId + 1);
                break;
            }
            b = myEvent;
        } else {
            a = myEvent;
            // Other events send the event name as a. "Doc" sends the 1-based menu pair, so
            // docMainMenuId 0 and docSonMenuId 2 give "1-3". Any other event sends a lowercase
            // level label with a view name in c, and ctrlMode 1 swaps that label for "teach_" plus
            // the 1-based nowTeachId.
            switch(myEvent) {
                case "MainMenu":
                b = publicVar.nowMainMenu;
                break;
                case "Doc":
                b = (docMainMenuId + 1) + "-" + (docSonMenuId + 1);
                break;
                default:
                b = (nowLevelId < 9 ? "level-0" + (nowLevelId + 1) : ("level-" + (nowLevelId + 1)));
                switch(ctrlMode) {
                    case 4:
                    c = "level";
                    break;
                    case 3:
                    c = "inView";
                    break;
                    case 2:
                    c = "topView";
                    break;
                    case 1:
                    b = "teach_" + (nowTeachId + 1);
                    c = "teach";
                    break;
                }
                break;
            }
        }
        // Both Java handles are disposed by the using blocks; the three strings go to a method
        // named UmengIIS on the current activity.
        using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using(AndroidJavaObject javaObj = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
            javaObj.Call("UmengIIS", a, b, c);
        }
    }

}
