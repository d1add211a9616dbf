/*
 * Manages a stack of up to three close-up views over the stage. SetUpscreen records every child of
 * "Gimmic" with its home position. Showing a view moves it to a fixed point, and hiding returns it
 * home. multi_up holds the stack, state holds its depth, and prev_up names the view on screen.
 * InitSetting must run before Show, because it sets max, multi_up and the object list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpscreenManager : MonoBehaviour {
	
    public GameObject[] obj { get; set; }
	
    public Vector3[] pos { get; set; }
    	
	public string now_up { get; set; }
	
	public string prev_up { get; set; }
	
	public int state { get; set; }
	
	public int max { get; set; }
	
	public string[] multi_up { get; set; }
	
	[SerializeField]
	private GameManager game;

	// 指定時はステージ固有のセリフを使う
	public string serifu { get; set; }

    //初期設定
    public void InitSetting()
    {
		state = 0;
		max = 3;
		multi_up = new string[max];
		now_up = "";
		serifu = "";

		// アップスクリーン配下のギミックを取得
        SetUpscreen();
    }
	
	// アップ発生メソッド
    public void Show( string UpScreenName , string Situation = "Upscreen" )
	{
		UIManager.Tool tool = game.manager.ui.tool;
		
		// Only the first level swaps banners, enables the close button, disables the move buttons
		// and opens the dialogue frame. Close undoes each of these.
		if( state == 0 ){
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
			
			tool.upscreen_close.GetComponent<Collider2D>().enabled = true;
			tool.sign[3].SetActive( true );

			tool.move[0].GetComponent<Collider2D>().enabled = false;
			tool.move[1].GetComponent<Collider2D>().enabled = false;
			tool.sign[0].SetActive( false );
			tool.sign[1].SetActive( false );
			
			tool.serifu_frame.SetActive( true );
		}
		
        // At depth max the call does nothing at all, with no sound and no dialogue.
        if (state < max) {
			if( Situation == "Upscreen" ){
				//セリフ演出
				game.UpscreenAction();
				// アップスクリーン音を出す
				AudioController.Play("screen_up");
			} else if( Situation == "TextUp" ){
				// 本文スクリーン音を出す
				game.TextAction();
				AudioController.Play("screen_up");
			} else if( Situation == "ItemUp" ){
				// アイテムのセリフを出す
				game.manager.serifu.SelectEvent( UpScreenName, "item" );
				game.manager.serifu.TextChange();
				game.ItemAction();
			}

			// When nesting, the view on screen is returned home before the new one is moved in.
			if( state == 0 ) {
				GimmicShow( UpScreenName );
			}else {
				GimmicHide( prev_up );
				GimmicShow( UpScreenName );
			}
			now_up = UpScreenName;
			prev_up = UpScreenName;


            multi_up[state] = UpScreenName;
            state++;
        }
	}
	
	/// <summary>
	/// back defaults to prev_up. state does not change: show takes the current level's place.
	/// </summary>
	public void Change( string show, string back = "non" ){
		if( back == "non" ){
			back = prev_up;
		}
		
		GimmicHide( back );
		now_up = show;
		prev_up = show;
		// This needs state of at least 1, or the index becomes -1.
		multi_up[state-1] = show;

		GimmicShow( show );
		
	}
	
	public void Back(){
		// Pops one level. For example, with stack [A,B,C] and state 3, state becomes 2,
		// multi_up[2] is cleared, C goes home and B is shown.
		if( state == 1 ){
			Close();
		} else {
			state -- ;
			multi_up[ state ] = "";
			
			GimmicHide( prev_up );
			GimmicShow( multi_up[state-1] );
			now_up = multi_up[state-1];
			prev_up = multi_up[state-1];
			
			game.BackBtnAction();
			
			// 背景画面に戻った時はセリフを出す
			if( now_up.Contains("Bg0") ){
				if( state == 0 ){
					Show( "TextUp" , "Upscreen" );
				}
				UpscreenSerifu();
			}
		}
	}
	
	/// <summary>
	/// Resets the whole stack to depth 0 and restores the banners and move buttons that the first
	/// Show changed.
	/// </summary>
	public void Close(){
		
		UIManager.Tool tool = game.manager.ui.tool;
		
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");

		MoveBtnShow();
		
		tool.upscreen_close.GetComponent<Collider2D>().enabled = false;
		tool.sign[3].SetActive( false );
		
		// セリフウィンドウを消す
		tool.serifu_frame.SetActive( false );
		
		GimmicHide( prev_up );
		
		for( int i = 0; i < multi_up.Length; i ++ ){
			multi_up[i] = "";
		}
		
		now_up = "";
        prev_up = "";
        state = 0;
		
		game.BackBtnAction();

	}
	

	
	/// <summary>
	/// Every view is shown at the same point, (3.2, 4.8). The first object with a matching name is
	/// moved, and an unknown name changes nothing.
	/// </summary>
	private void GimmicShow( string name ){
		float pos_x = 3.2f;
        float pos_y = 4.8f;
		
		for (int i = 0; i < obj.Length; i++) {
            if (name == obj[i].name) {
                obj[i].transform.position = new Vector3(pos_x, pos_y, obj[i].transform.position.z);
                break;
            }
        }
	}
	
	private void GimmicHide( string name ){
		for (int i = 0; i < obj.Length; i++) {
			if( name == obj[i].name ){
                obj[i].transform.position = pos[i];
				// Hiding clears now_up, so callers assign now_up after hiding.
				now_up = "";
				break;
            }
        }
	}
	
	
    private void MoveBtnShow(){
		UIManager.Tool tool = game.manager.ui.tool;
		
		// ボタンのコライダを戻す
        tool.move[0].GetComponent<Collider2D>().enabled = true;
        tool.move[1].GetComponent<Collider2D>().enabled = true;
		
		tool.sign[0].SetActive( true );
		tool.sign[1].SetActive( true );
	}
	
    public void SetUpscreen()
	{
		// アップスクリーン時、配下ののギミックを代入
		GameObject upscreen = GameObject.Find( "Gimmic" );
		// Both arrays are sized by the child count. pos[i] keeps each child's world position at
		// setup, and GimmicHide moves the child back there.
		obj = new GameObject[ upscreen.transform.childCount ];
		pos = new Vector3[ obj.Length ];
		
		// アップスクリーン時、配下ののギミックを代入
		List<Transform> children = upscreen.transform.GetChildrenWithoutGrandchildren<Transform>();
		for( int i = 0; i < obj.Length; i++ ){
			obj[i] = children[i].gameObject;
			pos[i] = children[i].position;
		}
	}
	
	private void UpscreenSerifu(){
		// An empty serifu looks up the "cmn" table by the current view name. Otherwise it looks up
		// the stage table by serifu.
		if( serifu == "" ){
			// アップスクリーンの名前のセリフを探し発生させる
			game.manager.serifu.SelectEvent( now_up , "cmn");
			game.manager.serifu.TextChange();
		} else {
			// 指定したステージ固有のセリフを探し発生させる
			game.manager.serifu.SelectEvent( serifu );
			game.manager.serifu.TextChange();
		}
	}
}
