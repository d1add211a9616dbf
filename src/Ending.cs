/*
 * Runs the final stage on top of the GameManager base class. Start waits for the base setup and
 * sets the expected input and the error text key. It then steps the button row right twice, one
 * second apart, unlocking the screen after each step. Finally it shows the intro text.
 * Bg_InputAction reveals the door and shows the clear text. clear_flg is set both at the end of
 * Start and in Bg_InputAction, so from the intro on, the back button ends the stage through
 * StageClear.
 */
using UnityEngine;
using System.Collections;

public class Ending : GameManager
{	
	bool clear_flg;
	
	// 警告用
	bool comment_lock = false;
	
	/*****************  各ステージ専用のワープ先の変更 **************************/
	
	protected override void Awake()
	{
		base.Awake();
		// Sets this stage's warp destination to "Bg03" once the base Awake has run.
		manager.screen.StageWarp("Bg03");

	}
	
	/*********************************** Initialize ***************************/
	
	protected override IEnumerator Start()
	{
		// 文字管理
        UpscreenManager up = manager.upscreen;
		
		// ステージからバトン受け取る
		yield return StartCoroutine(base.Start());
 
		// 答えを指定
		bg_input.answer = "0000";
		// The key that TextActction's switch below turns into the error comment.
		com.error_text = "St26_Error";
		
		// UI上のコライダー起動
		manager.ui.tk2d_collider.SetActive(true);
 
		// The three one-second waits spread the two right moves over about three seconds before
		// the intro text opens.
		yield return new WaitForSeconds(1);
		manager.btn.PreRightMove();
		manager.ui.Screen_Lock(false);
		yield return new WaitForSeconds(1);
		manager.btn.PreRightMove();
		manager.ui.Screen_Lock(false);
		yield return new WaitForSeconds(1);
	    clear_flg = true;
		up.Show("TextUp", "TextUp");
	    GimmicText("St26_Intro", 0);
	}
	
	/****************************上に来る画面、モドルスイッチのみ****************/
	
	/* 用引数 本体                # 通名         # 説明
	 * 
	 * UpscreenManager upc        up             ゲーム画面上拡張用Obj操作
	 * ItemManager     ite        item           アイテム操作
	 * 
	 */
	
	public override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		
		// 引数群
        UpscreenManager       up = manager.upscreen;
		ItemManager         item = manager.item;
		
		
		
		switch(Name)
		{
			
		}
		
	}
	
	/************** BackGround init With Input & Collider ***************/
	
	protected override IEnumerator Bg_InputAction()
	{

		// 引数群
		UIManager ui = manager.ui;
        UpscreenManager up = manager.upscreen;	// エラー用画面 & 次テキスト

		com.bg01_door.SetActive(true);
		// The overlay is closed and the screen unlocked first; after a second the overlay reopens
		// with the clear text.
		up.Close();
		ui.Screen_Lock(false);
		yield return new WaitForSeconds(1f);
		up.Show("TextUp","TextUp");
		GimmicText("St26_Clear", 0);
		clear_flg = true;
	}

	/***********************指定テキストを流動させる！！***************************/
	
	public override void TextActction(string eve)
	{
		base.TextActction(eve);
		
		// The text after the prefix is parsed as the comment number: "st26_intro_03" leaves "3",
		// so "st26_intro_03" is created. If parsing fails, number stays 0 and "st26_intro_00" is
		// created.
		if( eve.Contains( "st26_intro_0" ) ){
			int number;
			int.TryParse( eve.Replace( "st26_intro_0", string.Empty ) , out number );
			comment.Create( "st26_intro_0"+number, 0, "stage" );
		}
		
		// Same prefix-and-number handling as the intro, for the ending comments.
		if( eve.Contains( "st26_ending_0" ) ){
			int number;
			int.TryParse( eve.Replace( "st26_ending_0", string.Empty ) , out number );
			comment.Create( "st26_ending_0"+number, 0, "stage" );
		}
		
		switch(eve)
		{
			// エラー用
			case "St26_Error":
				comment.Create("St26_Error", 0, "stage" );
				break;
		}
	}
 
 
	public override void BackBtnAction()
	{
		// The base back action always runs first; the stage is cleared only once clear_flg is set.
		base.BackBtnAction();
		
		// クリア時 
		if( clear_flg ) StageClear();
	}
	
	
	/*******背景用**********/
	public override void BgAction(int num)
	{
		base.BgAction(num);
	}
	
	/****** 回答用 *************/
	
	protected override void CommonComments(string Name)
	{
		base.CommonComments(Name);
	}
}
