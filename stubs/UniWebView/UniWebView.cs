// Stand-in for the UniWebView web view: loads the page at its url (real HTTP through WWW, so GAME_SERVER redirects it) and answers the page script from that page; nothing is shown.
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public event LoadCompleteDelegate OnLoadComplete;
	public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public string url;
	public bool autoShowWhenLoadComplete;
	string page = "";

	public void Load() { StandIn.Runner.StartCoroutine(Loading(new WWW(url))); }

	IEnumerator Loading(WWW www)
	{
		yield return www;
		page = www.error == null ? www.text : "";
		if (www.error == null && autoShowWhenLoadComplete) Show();
		if (OnLoadComplete != null) OnLoadComplete(this, www.error == null, www.error);
	}

	public void Show() { }
	public void Hide(bool fade = false) { }
	public void HideToolBar(bool animate) { }
	public void AddJavaScript(string javaScript) { }

	// The only script the game evaluates, its getProtocol(), gives the text of the page's first <code> element, or "".
	public void EvaluatingJavaScript(string javaScript)
	{
		string result = Regex.Match(page, "<code[^>]*>(.*?)</code>", RegexOptions.Singleline).Groups[1].Value;
		StandIn.Later(() => { if (OnEvalJavaScriptFinished != null) OnEvalJavaScriptFinished(this, result); });
	}
}
