using UnityEngine;

/// <summary>
/// The login title: the player's id, the start and switch-account buttons, and the title bar with its back
/// button that the account screens over it use.
/// </summary>
public class MLoginUI : MBaseUI
{
	private const int cStartTextID = 1;
	private const int cSwitchTextID = 2;

	public TextMesh mUserID;
	public MBaseUI mNowUI;
	private TextMesh mTitle;
	private UIButtonMessage mBackBtn;

	public void Init()
	{
		mUserID = GetComponent<TextMesh>("UserID");
		mTitle = GetComponent<TextMesh>("Title");
		mBackBtn = AddComponent<UIButtonMessage>("BackBtn");
		GetComponent<TextMesh>("StartBtn/Word").text = TUITextManager.Self.GetUIText(cStartTextID);
		GetComponent<TextMesh>("SwitchBtn/Word").text = TUITextManager.Self.GetUIText(cSwitchTextID);
		mTitle.gameObject.SetActive(false);
		SetBackBtn(null, null);
	}

	public void ShowTitle(string iTitle)
	{
		mTitle.text = iTitle;
		mTitle.gameObject.SetActive(true);
	}

	public void ShowTileNoBackBtn(string iTitle)
	{
		ShowTitle(iTitle);
		SetBackBtn(null, null);
	}

	/// <summary>
	/// Points the back button at iTarget.iFunc; null hides it.
	/// </summary>
	public void SetBackBtn(GameObject iTarget, string iFunc)
	{
		mBackBtn.target = iTarget;
		mBackBtn.functionName = iFunc;
		mBackBtn.gameObject.SetActive(iTarget != null);
	}

	/// <summary>
	/// Takes the title bar away, then sends iFunc to iTarget.
	/// </summary>
	public void ReturnTitle(GameObject iTarget, string iFunc)
	{
		mTitle.gameObject.SetActive(false);
		SetBackBtn(null, null);
		if (iTarget != null)
			iTarget.SendMessage(iFunc, SendMessageOptions.DontRequireReceiver);
	}
}
