/*
 * Runs stage 14, with no items or counters. It sets the answer code and error key, opens the
 * intro, shows the texts for the PC and the cook tool, and passes other text events on as stage
 * comments. Bg_InputAction sets clear_flg, and BackBtnAction then calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt14 : GameManager {
	
//Sweets
	private bool clear_flg;
	private bool comment_lock;

	protected override IEnumerator Start () {
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "9450";
		com.error_text = "St14_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St14_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		
		switch (Name) {
			
		case "Bg07_PC":
			GimmicText ("Bg07_PC",0);
			break;
		///////   St14_Objects   ////////
		case "St14_CookTool":
			GimmicText ("St14_CookTool",0);
			break;
		///////////////////////////////
			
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
		// One-second pause between closing the close-up and showing the clear text.
		yield return new WaitForSeconds (1.0f);
		up.Show ("TextUp","TextUp");
		GimmicText ("St14_Clear",0);
		// Set after the clear text starts, so only a back press after this reaches StageClear.
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		// Example: "st14_ending_01" leaves "1" and rebuilds "st14_ending_01". A non-numeric
		// remainder gives "st14_ending_00".
		if (eve.Contains ("st14_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st14_intro_0",string.Empty), out i);
			comment.Create ("st14_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st14_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st14_ending_0",string.Empty), out i);
			comment.Create ("st14_ending_0" + i, 0, "stage");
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
		// Stage 0 gets no common comments. The PC is left out, so it shows only its stage text.
		if (stage_num != 0) {
			switch (Name) {
			case "Bg07_PC":
				break;
			default:
				comment.Create (Name, stage_num, "common");
				break;
			}
		}
	}
}
