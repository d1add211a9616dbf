/*
 * Lays out the toolbars at Awake. The footer banner base goes to the bottom centre of the camera
 * view and the top toolbar to the top centre, each keeping its depth. Both bottom anchors are
 * raised by the footer banner's rendered height plus a saved offset: toolpos for the tool bar and
 * cursorpos for the cursor bar, each defaulting to 0.
 */
using UnityEngine;

public class UiToolBarManager : MonoBehaviour
{
	GameObject FooterBannerBase;
	GameObject BottomToolbar;
	GameObject BottomCursorbar;
	GameObject TopToolBar;
	UIAnchor BottomToolBarAnchor;
	UIAnchor BottomCursorBarAnchor;
	// Use this for initialization
	void Awake ()
	{
		// 配置位置変更用調査
		int ToolPos = PlayerPrefs.GetInt("toolpos", 0);
		int CursorPos = PlayerPrefs.GetInt("cursorpos", 0);
		
		BottomToolbar = GameObject.Find("BottomToolbar");
		BottomCursorbar = GameObject.Find("BottomCursorbar");
		TopToolBar = GameObject.Find("TopToolbar");
		FooterBannerBase = GameObject.Find("FooterBannerBase");
		// Every object and anchor is found by name, so a missing one stops the layout at its first
		// use.
		BottomToolBarAnchor = GameObject.Find("BottomToolbarAnchor").GetComponent<UIAnchor>();
		BottomCursorBarAnchor = GameObject.Find("BottomCursorbarAnchor").GetComponent<UIAnchor>();
		// Screen point (half width, 0) is the bottom centre; the camera converts it to the world
		// position for the banner.
		Vector3 BottomCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,0,0));
		FooterBannerBase.transform.position = new Vector3(BottomCenter.x,BottomCenter.y,FooterBannerBase.transform.position.z);
		// Example: banner bounds spanning y 0.2 to 1.0 with toolpos 30 give an offset of 0.8 + 30
		// = 30.8.
		BottomToolBarAnchor.pixelOffset.y=FooterBannerBase.GetComponent<Renderer>().bounds.max.y-FooterBannerBase.GetComponent<Renderer>().bounds.min.y + ToolPos;
		BottomCursorBarAnchor.pixelOffset.y=FooterBannerBase.GetComponent<Renderer>().bounds.max.y-FooterBannerBase.GetComponent<Renderer>().bounds.min.y + CursorPos;
		// Screen point (half width, full height) is the top centre used for the top toolbar.
		Vector3 TopCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f,Screen.height,0));
		TopToolBar.transform.position = new Vector3(TopCenter.x,TopCenter.y,TopToolBar.transform.position.z);
		
		Debug.Log (FooterBannerBase.transform.localPosition);
	
	}
	
	void Start(){

	}
	
	void Update(){
	}
}
