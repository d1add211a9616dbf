/*
 * Leaves the current scene after a one-second delay: HomeBtnGo heads for Title and SelectBtnGo for
 * StageSelect, both through menumove. menumove first destroys the root Master object. From the
 * Collection scene it loads Title in either case and sends no icon message.
 */
using UnityEngine;
using System.Collections;

public class MenuBtn : MonoBehaviour {
	public GameObject HomeBtn;
	public GameObject SelectBtn;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	IEnumerator HomeBtnGo()
	{
		yield return new WaitForSeconds(1.0f);
		menumove(true);
	}
	
	IEnumerator SelectBtnGo()
	{
		yield return new WaitForSeconds(1.0f);
		menumove(false);
	}
	
	void menumove(bool HomeBtnflg)
	{
		Destroy(GameObject.Find("/Master"));
		if(Application.loadedLevelName=="Collection"){
			
			Application.LoadLevel("Title");
		}else{
		GameObject.Find("AdWebViewIcon").SendMessage("iconDestory");
		if(HomeBtnflg){
			Application.LoadLevel("Title");
		}else if(!HomeBtnflg){
			Application.LoadLevel("StageSelect");
		}
		}
	}
	
	void Gohomesean()
	{

		Application.LoadLevel("Title");
	}
}
