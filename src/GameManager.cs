using UnityEngine;
using System.Collections;

/// <summary>
/// 各ステージ(ManagerStNN, Ending)の土台。UI・アップ画面・アイテム・セリフなどを束ね、
/// テンキー入力とクリアからシーン移動までを受け持つ。
/// </summary>
public class GameManager : MonoBehaviour {

	[System.Serializable]
	public struct Manager{
		public UIManager ui;
		public UpscreenManager upscreen;
		public ItemManager item;
		public BtnManager btn;
		public ScreenManager screen;
		public SerifuManager serifu;
		public CharacterManager character;
	};
	public Manager manager;

	// 背景テンキーの答えと入力中の数字
	[System.Serializable]
	public struct BgInput{
		public string answer;
		public string input;
	};
	public BgInput bg_input;

	[System.Serializable]
	public struct Common{
		public string error_text;
		public GameObject bg01_door;
	};
	public Common com;

	// 流れるコメント
	public CommentManager comment;

	public int stage_num { get; set; }

	protected virtual void Awake(){
		// "st07" → 7 (StageManager と同じ読み方)
		stage_num = int.Parse( Application.loadedLevelName.Substring(2) );
	}

	protected virtual IEnumerator Start(){
		manager.ui.InitSetting();
		// 最初の PR をすぐ出す(以後はバナーの流れ終わりごと)
		manager.ui.PR_Change();
		manager.ui.ActiveFalse();
		manager.upscreen.InitSetting();
		// フェードインが終わるまで待つ(ステージはこの後に答えを入れる)
		yield return StartCoroutine( manager.ui.StageFadeIn() );
	}

	// ステージのテキスト name を選び、num 行目を出す
	public void GimmicText( string name, int num = 0 ){
		manager.serifu.SelectEvent( name );
		TextActction( manager.serifu.SetAction( num ) );
		manager.serifu.TextChange( num );
	}

	// タップボタン: 次の行へ
	public void SerifuChange(){
		TextActction( manager.serifu.SetAction( 0 ) );
		manager.serifu.TextChange();
	}

	// アップ画面は一段ずつ戻る、本文とアイテムは全部閉じる
	public void UpscreenAction(){
		manager.btn.close_mode = false;
	}

	public void TextAction(){
		manager.btn.close_mode = true;
	}

	public void ItemAction(){
		manager.btn.close_mode = true;
	}

	public virtual void UpScreenGimmic( string Name ){
		CommonComments( Name );
	}

	protected virtual void CommonComments( string Name ){
		if( stage_num != 0 ){
			comment.Create( Name, stage_num, "common" );
		}
	}

	// テンキー: 4桁たまったら答え合わせ
	public virtual void BgAction( int num ){
		bg_input.input += num;
		if( bg_input.input.Length < 4 ) return;

		if( bg_input.input == bg_input.answer ){
			StartCoroutine( Bg_InputAction() );
		} else {
			manager.upscreen.Show( "TextUp", "TextUp" );
			GimmicText( com.error_text );
		}
		bg_input.input = "";
	}

	// 以下ステージ側で上書きするフック
	protected virtual IEnumerator Bg_InputAction(){
		yield break;
	}

	public virtual void TextActction( string eve ){
	}

	public virtual void BackBtnAction(){
	}

	public void StageClear(){
		UIManager.Clear clear = manager.ui.clear;
		clear.obj.SetActive( true );
		clear.btn.ResetToBeginning();
		clear.btn.PlayForward();
		manager.btn.Clear_On();
		// クリアを記録する(MyScore と ClearStageNN)
		GameObject.Find( "/Master" ).SendMessage( "StageSave" );
	}

	public IEnumerator SceneMove( string where ){
		yield return StartCoroutine( manager.ui.StageFadeOut() );
		// 残る Master を外し、次のステージは自分の Master で答える
		GameObject.Find( "/Master" ).SendMessage( "StageMove", where );
		switch( where ){
		case "title":
			Application.LoadLevel( "Title" );
			break;
		case "StageSelect":
			Application.LoadLevel( "StageSelect" );
			break;
		case "next":
			Application.LoadLevel( "st" + ( stage_num + 1 ).ToString( "00" ) );
			break;
		case "retry":
			Application.LoadLevel( Application.loadedLevelName );
			break;
		}
	}

	public void GoJoint(){
		StartCoroutine( SceneMove( "next" ) );
	}
}
