// Stand-in for the Facebook SDK's platform loader classes (namespace Facebook): the platform component is a plain MonoBehaviour.
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST,
	}

	public interface IFacebook { }

	public enum IfNotExist
	{
		AddNew,
		ReturnNull,
	}

	// The SDK's platform component on iOS; the FB class does the stand-in's work.
	public class IOSFacebook : MonoBehaviour, IFacebook { }

	public static class FBComponentFactory
	{
		const string cName = "UnityFacebookSDKPlugin";

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			GameObject aObj = GameObject.Find(cName);
			if (aObj == null)
			{
				aObj = new GameObject(cName);
				Object.DontDestroyOnLoad(aObj);
			}
			T aComp = aObj.GetComponent<T>();
			if (aComp == null && ifNotExist == IfNotExist.AddNew)
				aComp = aObj.AddComponent<T>();
			return aComp;
		}
	}

	// A loader brings up its platform's component, then removes itself.
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			IFacebook aPlatform = fb;
			Destroy(this);
		}
	}
}
