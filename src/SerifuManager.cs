/*
 * Steps through one dialogue script at a time. SelectEvent picks a named TextSetting.Data from one
 * of three tables. TextChange hides the tap and close controls, shows the current line through
 * TextProcessing, and later re-enables either tap or close. The choice depends on whether the next
 * entry's chara is "End". text_cnt is the cursor shared by TextChange, TextProcessing and
 * SetAction.
 */
using UnityEngine;

public class SerifuManager : MonoBehaviour {

	[SerializeField]
	private GameManager game;

	[SerializeField]
	private UILabel serifu_label;

	[SerializeField]
	private TextSetting cmn,item,stage;
	
	private TextSetting.Data data;
	
	public int text_cnt;
	
	public void SelectEvent( string name , string mode = "stage" ){
		if( mode == "stage" ){
			// There is no break, so when names are duplicated the last match wins. With no match,
			// or an unknown mode, data keeps the previous script.
			for( int i = 0; i < stage.data.Length; i++ ){
				if( stage.data[i].name == name ){
					data = stage.data[i];
				}
			}
		}else if( mode == "cmn" ){
			for( int i = 0; i < cmn.data.Length; i++ ){
				if( cmn.data[i].name == name ){
					data = cmn.data[i];
				}
			}
		} else if (mode == "item") {
			for( int i = 0; i < item.data.Length; i++ ){
				if( item.data[i].name == name ){
					data = item.data[i];
				}
			}
		}		
	}
	
	public void TextChange ( int num = 0 ) {
		UIManager.Tool tool = game.manager.ui.tool;
		
		tool.btn_tap.GetComponent<UISprite>().enabled = false;
		tool.upscreen_close.GetComponent<UISprite>().enabled = false;
		
		tool.btn_tap.GetComponent<Collider2D>().enabled = false;
		tool.upscreen_close.GetComponent<Collider2D>().enabled = false;
		
		tool.sign[2].SetActive(false);
		tool.sign[3].SetActive(false);
		
		// Passing 0 continues from text_cnt, and any other value jumps the cursor to that entry.
		if( num != 0 ){
			text_cnt = num;
		}
	
		// This looks one entry ahead, so every script needs an entry whose chara is "End" after
		// its last line. Without it the lookup indexes past the array.
		if( data.param[text_cnt+1].chara.ToString() == "End" ){
			Invoke( "InvokeCloseShow" , 0.001f );
			// 本文処理
			TextProcessing( text_cnt );
			// The cursor is reset after the last line, so the next script starts from entry 0.
			text_cnt = 0;
		}else{
			Invoke( "InvokeTapShow" , 0.001f );
			// 本文処理
			TextProcessing( text_cnt );
		}
	}
	
	private void InvokeTapShow(){
		UIManager.Tool tool = game.manager.ui.tool;
		tool.btn_tap.GetComponent<UISprite>().enabled = true;
		tool.btn_tap.GetComponent<Collider2D>().enabled = true;
		tool.sign[2].SetActive(true);
	}
	
	private void InvokeCloseShow(){
		UIManager.Tool tool = game.manager.ui.tool;
		tool.upscreen_close.GetComponent<UISprite>().enabled = true;
		tool.upscreen_close.GetComponent<Collider2D>().enabled = true;
		tool.sign[3].SetActive(true);
	}
	
	private void TextProcessing( int num ){
		
		string pos = data.param[num].pos.ToString();
		string chara = data.param[num].chara.ToString();
	
        switch( pos ){
			case "Left":
				break;
			case "Right":
				break;
			case "Center":
				break;
			default:
				break;
		}
		
		// Entries with chara "Event" show nothing and do not advance text_cnt.
		if( chara != "Event" ){
			game.manager.character.CharaOn( chara , pos );
			serifu_label.text = data.param[num].text;
			
			text_cnt++;
		}
	}
	
	public string SetAction( int num ){
		// After TextProcessing has incremented text_cnt, num 0 reads the entry after the line just
		// shown. A bad index is logged, and the method then returns an empty string.
		if( num == 0 ) num = text_cnt;
		string Ret = string.Empty;
		try{
			Ret = data.param[num].eve;
		}
		catch( System.Exception e ){
			string message = string.Format("指定したイベントがありません！！！！！！\n{0}", e.Message );
			Debug.Log( message );
		}
		return Ret;
	}
	

}
