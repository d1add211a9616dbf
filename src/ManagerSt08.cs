/*
 * Runs stage 8, where the player collects a memo, a spoon, a fork and a knife. UpScreenGimmic adds
 * each one to the ItemManager and hides its dummy object. It also sets item2_flg for the spoon, or
 * item3_flg for the fork or knife. These flags switch the microwave and shelf from their stage
 * texts in UpScreenGimmic to common comments in CommonComments. The Up_ cases flip a close-up
 * sprite between two images each tap. Clearing works as in the other stages: Bg_InputAction sets
 * clear_flg, and BackBtnAction then calls StageClear.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt08 : GameManager {
	
//Microwave Stage
	private bool clear_flg;
	private bool comment_lock;
	
	//Memo
	public GameObject memo_dummy;

	//Cutlery Set
	private bool item2_flg;
	
	//Spoon
	private bool spoon_tgl;
	public GameObject spoon_dummy;
	/// <summary>
	/// Up_Spoon alternates between st08_up_spoon and st08_item_spoon. spoon_tgl starts false, so
	/// the first tap shows the up sprite.
	/// </summary>
	public SpriteManager Up_Spoon;
	
	//Fork
	private bool item3_flg;
	/// <summary>
	/// Same toggle scheme as the spoon. Set true by the tap that shows st08_up_fork, and false by
	/// the one that restores st08_item_fork.
	/// </summary>
	private bool fork_tgl;
	public GameObject fork_dummy;
	public SpriteManager Up_Fork;

	//Knife
	private bool Knife_tgl;
	/// <summary>
	/// Knife_tgl above flips the same way for Up_Knife.
	/// </summary>
	public GameObject Knife_dummy;
	public SpriteManager Up_Knife;

	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);
		
		//答え
		bg_input.answer = "6981";
		com.error_text = "St08_Error";
		
		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St08_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;

		switch (Name) {

		//////////Memo/////////////
		case "St08_Memo":
			// The memo goes to item slot 1. The spoon, fork and knife all use slot 2.
			item.ItemGet(1,"st08_item_memo", true);
			GimmicText ("St08_Memo",0);
			memo_dummy.SetActive (false);
			break;
		//////////Cook Set/////////
		case "Bg03_Microwave":
			// The microwave text is shown only until the spoon has been taken.
			if(!item2_flg){
				GimmicText ("Bg03_Microwave",0);
			}
			break;
		case "St08_Spoon":
			item.ItemGet(2,"st08_item_spoon", true);
			GimmicText ("St08_Spoon",0);
			spoon_dummy.SetActive(false);
			// From here on the microwave no longer shows its stage text, and CommonComments allows
			// its common comment.
			item2_flg = true;
			break;
		case "Up_Spoon" :
			if(!spoon_tgl){
				Up_Spoon.Change ("st08_up_spoon");
				spoon_tgl = true;
			}else{
				Up_Spoon.Change ("st08_item_spoon");
				spoon_tgl = false;
			}
			break;
		////////////////////////////
			
		////////Cutlery Set/////////
		case "Bg03_Shelf":
			// Either the fork or the knife sets item3_flg, so taking one of them ends the shelf
			// text.
			if(!item3_flg){
				GimmicText ("Bg03_Shelf",0);
			}
			break;
		case "St08_Fork" :
			item.ItemGet(2,"st08_item_fork", true);
			GimmicText ("St08_Fork",0);
			fork_dummy.SetActive(false);
			item3_flg = true;
			break;
		case "Up_Fork" :
			if(!fork_tgl){
				Up_Fork.Change ("st08_up_fork");
				fork_tgl = true;
			}else{
				Up_Fork.Change ("st08_item_fork");
				fork_tgl = false;
			}
			break;
		case "St08_Knife" :
			item.ItemGet(2,"st08_item_knife", true);
			GimmicText ("St08_Knife",0);
			Knife_dummy.SetActive(false);
			// The knife sets the same flag as the fork.
			item3_flg = true;
			break;
		case "Up_Knife" :
			if(!Knife_tgl){
				Up_Knife.Change ("st08_up_knife");
				Knife_tgl = true;
			}else{
				Up_Knife.Change ("st08_item_knife");
				Knife_tgl = false;
			}
			break;
		////////////////////////////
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
		GimmicText ("St08_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		// The else-if chain gives each event exactly one comment. Any event without either prefix
		// is passed on unchanged as a stage comment key.
		if (eve.Contains ("st08_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st08_intro_0",string.Empty), out i);
			comment.Create ("st08_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st08_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st08_ending_0",string.Empty), out i);
			comment.Create ("st08_ending_0" + i, 0, "stage");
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
		// Stage 0 gets no common comments at all.
		if (stage_num != 0) {
			switch (Name) {
			case "Bg03_Microwave" :
				// This is the reverse of the UpScreenGimmic check. Before the spoon is taken the
				// microwave shows its stage text, and afterwards it shows the common comment.
				if (item2_flg){
				comment.Create (Name, stage_num, "common");
				}
				break;
			case "Bg03_Shelf" :
				if (item3_flg){
				comment.Create (Name, stage_num, "common");
				}
				break;
			default:
				comment.Create (Name, stage_num, "common");
				break;
			}
		}
	}
}
