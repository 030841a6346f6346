// Stand-in for the UniWebView web view: records the URLs it loads; its events fire only through the Test* calls (no page is shown).
using System.Collections.Generic;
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
	public readonly List<string> TestLoaded = new List<string>();

	public void Load() { TestLoaded.Add(url); }
	public void Show() { }
	public void Hide(bool fade = false) { }
	public void HideToolBar(bool animate) { }
	public void AddJavaScript(string javaScript) { }
	public void EvaluatingJavaScript(string javaScript) { }

	public void TestLoadComplete(bool success, string errorMessage = null)
	{
		if (success && autoShowWhenLoadComplete) Show();
		if (OnLoadComplete != null) OnLoadComplete(this, success, errorMessage);
	}

	public void TestEvalJavaScriptFinished(string result) { if (OnEvalJavaScriptFinished != null) OnEvalJavaScriptFinished(this, result); }
}
