/*
 * Runs stage 7 as a GameManager subclass. Start waits for the base setup, then sets the stage's
 * answer code and error text key and opens the intro text. UpScreenGimmic turns close-up names
 * into stage texts, and TextActction turns text events into stage comments. After Bg_InputAction
 * shows the clear text it sets clear_flg, and the next BackBtnAction then calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt07 : GameManager {

//hint calculation 
	private bool clear_flg;
	private bool comment_lock;
	
	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		// The stage values below are assigned only after the base Start coroutine has run to its
		// end, so they are set after anything it does.
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "2304";
		// Uses the same St07_Error key that TextActction turns into a stage comment.
		com.error_text = "St07_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St07_Intro",0);
	}

	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		switch (Name) {
		case "St07_Hint":
			up.Show ("TextUp","TextUp");
			GimmicText ("St07_Hint",0);
			break;
		case "Bg07_PC":
			GimmicText ("St07_Photo_04",0);
			break;
		case "Bg07_Photoframe":
			GimmicText ("St07_Photos",0);
			break;
		case "St07_Photo_01":
			// Each photo close-up first sets up.serifu to the shared St07_Photos key and then
			// shows its own photo text.
			up.serifu = "St07_Photos";
			GimmicText ("St07_Photo_01",0);
			break;
		case "St07_Photo_02":
			up.serifu = "St07_Photos";
			GimmicText ("St07_Photo_02",0);
			break;
		case "St07_Photo_03":
			up.serifu = "St07_Photos";
			GimmicText ("St07_Photo_03",0);
			break;
		default:
			break;
		}
	}

	// クリア演出
	protected override IEnumerator Bg_InputAction() {
		UIManager ui = manager.ui;
		UpscreenManager up = manager.upscreen;
		com.bg01_door.SetActive (true);
		up.Close ();
		ui.Screen_Lock (false);
		// One-second pause between closing the close-up and unlocking the screen, and showing the
		// clear text.
		yield return new WaitForSeconds (1.0f);
		up.Show ("TextUp","TextUp");
		GimmicText ("St07_Clear",0);
		// Set last, so a back press only reaches StageClear after the clear text has been started.
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		// Example: "st07_intro_03" leaves "3" after Replace, so i is 3 and the key rebuilt is
		// "st07_intro_03". A remainder that is not a number leaves i at 0.
		if (eve.Contains ("st07_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st07_intro_0",string.Empty), out i);
			comment.Create ("st07_intro_0" + i, 0, "stage");
		}
		
		// This is a separate if, not an else, so an event is tested against both prefixes and then
		// also the switch below.
		if (eve.Contains ("st07_ending_0")) {
			int i;
			int.TryParse (eve.Replace ("st07_ending_0",string.Empty), out i);
			comment.Create ("st07_ending_0" + i, 0, "stage");
		}
		
		// Only the keys listed here get a stage comment. Contains and switch are case-sensitive,
		// so the lower-case prefixed events above never match these cases.
		switch (eve) {
			
		case "St07_Hint":
			comment.Create ("St07_Hint",0,"stage");
			break;
		case "St07_Photo_04":
			comment.Create ("St07_Photo_04",0,"stage");
			break;
		case "St07_Photos":
			comment.Create ("St07_Photos",0,"stage");
			break;
		case "St07_Photo_01":
			comment.Create ("St07_Photo_01",0,"stage");
			break;
		case "St07_Photo_02":
			comment.Create ("St07_Photo_02",0,"stage");
			break;
		case "St07_Photo_03":
			comment.Create ("St07_Photo_03",0,"stage");
			break;
		case "St07_Error":
			comment.Create ("St07_Error",0,"stage");
			break;
			default:
			break;
		}
	}
	
	//BackButtonの処理
	public override void BackBtnAction(){
		base.BackBtnAction();
		if (clear_flg) {
			StageClear ();
		}
	}
	
	//バックグラウンドボタンの処理
	public override void BgAction(int num){
		base.BgAction(num);
	}
	
	//皆でシェアするコメントの設定
	protected override void CommonComments (string Name) {
		// Stage 0 gets no common comments. The PC and photo frame are left out so that only their
		// stage texts show.
		if (stage_num != 0) {
			switch (Name) {
			case "Bg07_PC":
				break;
			case "Bg07_Photoframe" :
				break;
			default:
				comment.Create (Name, stage_num, "common");
				break;
			}
		}
	}
}
