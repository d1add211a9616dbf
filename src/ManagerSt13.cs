/*
 * Runs stage 13, a four-tap folder puzzle. The left tap adds "0" to tap_answer and the right tap
 * adds "1", and each tap shows the next folder object. After four taps both tap colliders are
 * disabled and the string is compared with "0100". A match shows text 2 and the ok sprite, and
 * anything else shows text 4 and the ng sprite. BackBtnAction clears the sequence unless it
 * matched, and a matched sequence also changes the PC text.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt13 : GameManager {
	
//hint folder
	private bool clear_flg;
	private bool comment_lock;
	
	/// <summary>
	/// Used as the index into folder before it is increased, so folder needs at least four entries.
	/// </summary>
	private int tap_count;
	/// <summary>
	/// Starts null. C# string concatenation treats null as empty, so the first tap gives "0" or
	/// "1".
	/// </summary>
	private string tap_answer;
	public GameObject tap_left;
	public GameObject tap_right;
	
	public GameObject[] folder;
	public SpriteManager answer_flip;
	
	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "1031";
		com.error_text = "St13_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St13_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		switch (Name) {

		case "St13_Hunger" :
			GimmicText ("St13_Hunger",0);
			break;
		////////   PC   ////////
		case "Bg07_PC":
			// The PC shows the folder text 2 only while the correct sequence is kept.
			if(tap_answer == "0100"){
				GimmicText ("St13_Folder",2);
			}else{
				GimmicText ("Bg07_PC",0);
			}
			break;
		////////   Folder  ////////
		case "St13_Tap_Left":
			GimmicText ("St13_Folder",0);
			FolderGimmic("0");
			break;
		case "St13_Tap_Right":
			GimmicText ("St13_Folder",0);
			FolderGimmic("1");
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
		GimmicText ("St13_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		if (eve.Contains ("st13_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st13_intro_0",string.Empty), out i);
			comment.Create ("st13_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st13_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st13_ending_0",string.Empty), out i);
			comment.Create ("st13_ending_0" + i, 0, "stage");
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
		// A null or partial tap_answer also counts as not matching, so a back press before any tap
		// still resets everything.
		if (tap_answer != "0100") {
			tap_left.GetComponent<Collider>().enabled = true;
			tap_right.GetComponent<Collider>().enabled = true;
			tap_count = 0;
			tap_answer = string.Empty;
			// Hides every folder object so the next attempt starts with none shown.
			for(int i=0; i<folder.Length; i++){
				folder[i].SetActive(false);
			}
		}
	}
	
	//バックグラウンドボタンの処理
	public override void BgAction(int num){
		base.BgAction(num);
	}
	
	//皆でシェアするコメントの設定
	protected override void CommonComments (string Name) {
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

	//folder's Gimmick
	private void FolderGimmic(string num){
		// Trace: taps L, R, L, L show folder[0] to folder[3] and build "0", "01", "010", "0100",
		// which matches at tap 4.
		folder[tap_count].SetActive(true);
		tap_count++;
		tap_answer = tap_answer + num;
		AudioController.Play("st13_click");
		
		// Only the fourth tap is checked. Disabling both colliders stops a fifth tap from indexing
		// past the folders.
		if(tap_count ==4){
			tap_left.GetComponent<Collider>().enabled = false;
			tap_right.GetComponent<Collider>().enabled = false;
			if(tap_answer == "0100"){
				GimmicText ("St13_Folder",2);
				answer_flip.Change("st13_up_ok");
			}else{
				GimmicText ("St13_Folder",4);
				answer_flip.Change("st13_up_ng");
			}
		}
	}
}
