// Stand-in for Unity's Android Java bridge: there is no Java VM. A call goes to the vendor stand-in of its Java class
// ([JavaClass], JavaClass.cs); a call that none stands for does nothing and returns the default value.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string mClassName;

		protected AndroidJavaObject(string iClassName)
		{
			mClassName = iClassName;
		}

		public void Call(string methodName, params object[] args) { JavaClass.Call(mClassName, methodName, args); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			object aRet = JavaClass.Call(mClassName, methodName, args);
			return aRet is ReturnType ? (ReturnType)aRet : default(ReturnType);
		}

		public void CallStatic(string methodName, params object[] args) { JavaClass.Call(mClassName, methodName, args); }

		// A Java object field (e.g. UnityPlayer.currentActivity) comes back as a blank object, so chained calls work.
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject))
				return (FieldType)(object)new AndroidJavaObject(mClassName + "." + fieldName);
			return default(FieldType);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}
}
