using UnityEngine;

/// <summary>
/// Base of the screens. A screen is built, moved aside and hidden; Show brings it back to mOrinPos and then
/// calls ShowFinish; UnShow moves it aside to HidePos and hides it. The helpers look children up by path.
/// </summary>
public class MBaseUI : MonoBehaviour
{
	public Vector3 mOrinPos;
	public Vector3 HidePos = new Vector3(1000f, 0f, 0f);

	public virtual void Show()
	{
		gameObject.SetActive(true);
		gameObject.LocalPostion(mOrinPos);
		ShowFinish();
	}

	/// <summary>
	/// Shows the screen, then sends iFinishFunc to iTarget.
	/// </summary>
	public void Show(GameObject iTarget, string iFinishFunc)
	{
		Show();
		if (iTarget != null)
			iTarget.SendMessage(iFinishFunc, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void UnShow()
	{
		gameObject.LocalPostion(HidePos);
		gameObject.SetActive(false);
	}

	public virtual void ShowFinish()
	{
	}

	public void SetActive(bool iValue) { gameObject.SetActive(iValue); }
	public T GetComponent<T>(string iPath) where T : Component { return Extension.GetComponent<T>(this, iPath); }
	public static T GetComponent<T>(Component iParent, string iPath) where T : Component { return Extension.GetComponent<T>(iParent, iPath); }
	public static T GetComponent<T>(GameObject iParent, string iPath) where T : Component { return Extension.GetComponent<T>(iParent, iPath); }
	public T AddComponent<T>() where T : Component { return gameObject.AddComponent<T>(); }
	public T AddComponent<T>(string iPath) where T : Component { return Extension.AddComponent<T>(this, iPath); }
	public static T AddComponent<T>(Component iParent, string iPath) where T : Component { return Extension.AddComponent<T>(iParent, iPath); }
	public Transform FindChild(string iPath) { return Extension.FindChild(this, iPath); }

	/// <summary>
	/// Makes the child at iPath a button that sends iFunc to this screen.
	/// </summary>
	protected UIButtonMessage SetBtn(string iPath, string iFunc)
	{
		UIButtonMessage aBtn = AddComponent<UIButtonMessage>(iPath);
		aBtn.target = gameObject;
		aBtn.functionName = iFunc;
		return aBtn;
	}
	public static void AddChild(Component iParent, GameObject iChild) { Extension.AddChild(iParent, iChild); }
	public static void AddChild(GameObject iParent, GameObject iChild) { Extension.AddChild(iParent, iChild); }
}
