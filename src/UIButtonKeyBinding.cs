/*
 * Turns a key press and release into OnPress and OnClick messages on this object, like a button.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a button makes it react as if it was clicked when the specified key gets pressed.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	/// <summary>
	/// KeyCode.None disables the binding.
	/// </summary>
	public KeyCode keyCode;

	/// <summary>
	/// Listen to key events and fake a click on the button if the right button gets pressed.
	/// </summary>

	void Update ()
	{
		// If we're not supposed to process input, quit
		if (UICamera.inputHasFocus) return;

		// Nothing to do if no key is assigned
		if (keyCode == KeyCode.None) return;

		// Send a new message on key down
		if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

		// Send another message on key up
		if (Input.GetKeyUp(keyCode))
		{
			// Release sends OnPress false before OnClick, so receivers see the press end first;
			// DontRequireReceiver avoids errors when nothing handles it.
			SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
