// Stand-in for the device web view plugin's WebViewObject: records what it is asked to show and
// loads the page through WWW, keeping its text.
using System.Collections;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url;
	public string Text;						// the page, once loaded
	public int[] Margins;					// left, top, right, bottom
	public bool Visible;

	public void Init(System.Action<string> cb) { }	// no page script calls back here

	public void LoadURLWithData(string url)
	{
		Url = url;
		Text = null;
		StartCoroutine(Load(url));
	}

	IEnumerator Load(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		if (url == Url) Text = www.text;
	}

	public void SetMargins(int left, int top, int right, int bottom) { Margins = new[] { left, top, right, bottom }; }
	public void SetVisibility(bool visible) { Visible = visible; }
}
