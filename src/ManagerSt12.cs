/*
 * Runs stage 12, which has no items or counters. It sets the answer code and error key, opens the
 * intro, maps three close-up names to their stage texts and passes other text events on as stage
 * comments. Bg_InputAction sets clear_flg, and the next BackBtnAction calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt12 : GameManager {
	
//hint Hotel
	private bool clear_flg;
	private bool comment_lock;

	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "4493";
		com.error_text = "St12_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St12_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		switch (Name) {
		case "St12_Hint":
			// The hint opens the TextUp close-up before its text is shown, so it appears in that
			// view.
			up.Show ("TextUp","TextUp");
			GimmicText ("St12_Hint",0);
			break;
		case "St12_Picture_02":
			GimmicText ("St12_Picture_02",0);
			break;
		case "Bg06_Picture":
			GimmicText ("Bg06_Picture",0);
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
		// One-second pause between unlocking the screen and showing the clear text.
		yield return new WaitForSeconds (1.0f);
		up.Show ("TextUp","TextUp");
		GimmicText ("St12_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		// Example: "st12_intro_02" leaves "2" and rebuilds "st12_intro_02". Any other event goes
		// through the final else unchanged.
		if (eve.Contains ("st12_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st12_intro_0",string.Empty), out i);
			comment.Create ("st12_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st12_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st12_ending_0",string.Empty), out i);
			comment.Create ("st12_ending_0" + i, 0, "stage");
		}else{
			comment.Create (eve,0,"stage");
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
		// Stage 0 gets no common comments. Bg06_Picture is left out, so it shows only its stage
		// text.
		if (stage_num != 0) {
			switch (Name) {
			case "Bg06_Picture":
				break;
			default:
				comment.Create (Name, stage_num, "common");
				break;
			}
		}
	}
}
