/*
 * Drives the NGUI toolbars, menu, hint page, fade and rotating promotional label for a stage.
 * InitSetting has to run first, because it fills menu.point, pr_label and pr_tween, and reads the
 * saved banner and margin preferences. The menu methods hide and show banners through AdManager,
 * using top_on and iphone4_mode to decide whether the top banner is touched. The coroutines and
 * Screen_Lock share tk2d_collider with InitSetting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIManager : MonoBehaviour {
	
	[SerializeField]
	private GameManager game;
	
	[SerializeField]
	public GameObject NGUIRoot;
	
	public UICamera uicamera;

	[System.Serializable]
	public struct Tool{
		public GameObject top;
		public UI2DSprite top_base;
		public UISprite menu;
		public UISprite live_sign;
		public UILabel st_number;
		public GameObject bottom;
		public UI2DSprite bottom_base;
		public GameObject move_base;
		public UISprite[] move;
		public UISprite[] sign;
		public GameObject btn_tap;
		public GameObject upscreen_close;
		public GameObject serifu_frame;
		public UILabel serifu_label;
		public UISprite btn_comment;
		public UISprite comment_sprt;
		public bool tgl_commnet { get; set; }
	};
	public Tool tool;

	[System.Serializable]
	public struct Menu{
		public GameObject obj;
		public UISprite close; 
		public UILabel point { get; set; }
	};
	public Menu menu;
	
	[SerializeField]
	private Joint joint;
	[System.Serializable]
	struct Joint{
		public GameObject obj;
	};
	
	[System.Serializable]
	public struct Clear{
		public GameObject obj;
		public TweenAlpha btn;
	};
	public Clear clear;
	
	public NGUIFade fade;

	// このステージのヒント・答えのページ
	[SerializeField]
	private HintWebView hint;

	// 色消し用Collider
	public GameObject tk2d_collider;

	// iPhone4の時は上段バナー非表示（Onにしても非表示）
	public bool iphone4_mode = false;
	
	// 稼働中に上段バナーをONにした時にtrue
	public string top_on;

	// それぞれの選択時にするもの
	public void InitSetting(){
        
		// The default is "off", so the top banner and the top anchor shift are skipped unless "on"
		// has been saved.
		top_on = PlayerPrefs.GetString("top_on","off");
        
		int top_margin = PlayerPrefs.GetInt("tool_top",-8);
		int bottom_margin = PlayerPrefs.GetInt("tool_bottom",0);

		// ポイント数スプライト関連
		menu.point = menu.obj.transform.Find("Menu_Base/Point_Base/Point_Frame/Point_Label").gameObject.GetComponent<UILabel>();
		
		// ウィンドウ解像度を取得し320x480パススルーモード防止
		if( Screen.height < 1280 ){
			iphone4_mode = true;
		}
		
		// ステージタイトルなどで上段バナーを使うかどうか判別
		if( top_on == "on" && !iphone4_mode ){
			// With the default top_margin of -8, the anchors become -108 and -424.
			tool.top_base.topAnchor.absolute = -100 + top_margin;
			tool.top_base.bottomAnchor.absolute = -416 + top_margin;
		}
		
		// レベル下段ツールバーのposition
		tool.bottom_base.topAnchor.absolute = 234 + bottom_margin;
		tool.bottom_base.bottomAnchor.absolute = 100 + bottom_margin;
		
		//PR文章の設定
		for(int i = 0;i<pr_text.Length;i++){
			pr_text[i] = PlayerPrefs.GetString("pr_text_" + (i+1),"無料ゲームがいっぱい！");
			pr_url[i] = PlayerPrefs.GetString("pr_url_" + (i+1),"http://promo.example/games");
			Debug.Log( PlayerPrefs.GetString("pr_url_" + (i+1),"http://promo.example/games") );
		}
		
		GameObject obj = GameObject.Find("Ad_Label");
		// GameObject.Find returns only active objects, so Ad_Label must be active when this runs.
		pr_label = obj.GetComponent<UILabel>();
		pr_tween = obj.GetComponent<TweenPosition>();
        
        
		// フェードON
		fade.UIFadeOn();
		
		tk2d_collider.GetComponent<Collider>().enabled = true;
		
		// ステージ番号設定
		if( game.stage_num < 10 ){
			tool.st_number.text = "0" + game.stage_num;       
		} else {
			tool.st_number.text = "" + game.stage_num;
		}

	}
	
	public void ActiveFalse(){
		tool.btn_tap.GetComponent<Collider2D>().enabled = false;
		tool.upscreen_close.GetComponent<Collider2D>().enabled = false;
		tool.sign[2].SetActive(false);
		tool.sign[3].SetActive(false);
		tool.serifu_frame.SetActive(false);
	}
	
	public void MenuOn(){
		// メニューポップアップ時、上下バナー非表示
		if( Singleton<AdManager>.Instance != null ){
			if( top_on == "on" && !iphone4_mode ){
				Singleton<AdManager>.Instance.BannerHide("上段バナー");	
			}
		 	Singleton<AdManager>.Instance.BannerHide("下段バナー");
		 	Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		}
		
		menu.point.text = "" + PlayerPrefs.GetInt("Point",0);
		
		tool.top.SetActive(false);
		tool.bottom.SetActive(false);
		
		// tk2d_collider stays active while the menu is open, and MenuOff deactivates it again.
		tk2d_collider.SetActive(true);
		menu.obj.SetActive(true);
	}
	
	public void MenuOff(){
		// メニューを閉じる時、上下バナー表示
		if( Singleton<AdManager>.Instance != null ){
			if( top_on == "on" && !iphone4_mode ){
				Singleton<AdManager>.Instance.BannerShow("上段バナー");	
			}
		 	Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		
		menu.obj.SetActive(false);
		
		tk2d_collider.SetActive(false);
		
		tool.top.SetActive(true);
		tool.bottom.SetActive(true);
		
	}
	public void HintOn(){
		hint.Init( game.stage_num );
		hint.Show();
	}
	
	public void HintOff(){
		hint.Hide();
	}
	
	public IEnumerator StageFadeIn(){
		// Waits one second, fades in over 1.5 seconds, and calls UIFadeOff only after the fade
		// finishes.
		yield return new WaitForSeconds( 1.0f );
		yield return StartCoroutine( fade.UIFadeIn(1.5f) );
		fade.UIFadeOff();
		StopCoroutine("StageFadeIn");
	}
	
	public IEnumerator StageFadeOut(){
		fade.UIFadeOn();
		// tk2d_collider is enabled before the 2-second fade-out begins.
		tk2d_collider.GetComponent<Collider>().enabled = true;
		yield return StartCoroutine( fade.UIFadeOut(2.0f) );
		StopCoroutine("StageFadeOut");
	}
	
	/// <summary>
	/// locked defaults to false, so calling with no argument disables every "Btn_" collider.
	/// Passing true enables them. Only the direct children of top_base and move_base are checked.
	/// All signs are hidden and tk2d_collider is activated whatever the argument is.
	/// </summary>
	public void Screen_Lock( bool locked = false ){
		List<Transform> tool_top = tool.top_base.transform.GetChildrenWithoutGrandchildren<Transform>();
		List<Transform> tool_move = tool.move_base.transform.GetChildrenWithoutGrandchildren<Transform>();
		
		tool_top.Where( obj => obj.name.Contains( "Btn_" ) ).ToList().ForEach(
        	obj => obj.GetComponent<Collider2D>().enabled = locked
    	);
		tool_move.Where( obj => obj.name.Contains( "Btn_" ) ).ToList().ForEach(
        	obj => obj.GetComponent<Collider2D>().enabled = locked
    	);
		
		for( int i = 0 ; i < tool.sign.Length ; i++ ){
			tool.sign[i].SetActive( false );
		}
		
		tk2d_collider.SetActive( true );
	}
	
	public void TglComment(){
		// tgl_commnet starts false, so the first call sets the comment sprite's alpha to 0 and the
		// button to its "on" sprite.
		if( !tool.tgl_commnet ){
			tool.comment_sprt.color = new Color( 1,1,1,0 );
			tool.btn_comment.spriteName = "tool_btn_comment_on";
			tool.tgl_commnet = true;
		} else if( tool.tgl_commnet ){
			tool.comment_sprt.color = new Color( 1,1,1,1 );
			tool.btn_comment.spriteName = "tool_btn_comment_off";
			tool.tgl_commnet = false;
		}
	}
	private string[] pr_text = new string[3];
	private string[] pr_url = new string[3];
	public UILabel pr_label;
	private string pr_link;
	private TweenPosition pr_tween;
	private int pr_cnt;
	/// <summary>
	/// pr_cnt cycles 0, 1, 2, 0. pr_link keeps the URL belonging to the text just shown, and the
	/// tween restarts for each change.
	/// </summary>
	public void PR_Change(){
		pr_label.text = "" + pr_text[pr_cnt];
		pr_link = pr_url[pr_cnt];
		pr_cnt++;
 
		pr_tween.ResetToBeginning();
		pr_tween.PlayForward();
 
		if(pr_cnt == 3 )   pr_cnt = 0;
	}  
	
	public void PR_Link(){
		Debug.Log("aaaaaaaaa" + pr_link );
		// The exclusion flag is set before the URL opens, and only while AdManager.IsAd is true.
		// pr_link is null until PR_Change has run once.
		if( AdManager.IsAd ){
			AdManager.IsExclusion = true;
		}
		Application.OpenURL(pr_link);
	}

}
