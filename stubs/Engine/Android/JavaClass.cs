// Stand-in for the Java side of the vendor plug-ins: a static class marked [JavaClass("java.class.Name")] stands for
// that Java class (the activity, which the plug-ins extend, is "com.unity3d.player.UnityPlayer.currentActivity"), its
// public static methods for the Java methods of the same name and argument count. They answer the game as Java does,
// through UnityPlayer.UnitySendMessage.
using System;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class JavaClass : Attribute
	{
		public readonly string mName;

		public JavaClass(string iName) { mName = iName; }

		/// <summary>
		/// Runs the stand-in of the Java method and gives back its value; null when no stand-in has it.
		/// </summary>
		internal static object Call(string iClass, string iMethod, object[] iArgs)
		{
			foreach (Type aType in typeof(JavaClass).Assembly.GetTypes())
			{
				JavaClass aClass = (JavaClass)GetCustomAttribute(aType, typeof(JavaClass));
				if (aClass == null || aClass.mName != iClass) continue;
				MethodInfo aMethod = aType.GetMethod(iMethod, BindingFlags.Public | BindingFlags.Static);
				if (aMethod != null && aMethod.GetParameters().Length == iArgs.Length) return aMethod.Invoke(null, iArgs);
			}
			return null;
		}
	}
}

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		/// <summary>
		/// The message goes to the named object on the next frame, as Java's messages reach the game.
		/// </summary>
		public static void UnitySendMessage(string iObject, string iMethod, string iMessage)
		{
			UnitySendMessageAnswer aAnswer = new UnityEngine.GameObject("UnitySendMessage").AddComponent<UnitySendMessageAnswer>();
			aAnswer.mObject = iObject;
			aAnswer.mMethod = iMethod;
			aAnswer.mMessage = iMessage;
		}
	}

	// Sends one message on the frame after it was made, then goes.
	class UnitySendMessageAnswer : UnityEngine.MonoBehaviour
	{
		internal string mObject, mMethod, mMessage;

		void Update()
		{
			Destroy(gameObject);
			UnityEngine.GameObject aTarget = UnityEngine.GameObject.Find(mObject);
			if (aTarget != null)
				aTarget.SendMessage(mMethod, mMessage, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
}
