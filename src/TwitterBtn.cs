/*
 * Posts the saved MyScore to a score server, then opens a tweet page prefilled with the server's
 * response. SendTwitterBtn starts the coroutine, and the page opens only after the request
 * completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TwitterBtn : MonoBehaviour
{
	void start(){
	}
	void SendTwitterBtn(){
		StartCoroutine(sendTwitter());
	}
	

	public IEnumerator sendTwitter(){
		string getMessageUrl = "http://scores.example/prison/twitter/str_a.php";
		WWWForm form = new WWWForm();
		form.AddField("com", 0);
		form.AddField("point", PlayerPrefs.GetInt("MyScore"));
		
		WWW www = new WWW(getMessageUrl, form);
		yield return www;
		Debug.Log(www.text);
		string format = "https://twitter.com/intent/tweet?&text={0}";
	    // The response is URL-escaped so it can sit in the text parameter.
	    string url = string.Format(format, WWW.EscapeURL(www.text));
		Application.OpenURL(url);
		
	}


}
