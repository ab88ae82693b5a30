// Stand-in for small Unity device and settings types (audio clip, vibration, quality level, on-screen keyboard, device id)
// and input/platform enums: they keep values, touch no device.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class QualitySettings
	{
		static int sLevel = 2;
		public static int GetQualityLevel() { return sLevel; }
		public static void SetQualityLevel(int index) { sLevel = index; }
	}

	public enum TouchScreenKeyboardType { Default }

	// The host types through `sLast`: it sets text, then done.
	public class TouchScreenKeyboard
	{
		public static bool hideInput;
		public static TouchScreenKeyboard sLast;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			return sLast = new TouchScreenKeyboard { text = text };
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Return = 13, Escape = 27 }

	/// <summary>
	/// The device's id: a hex digest of this machine's name, the same on every run.
	/// </summary>
	public static class SystemInfo
	{
		public static readonly string deviceUniqueIdentifier = System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(System.Environment.MachineName)));
	}
}
