/*
 * Runs stage 11, where a towel is used on a steamed hint. Taking the towel puts it in slot 1 and
 * hides both towel objects. Tapping the hint while item_state contains "Item1" uses the towel,
 * disables the hint, the close button, the tap button and two signs, and plays the steam tween.
 * Steam_Finish sets steam_ok, turns the close collider, sign 3 and the hint collider back on,
 * hides the steam and shows the hint text. comment_lock lets the hint's tap text show once per
 * close-up visit until BackBtnAction clears it.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt11 : GameManager {

//Mirror Stage
	private bool clear_flg;
	private bool comment_lock;

	//Towel
	public GameObject towel;
	public GameObject towel_dummy;
	
	//Steam
	public TweenAlpha steam;
	public GameObject steam_dummy;
	
	//Hint
	public GameObject st11_hint;
	/// <summary>
	/// Becomes true only in Steam_Finish. It stops the mirror text and picks text 4 for later hint
	/// taps.
	/// </summary>
	private bool steam_ok;
	
	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "3002";
		com.error_text = "St11_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St11_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		UIManager.Tool tool = manager.ui.tool;

		switch (Name) {
		case "St11_Towel" :
			item.ItemGet(1,"st11_item_towel",true);
			towel.SetActive(false);
			towel_dummy.SetActive(false);
			GimmicText ("St11_Towel",0);
			break;
		case "Bg02_Mirror":
			// After the steam is done, the mirror shows nothing here. CommonComments also gives it
			// no common comment.
			if(!steam_ok){
				manager.serifu.text_cnt = 0;
				GimmicText ("Bg02_Mirror",0);
			}
			break;
		case "St11_Hint":	
			// The towel check comes first, so while "Item1" is present a tap always starts
			// polishing, whatever steam_ok is.
			if(item.item_state.Contains("Item1")){
				AudioController.Play("st11_polishing");
				item.UseItemViewDisable(1);
				st11_hint.GetComponent<Collider>().enabled = false;
				// The close button and tap button are disabled during the steam. Steam_Finish
				// re-enables the close collider and sign 3.
				tool.upscreen_close.GetComponent<Collider2D> ().enabled = false;
				NGUIExtention.SetActive(tool.sign[3], false);
				tool.btn_tap.GetComponent<Collider2D>().enabled = false;
				NGUIExtention.SetActive (tool.sign [2], false);
				steam.Play();
			}else if(steam_ok){
				// comment_lock lets only the first tap per visit show text. Later taps do nothing
				// until BackBtnAction resets it.
				if(!comment_lock){
					manager.serifu.text_cnt = 0;
					GimmicText ("St11_Hint",4);
					comment_lock = true;
				}
			}else{
				if(!comment_lock){
					manager.serifu.text_cnt = 0;
					GimmicText ("St11_Hint",0);
					comment_lock = true;
				}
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
		GimmicText ("St11_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		if (eve.Contains ("st11_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st11_intro_0",string.Empty), out i);
			comment.Create ("st11_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st11_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st11_ending_0",string.Empty), out i);
			comment.Create ("st11_ending_0" + i, 0, "stage");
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
		// Clearing the lock on each back press lets the hint text show again on the next visit.
		if(comment_lock){
			comment_lock = false;
		}
	}
	
	//バックグラウンドボタンの処理
	public override void BgAction(int num){
		base.BgAction(num);
	}
	
	//皆でシェアするコメントの設定
	protected override void CommonComments (string Name) {
		// Stage 0 gets no common comments. The mirror is left out.
		if (stage_num != 0) {
			switch (Name) {
			case "Bg02_Mirror" :
				break;
			default:
				comment.Create (Name, stage_num, "common");
				break;
			}
		}
	}
	
	//Steam用UI
	public void Steam_Finish(){
		UIManager.Tool tool = manager.ui.tool;
		steam_ok = true;
		tool.upscreen_close.GetComponent<Collider2D> ().enabled = true;
		NGUIExtention.SetActive(tool.sign[3], true);
		steam_dummy.SetActive(false);
		steam.gameObject.SetActive (false);
		st11_hint.GetComponent<Collider>().enabled = true;
		GimmicText ("St11_Hint",2);
	}
}
