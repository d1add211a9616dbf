/*
 * Runs stage 9, a chain of item steps. Picking up the paper (slot 1) and the stapler (slot 3) puts
 * them in the inventory. When the paper close-up is tapped while item_state contains "Item3", both
 * are used up and a slot 2 paper is given. Tapping the news close-up with "Item2" present then
 * uses that paper, locks the news and swaps its sprite. Taking the paper also sets block_flg, and
 * the next back press re-enables block_obj's collider.
 */
using UnityEngine;
using System.Collections;

public class ManagerSt09 : GameManager {
	
//hint Mailer
	private bool clear_flg;
	private bool comment_lock;
	
	public GameObject st09_paper;
	public GameObject st09_stapler;
	
	public GameObject st09_news;
	public SpriteManager st09_news_sprt;
	
	/// <summary>
	/// Set when the paper is taken. The next BackBtnAction enables block_obj's collider once and
	/// clears the flag.
	/// </summary>
	private bool block_flg;
	public GameObject block_obj;
	
	protected override IEnumerator Start (){
		UpscreenManager up = manager.upscreen;
		yield return StartCoroutine (base.Start ());
		manager.ui.tk2d_collider.SetActive(false);

		//答え
		bg_input.answer = "5208";
		com.error_text = "St09_Error";

		//オープニング表示
		up.Show ("TextUp","TextUp");
		GimmicText ("St09_Intro",0);
	}
	
	//アップ画面表示の演出
	public override void UpScreenGimmic(string Name) {
		base.UpScreenGimmic (Name);
		UpscreenManager up = manager.upscreen;
		ItemManager item = manager.item;
		
		switch (Name) {
			
		//////////Paper&Stapler//////////
		case "St09_Paper":
			// block_flg is set in the same step as the pickup, so the blocker is restored on the
			// first back press after it.
			item.ItemGet(1,"st09_item_paper_01",true);
			block_flg = true;
			st09_paper.SetActive(false);
			GimmicText ("St09_Paper",0);
			break;
		case "St09_Stapler" :
			AudioController.Play("st00_staple");
			item.ItemGet(3,"st09_item_stapler",true);
			st09_stapler.SetActive(false);
			GimmicText ("St09_Stapler",0);
			break;
		case "Up_Paper_01":
			// item_state is checked with a substring test for "Item3". Only then are slots 1 and 3
			// cleared and the slot 2 paper given. Without it, the tap does nothing.
			if(item.item_state.Contains("Item3")){
				item.UseItemViewDisable(1);
				item.UseItemViewDisable(3);
				item.ItemGet(2,"st09_item_paper_02",true);
				GimmicText ("Up_Paper_01",0);
			}
			break;
		case "St09_News":
			GimmicText ("St09_News",0);
			break;
		case "Up_News":
			if(item.item_state.Contains("Item2")){
				item.UseItemViewDisable(2);
				// The news collider is switched off so the paper cannot be used on it a second
				// time.
				st09_news.GetComponent<Collider>().enabled = false;
				st09_news_sprt.Change("st09_up_news_02");
				// Passes 2 as the second argument, not the 0 used when the news is only viewed.
				GimmicText ("St09_News",2);
			}
			break;
		//////////////////////////////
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
		GimmicText ("St09_Clear",0);
		clear_flg = true;
	}
	
	//会話演出コメントを演出させる処理
	public override void TextActction(string eve) {
		base.TextActction (eve);
		
		if (eve.Contains ("st09_intro_0")) {
			int i;
			int.TryParse (eve.Replace ("st09_intro_0",string.Empty), out i);
			comment.Create ("st09_intro_0" + i, 0, "stage");
		}else if(eve.Contains ("st09_ending_0")){
			int i;
			int.TryParse (eve.Replace ("st09_ending_0",string.Empty), out i);
			comment.Create ("st09_ending_0" + i, 0, "stage");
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
		// Runs after the clear check, so a back press can both start StageClear and restore the
		// blocker.
		if(block_flg){
			block_obj.GetComponent<Collider>().enabled = true;
			block_flg = false;
		}
	}
	
	//バックグラウンドボタンの処理
	public override void BgAction(int num){
		base.BgAction(num);
	}
	
	//皆でシェアするコメントの設定
	protected override void CommonComments (string Name) {
		// Unlike the other stages, every name is passed to the base handling with no exclusions.
		base.CommonComments(Name);
	}
}
