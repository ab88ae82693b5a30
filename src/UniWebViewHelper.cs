/*
 * Exposes the current screen height and width as static properties.
 */
using UnityEngine;

public class UniWebViewHelper {
	public static int screenHeight {
		get {
			return Screen.height;
		}
	}

	public static int screenWidth{
		get {
			return Screen.width;
		}
	}
}
