/*
 * Swaps this object's SpriteRenderer sprite by name. Awake caches the names from the Inspector
 * array, and Change uses the first match or logs the unknown name.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public Sprite[] sprite ;
	private string[] names;

	private void Awake(){
		names = new string[sprite.Length];
		for( int i = 0; i < sprite.Length; i++ ){
			names[i] = sprite[i].name;
		}
	}
	
	public void Change( string spritename ){
		for( int i = 0; i < sprite.Length; i ++ ){
			if( names[i] == spritename ){
				GetComponent<SpriteRenderer>().sprite = sprite[i];
				return;
			}
		}
		Debug.Log( "Error: " + spritename + " is not." );
		
	}

}
