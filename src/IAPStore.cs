/*
 * Drives in-app purchases through native functions linked into the app, and shows their progress
 * and results in a single immediate-mode GUI window. OnEnable checks CanPurchase() and then runs
 * the action queued in publicVar.productIdIndex. transactionState turns a result string into a
 * popWin code and, for purchase or restore, saves unlock flags to PlayerPrefs and publicVar. While
 * popWin is above zero, OnGUI draws the window, and popWindow picks its text from popWin and
 * publicVar.isChinese.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class IAPStore : MonoBehaviour {
	[DllImport("__Internal")]
    static extern bool CanPurchase();
	
	[DllImport ("__Internal")]
    static extern void BuyPro1();
	
	[DllImport ("__Internal")]
    static extern void BuyPro2();
	
	[DllImport ("__Internal")]
    static extern void Restore();
	
	[DllImport ("__Internal")]
	public static extern void SetFolderAttribute(string url);
	
	[DllImport ("__Internal")]
    public static extern void Evaluate();//评价
	
	[DllImport ("__Internal")]
    public static extern  void initProductInfo();
    
    /// <summary>
    /// Length of the looping scrollbar thumb shown while popWin is 1, kept from 0 to 10. Each
    /// transactionState call sets it back to 0.
    /// </summary>
    float progressValue;
    /// <summary>
    /// Product labels that the restore results add to message 6; they are cleared when Confirm is
    /// pressed.
    /// </summary>
    string restoreContent1 = string.Empty;
    string restoreContent2 = string.Empty;
    /// <summary>
    /// Window state: 0 hides it, 1 is connecting with a progress bar, 2 to 9 are result messages
    /// with a Confirm button.
    /// </summary>
    int popWin = 0;

    public GUISkin mySkin;
    Rect windowRect;

    Transform myTransform;
    void Start(){
        myTransform = transform;
        // Fixed window area; OnGUI writes the rect returned by GUI.Window back into this field.
        windowRect = new Rect(55f, 378f, 530f, 380f);
    }
    public void initIAP(){
        initProductInfo();
        // The flag is set right after the product info request is made, without waiting for any
        // reply.
        publicVar.isInitProducting = true;
    }
    void OnEnable() {
        // If purchases are disabled, only message 3 is shown and the queued action stays in
        // productIdIndex.
        if( CanPurchase() ) {
			popWin = 1;
			// Cases 1 to 3 reset productIdIndex to 0, so enabling the component again does not
			// repeat a handled request.
			switch(publicVar.productIdIndex){
				case 1:
					publicVar.productIdIndex = 0;
					break;
				case 2:
					BuyPro2();
					publicVar.productIdIndex = 0;
					break;
				case 3:
					Restore();
					publicVar.productIdIndex = 0;
					break;
				default:
					break;
			}
        } else {
			popWin = 3;
        }
	}
	
	/// <summary>
	/// Strings that match no case leave popWin unchanged but still zero the progress bar.
	/// </summary>
	public void transactionState(string state){
		progressValue = 0f;
		
		switch(state){
			case "unlockLevel":
                popWin = 4;
				PlayerPrefs.SetString("usePro1","s289l2x386f9le8");
				publicVar.useProduct1 = true;
				break;
			case "unlockPracticeMode":
				popWin = 4;
				PlayerPrefs.SetString("usePro2","sl25f39lde4529x");
				publicVar.useProduct2 = true;
				break;
			// Both restore cases set popWin to 6 and fill only their own label. If both arrive
			// before Confirm, message 6 names both products, for example "<Base><Pro>that you
			// have…".
			case "reUnlockLevel":
                PlayerPrefs.SetString("usePro1","s289l2x386f9le8");
				publicVar.useProduct1 = true;
				restoreContent1 = publicVar.isChinese ? " <基础版>" : "<Base>";
				popWin = 6;
				break;
			case "reUnlockPracticeMode":
				PlayerPrefs.SetString("usePro2","sl25f39lde4529x");
				publicVar.useProduct2 = true;
				restoreContent2 = publicVar.isChinese ? " <增强版>" : "<Pro>";
				popWin = 6;
				break;
			case "failed":
                popWin = 5;
                break;
			case "userCancel":
				popWin = 7;
				break;
			case "reNull":
				popWin = 8;
				break;	
			case "notNetwork":
				popWin = 2;
				break;
			case "notInfo":
				popWin = 9;
				break;
			default:
				break;
		}

	}
    void OnGUI(){
        GUI.skin = mySkin;
        if(popWin > 0){
            // Window id 0 is the only window this component draws.
            windowRect = GUI.Window(0, windowRect, popWindow, string.Empty);
        }
    }

    void popWindow(int windowID) {
        switch(popWin){
            case 1:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"连接Apple,请稍后...");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Connecting Apple,Please wait...");
                }
                break;
            case 2:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"请连接网络!");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Please connect network!");
                }
                break;
            case 3:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"您的设备关闭了购买功能，请开启后再试!");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Please open the in app purchase!");
                }
                break;
            case 4:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"购买成功!");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Purchase successful!");
                }
                break;
            case 5:
                 if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"操作失败,或无法连接到Apple! ");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Request failed or can not connect to Apple!");
                }
                break;
            case 6:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"您之前购买过的:" + restoreContent1 + restoreContent2 + "已恢复成功!");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),restoreContent1 + restoreContent2 + "that you have before you buy has been restored successfully!");
                }
                break;
			case 7:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"操作失败或用户取消! ");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Request failed or user cancelled!");
                }
                break;
			case 8:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"您之前没有购买过产品!");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"You didn't buy products!");
                }
                break;
			case 9:
                if(publicVar.isChinese){
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"操作失败,无法获取产品信息! ");
                }else{
                    GUI.Label(new Rect(20f, 20f, 490f, 200f),"Request failed, can not get the product information!");
                }
                break;
            default:
                break;
        }
		if (popWin == 1){
			// Every fifth frame the thumb grows by 0.05. Reaching 10 takes about 200 steps, or
			// about 1000 frames, and then it wraps to 0.
			if(Time.frameCount % 5 == 0){
				if (progressValue < 10){
					progressValue += 0.05f;
				}else{
					progressValue = 0f;
				}
			}
			GUI.HorizontalScrollbar(new Rect(20f, 220f, 490f, 20f), 0f, progressValue, 0f, 10f); 
		}
		
		// Only result messages get a button; the connecting state (1) has none, so it stays until
		// transactionState changes popWin.
		if(popWin >= 2){
			string btnText  = publicVar.isChinese ? "确    定": "Confirm";
            if(GUI.Button(new Rect(135f, 280f, 260f, 80f), btnText)){
				restoreContent1 = string.Empty;
				restoreContent2 = string.Empty;
				// Sets time back to normal speed before the object is deactivated.
				Time.timeScale = 1f;
				myTransform.active = false;
                //防止某些情况下这里没有马上销毁，再次唤起界面
                this.enabled =false;
			}
		}
    }
}
