/*
 * Runs the title scene. Start shows the solution pack when allowed, gives a first-time player 10
 * points and starts revealing the comment tweens one by one at random intervals. Both buttons play
 * a sound, then fade out before loading a scene. GoStart also stops the music and leads to st01;
 * GoSelect hides the rectangle ad when ads are on and leads to StageSelect. PreClose closes the
 * pack and shows the escape banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleManager : MonoBehaviour {

	public ActPackage actpackage;		// 解法集
	public AdEscapeBaner escape;		// AdEscapeBaner
	public NGUIFade fade;				// シーン遷移
	public TweenPosition[] comment;		// コメント
	public GameObject NGUIRoot;

	void Start ()
	{
		//解法集表示
		if( actpackage.EnableDisplay() ){ actpackage.Display();	}	
		
		//プレイールート
		if(PlayerPrefs.GetString("NewGame?", "Yes") == "Yes"){
		    // "NewGame?" defaults to "Yes" when missing, so the 10 points are granted on the first
		    // launch only; storing "No" stops any repeat.
		    PlayerPrefs.SetInt("Point", 10);
			PlayerPrefs.SetString("NewGame?", "No");
		}
		
		StartCoroutine("CommentStart");		// エフェクトスタート
	}
	
	//************************ スタートボタン 「はじめから」 ***********************
	public void GoStart()
	{
		// SE鳴らす
		AudioController.Play ("btn_imp");
		// BGM止める
		AudioController.StopMusic(3);
		// シーン遷移
		StartCoroutine(SceneMove("opening"));
	}

	//************************ セレクトボタン 「メッセージコレクション」 *******************
	public void GoSelect()
	{
		// SE鳴らす
		AudioController.Play ("btn_imp");
		// レクタングル広告を隠す
		if(AdManager.IsAd){ Singleton<AdManager>.Instance.RectangleHide(string.Empty); }
		// シーン遷移
		StartCoroutine(SceneMove("StageSelect"));
	}
	
	//************************ シーン遷移用処理 *************************
	public IEnumerator SceneMove(string where)
	{
		// A name with no matching case ends the coroutine without loading a scene.
		switch (where) {
		
			//ステージセレクトへ
			case "StageSelect":
				//フェードアウト始める
				yield return StartCoroutine(StageFadeOut());
				//シーン遷移
				UnityEngine.SceneManagement.SceneManager.LoadScene("StageSelect", UnityEngine.SceneManagement.LoadSceneMode.Single);
				
				break;
			//「はじめから」=> st01 へ
			case "opening":
				// The "opening" key fades out and then loads st01.
				yield return StartCoroutine(StageFadeOut());
				UnityEngine.SceneManagement.SceneManager.LoadScene("st01", UnityEngine.SceneManagement.LoadSceneMode.Single);
				
				break;
		
		
		}
		
	}
	
	//**************************** フェードアウト ************************
	public IEnumerator StageFadeOut()
	{
		// SceneMove waits for this whole 1.5-second fade before it loads a scene.
		fade.UIFadeOn();
		yield return StartCoroutine( fade.UIFadeOut(1.5f) );
		StopCoroutine("StageFadeOut");
	}
	
	//*********************** コメントスタートまで **************************
	public IEnumerator CommentStart()
	{
		for( var i = 0; i < comment.Length; i++ )
		{
			// Each comment waits 0.6 to 1.8 seconds after the previous one, so five comments take
			// between 3 and 9 seconds to all appear.
			float time = Random.Range(0.6f, 1.8f);
			yield return new WaitForSeconds(time);
			comment[i].enabled = true;
		}
	}
	
	public void PreClose()
	{
		AudioController.Play ("btn_close");
		actpackage.Close();
		escape.Show();
	}

	void OnDestroy()
	{
		// Stops CommentStart and any fade still running when the title object goes away.
		StopAllCoroutines();
	}
}
