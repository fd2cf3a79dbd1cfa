/*
 * Stores the interface language as a PlayerPrefs "localize" value and the publicVar.isChinese
 * flag; Start always passes "zh-Hans".
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class getAndSetLocalize : MonoBehaviour {
	[DllImport ("__Internal")]
	public static extern void GetIosLanguage();
	// Use this for initialization
	void Start () {
		SetLanguage("zh-Hans");
	}
	
	/// <summary>
	/// "zh-Hans" gives 0 and Chinese. Any other value gives 1, turns off isChinese and switches
	/// Localization to English.
	/// </summary>
	void SetLanguage(string sysLanguage){
		if(sysLanguage == "zh-Hans"){
			PlayerPrefs.SetInt("localize" ,0);
			publicVar.isChinese = true;
		}else{
			PlayerPrefs.SetInt("localize" ,1);
			publicVar.isChinese = false;
            Localization.instance.currentLanguage = "English";
		}
	}
}
