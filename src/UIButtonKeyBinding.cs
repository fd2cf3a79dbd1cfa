using UnityEngine;

/// <summary>
/// This should be attached to the same object that the UIButton or UIImageButton script is attached to.
/// It simulates button presses when the specified key is pressed or released. Does not work very nicely
/// here in the editor because Input.GetKeyDown only signals a key press once after the key is pressed,
/// but in the game itself it's amazingly responsive.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update ()
	{
		// If no input field has focus and a key is bound...
		if (!UICamera.inputHasFocus && keyCode != KeyCode.None)
		{
			// DontRequireReceiver avoids an error when no component on this object handles the
			// message.
			if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// On release, OnPress(false) comes before OnClick, matching the order of a real
				// click.
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
