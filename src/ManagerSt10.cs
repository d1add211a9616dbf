/*
 * Runs stage 10, a punching stage driven by the pounch counter. While pounch is below 10, each
 * Up_Paunching tap plays the punch sound and animation, makes a comment and adds one. Once pounch
 * reaches 10, the next tap plays the mail sound, disables both punch colliders and switches the
 * screen sprite. The PC text also changes at that point. BackBtnAction drops any count of 9 or
 * less back to 0, so the ten punches must all be made before the next back press.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt10 : GameManager {
	
//Hint Sabdbag
	private bool clear_flg;
	private bool comment_lock;
	
	public GameObject up_pounchi;
	
	public GameObject st10_pounching;
	
	/// <summary>
	/// Counts punches made since the last back press. It is kept once it reaches 10.
	/// </summary>
	private int pounch;
	
	public SpriteManager st10_screen;

	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "7830";
		com.error_text = "St10_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St10_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		
		switch (Name) {
			
		////////   PC    ////////
		case "Bg07_PC":
			// With 10 or more punches the PC shows text 2 instead of text 0.
			if(pounch >= 10){
				GimmicText ("Bg07_PC",2);
			}else{
				GimmicText ("Bg07_PC",0);
			}
			break;
		////////   Paunching   ////////
		case "St10_Paunching":
			GimmicText ("St10_Paunching",0);
			break;
		case "Up_Paunching" :
			// Trace: taps 1 to 10 take pounch from 0 to 10 through the else branch, and tap 11
			// sees 10 and ends the gimmick.
			if(pounch >= 10){
				AudioController.Play("st10_mail");
				GimmicText ("Up_Paunching",0);
				// Both colliders are turned off so the finished gimmick cannot be tapped again.
				up_pounchi.GetComponent<Collider>().enabled = false;
				st10_pounching.GetComponent<Collider>().enabled = false;
				st10_screen.Change("st10_up_screen_02");
			}else{
				AudioController.Play("st10_punch");
				up_pounchi.GetComponent<Animation>().Play("st10_paunchi");
				comment.Create ("St10_Paunch_Action", 0, "stage");
				pounch ++;
			}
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
		yield return new WaitForSeconds (1.0f);
		up.Show ("TextUp","TextUp");
		GimmicText ("St10_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		if (eve.Contains ("st10_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st10_intro_0",string.Empty), out i);
			comment.Create ("st10_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st10_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st10_ending_0",string.Empty), out i);
			comment.Create ("st10_ending_0" + i, 0, "stage");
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
		// A count that reached 10 is kept, so the PC keeps its finished text after leaving the
		// close-up.
		if(pounch <= 9){
			pounch = 0;
		}
	}
	
	//バックグラウンドボタンの処理
	public override void BgAction(int num){
		base.BgAction(num);
	}
	
	//皆でシェアするコメントの設定
	protected override void CommonComments (string Name) {
		// Stage 0 gets no common comments. The PC is left out so that only its stage text shows.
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
