using System.Collections;
using UnityEngine;

/// <summary>
/// The modal message box, built once from the SystemFrame package: a title, a content text and up to three
/// buttons (OK, cancel, middle). A button closes the box and then runs its callback.
/// </summary>
public class MInfoBox : MonoBehaviour
{
	public static MInfoBox Self;

	private TextMesh mTitle;
	private TextMesh mContent;
	private GameObject mBlack;
	private TextMesh mOkWord;
	private TextMesh mCancelWord;
	private TextMesh mMiddleWord;
	private TInfoBoxData mData;

	public static IEnumerator Init()
	{
		if (Self != null) yield break;
		yield return MGameSys.Self.StartCoroutine(GAssetDLoad.LoadAsset(CBundle.SystemFrame, FinishData));
	}

	private static IEnumerator FinishData(UnityEngine.Object[] iBundle)
	{
		yield return true;
		GameObject aObj = iBundle.Build("SystemFrame", "SystemFrame");
		GAssetDLoad.FreeBundle(CBundle.SystemFrame);
		MGameSys.Self.Anchor2D.AddChild(aObj);
		Self = aObj.AddComponent<MInfoBox>();
		Self.mTitle = aObj.GetComponent<TextMesh>("Title");
		Self.mContent = aObj.GetComponent<TextMesh>("Content");
		Self.mBlack = aObj.FindChild("Black").gameObject;
		Self.mOkWord = Self.SetButton("OkBtn", "Ok");
		Self.mCancelWord = Self.SetButton("CancelBtn", "Cancel");
		Self.mMiddleWord = Self.SetButton("MiddleBtn", "Middle");
		yield return MGameSys.Self.StartCoroutine(GAltasManger.PlugBackAlta(aObj));
		aObj.SetActive(false);
	}

	private TextMesh SetButton(string iPath, string iFunc)
	{
		UIButtonMessage aBtn = gameObject.AddComponent<UIButtonMessage>(iPath);
		aBtn.target = gameObject;
		aBtn.functionName = iFunc;
		return aBtn.GetComponent<TextMesh>("Word");
	}

	/// <summary>
	/// A box with one OK button; iTitle is shown when it is not empty.
	/// </summary>
	public void ShowMessage(string iContent, string iTitle = "", TOnEvent iOnOk = null)
	{
		ShowBox(new TInfoBoxData(eBoxType.OnlyBtn, TUITextManager.Self.GetUIText(100001), string.Empty, iTitle, iContent,
			iOnOk, null, !string.IsNullOrEmpty(iTitle), true, true));
	}

	/// <summary>
	/// A confirm box: title, content, the OK button's text and its callback; cancel only closes it.
	/// </summary>
	public void ShowBox(string iTitle, string iContent, string iOkText, TOnEvent iOnOk)
	{
		ShowBox(new TInfoBoxData(eBoxType.TwoBtn, iOkText, TUITextManager.Self.GetUIText(100002), iTitle, iContent,
			iOnOk, null, true, true, true));
	}

	public void ShowBox(TInfoBoxData iData)
	{
		mData = iData;
		mTitle.text = iData.TitleText;
		mTitle.gameObject.SetActive(iData.IsTitle);
		mContent.text = iData.ContentText;
		mContent.anchor = iData.IsTextMiddle ? TextAnchor.MiddleCenter : TextAnchor.UpperLeft;
		mBlack.SetActive(iData.IsBlack);
		mOkWord.text = iData.OkText;
		mCancelWord.text = iData.CancelText;
		mMiddleWord.text = iData.MiddleText;
		mOkWord.transform.parent.gameObject.SetActive(iData.BoxType == eBoxType.OnlyBtn || iData.BoxType == eBoxType.TwoBtn || iData.BoxType == eBoxType.ThreeBtn);
		mCancelWord.transform.parent.gameObject.SetActive(iData.BoxType == eBoxType.TwoBtn || iData.BoxType == eBoxType.ThreeBtn);
		mMiddleWord.transform.parent.gameObject.SetActive(iData.BoxType == eBoxType.ThreeBtn);
		gameObject.SetActive(true);
	}

	private void Ok() { Close(mData.OkEvent); }
	private void Cancel() { Close(mData.CancelEvent); }
	private void Middle() { Close(mData.MiddleEvent); }

	private void Close(TOnEvent iEvent)
	{
		gameObject.SetActive(false);
		if (iEvent != null)
			iEvent();
	}
}
