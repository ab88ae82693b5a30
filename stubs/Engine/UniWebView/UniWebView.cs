// Stand-in for the UniWebView plug-in's web view: loads its url through WWW and keeps the page text; shows nothing.
// It names src's UniWebViewEdgeInsets and UniWebViewMessage, so it must compile with src (Assembly-CSharp), not
// with Engine: src's project compiles this file, Engine's leaves it out.
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
	public bool autoShowWhenLoadComplete;

	public string text;   // the last page loaded
	public bool visible;  // Show/Hide

	public void Load()
	{
		StartCoroutine(LoadPage(url));
	}

	IEnumerator LoadPage(string iUrl)
	{
		WWW aWWW = new WWW(iUrl);
		yield return aWWW;
		string aError = string.IsNullOrEmpty(aWWW.error) ? null : aWWW.error;
		text = aError == null ? aWWW.text : null;
		if (autoShowWhenLoadComplete)
			Show();
		if (OnLoadComplete != null)
			OnLoadComplete(this, aError == null, aError);
	}

	public void Show()
	{
		visible = true;
	}

	public void Hide()
	{
		visible = false;
	}
}
