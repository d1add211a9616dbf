/*
 * Toggles a menu panel when this object's collider is clicked; BtnColliderStart turns that
 * collider on 13 seconds after Start. Opening the menu hides the ad views, shows the menu
 * background and sets the button sprite fully opaque. Closing shows the ads again, hides the
 * background and dims the button. AdState, read from the adEnable preference, chooses which
 * messages go to BarManager.
 */
using UnityEngine;

public class MenuBarManager : MonoBehaviour
{
	public tk2dSprite MenubarSprite;
	public bool MenubarFlg;
	public tk2dSprite MenubarBtnSprite;
	public GameObject MenuBg;
	public GameObject AdWebViewIcon;
	public GameObject AdHeaderBanner;
	public GameObject BarManager;
	
	public int AdState;
	
	// Use this for initialization
	void Start ()
	{
		AdState=PlayerPrefs.GetInt("adEnable");
		Invoke("BtnColliderStart",13);
	}

	void BtnColliderStart(){
		GetComponent<Collider>().enabled=true;
	}
	void OnMouseDown ()
	{
		if (!MenubarFlg) {
			//iconchange
			if (AdState>=1) {
				BarManager.SendMessage ("AdWEbViewIconOff");
			}
			if ((AdState ==1) || (AdState==3)) {
				BarManager.SendMessage ("AdViewTopOff");
			}
			if ((AdState ==2) || (AdState==3)) {
				BarManager.SendMessage ("AdViewBottomOff");
			}
			
			MenubarBtnSprite.GetComponent<Collider>().enabled=false;
			MenubarBtnSprite.color = new Color (MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 1.0f);
			MenuBg.SetActive (true);
			MenubarFlg = true;
		} else {
			if (MenubarFlg) {
				//iconchange
				if (AdState>=1) {
					BarManager.SendMessage ("AdWEbViewIconOn");
				}
				if ((AdState ==1) || (AdState==3)) {
					BarManager.SendMessage ("AdViewTopOn");
				}
				if ((AdState ==2) || (AdState==3)) {
					BarManager.SendMessage ("AdViewBottomOn");
				}
			
				MenubarBtnSprite.GetComponent<Collider>().enabled=false;
				MenubarBtnSprite.color = new Color (MenubarBtnSprite.color.r, MenubarBtnSprite.color.g, MenubarBtnSprite.color.b, 0.265f);
				MenuBg.SetActive (false);
				MenubarFlg = false;
			}
		}
	}
}
