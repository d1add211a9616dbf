using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アイテム欄 1..5。持っているスロットは item_state に "Item"+番号 で入る。
/// </summary>
public class ItemManager : MonoBehaviour {

	[SerializeField]
	private GameManager game;

	// スロット n の表示 = slot[n-1]
	[SerializeField]
	private UISprite[] slot;

	public List<string> item_state = new List<string>();

	public void ItemGet( int num, string name, bool show ){
		slot[num-1].spriteName = name;
		slot[num-1].SetActive( true );
		if( !item_state.Contains( "Item" + num ) ){
			item_state.Add( "Item" + num );
		}
		// アイテムの拡大表示
		if( show ){
			game.manager.upscreen.Show( name, "ItemUp" );
		}
	}

	public void UseItemViewDisable( int num ){
		slot[num-1].SetActive( false );
		item_state.Remove( "Item" + num );
	}
}
