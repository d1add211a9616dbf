/*
 * At Awake, moves the footer banner base to the bottom centre of the main camera's view, keeping
 * its depth. It moves the header banner base to the top centre with depth zero. Both are found by
 * name, so each must exist in the scene by then.
 */
using UnityEngine;

public class ToolBarManager : MonoBehaviour
{
	GameObject FooterBannerBase;
	GameObject HeaderBannerBase;
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;
	UIAnchor UiBottomToolBarAnchor;
	// Use this for initialization
	void Awake ()
	{
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		HeaderBannerBase = GameObject.Find("HeaderBannerBase");
		
		Vector3 BottomCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0,0));
		FooterBannerBase.transform.position = new Vector3(BottomCenter.x,BottomCenter.y,FooterBannerBase.transform.position.z);
		
		Vector3 TopCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,Screen.height,0));
		HeaderBannerBase.transform.position = new Vector3(TopCenter.x,TopCenter.y,0);
		
		Debug.Log (FooterBannerBase.transform.localPosition);
		
	}
	
	void Start(){
	}
}
