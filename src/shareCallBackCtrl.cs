/*
 * Shows share outcomes on one of two panels: the V panel and label when publicVar.ctrlMode is 1,
 * the H ones otherwise. Outside the main menu scene, ShareError and ShareComplete pause the game
 * by setting Time.timeScale to 0 and marking the menu as showing. ShareComplete records points for
 * the named platform in publicVar.shareRecode and saves the total to PlayerPrefs. Once the total
 * reaches 50, it also unlocks useProduct2.
 */
using UnityEngine;

public class shareCallBackCtrl : MonoBehaviour {
	public Transform sharePlantV;
	public Transform sharePlantH;
	public UILabel shareCallbackInfoV;
	public UILabel shareCallbackInfoH;
	public bool isMainMenuScene;

    private string chContent = string.Empty;
    private string enContent = string.Empty;

	public void ShareCancel() {

    }

    public void ShareError() {
        if(publicVar.ctrlMode == 1) {
            sharePlantV.active = true;
            shareCallbackInfoV.text = publicVar.isChinese ? "分享失败!" : "Share Failed!";
        }
        else {
            sharePlantH.active = true;
            shareCallbackInfoH.text = publicVar.isChinese ? "分享失败!" : "Share Failed!";
        }
        if(!isMainMenuScene) {
            publicVar.isMenuShowing = true;
            Time.timeScale = 0;
        }
    }

	/// <summary>
	/// Each known platform string sets its own slot to a fixed value instead of adding to it, so
	/// repeated shares on one platform do not raise the total. An unknown string changes no slot,
	/// but the total is still recomputed and saved.
	/// </summary>
	public void ShareComplete(string plat) {
        if(publicVar.ctrlMode == 1) {
            sharePlantV.active = true;
        }
        else {
            sharePlantH.active = true;
        }
		if(!isMainMenuScene) {
			publicVar.isMenuShowing = true;
			Time.timeScale = 0;
		}

		switch(plat) {
		case "WeChatTimeline":
			publicVar.shareRecode[1] = 20;
			break;
        case "WeChatSession":
            publicVar.shareRecode[2] = 10;
            break;
        case "WeixiFav":
            publicVar.shareRecode[3] = 5;
            break;
		case "QQ":
			publicVar.shareRecode[4] = 10;
			break;
		case "QZone":
			publicVar.shareRecode[5] = 10;
			break;
		case "TencentWeibo":
			publicVar.shareRecode[6] = 10;
			break;
		case "SinaWeibo":
			publicVar.shareRecode[7] = 10;
			break;
        case "Facebook":
            publicVar.shareRecode[8] = 25;
            break;
        case "LinkedIn":
            publicVar.shareRecode[9] = 25;
            break;
		default:
			break;
		}

		// Example: slots 8 and 9 at 25 each sum to 50, which reaches maxCount; all nine assigned
		// slots together give 125.
		int countRes = 0;
		for(int i = 0; i < publicVar.shareRecode.Length; i++) {
			countRes += publicVar.shareRecode[i];
		}
        PlayerPrefs.SetInt("shareCount", countRes);

        int maxCount = 50;

        // Unlocking runs once: it stores a fixed string under "usePro2" and sets useProduct2.
        // After that, every share shows only the finished message, whatever the total.
        if(countRes >= maxCount || publicVar.useProduct2) {
            if(!publicVar.useProduct2) {
                chContent = "恭喜您，您已经解锁<练习模式>！";
                enContent = "Congratulations, you have free activation <Pro> version!";
                PlayerPrefs.SetString("usePro2", "sl25f39lde4529x");
                publicVar.useProduct2 = true;
            }
            else {
                chContent = "分享完成";
                enContent = "Share Finished";
            }
        } else {
            // Below the threshold, the message reports the current total against the 50 points
            // needed.
            chContent = "您本次游戏的分享积分为" + countRes + "分，" + maxCount + "分将解锁<仿真模式>、<练习模式>。每个平台每天只能得分一次哦!";
            enContent = "Sharing points your current game is " + countRes + " points,  " + maxCount+" points will be free to activate the Pro Version. ";
        }

        if(publicVar.ctrlMode == 1) {
            shareCallbackInfoV.text = publicVar.isChinese ? chContent : enContent;
        }
        else {
            shareCallbackInfoH.text = publicVar.isChinese ? chContent : enContent;
        }
	}
}
