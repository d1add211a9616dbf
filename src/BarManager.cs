/*
 * Lays out the bottom toolbar and the ad views in world space once at startup, according to the
 * saved integer "adEnable", and passes show and hide requests on to those views. Start reads a
 * saved toolbar offset and then runs AdGo. AdGo measures the banner sprite, reports that height to
 * the tool area, and picks one of four layouts. Every ad object is driven through SendMessage, so
 * the receiving scripts are matched only by method name. AdOn and AdOff repeat the same case split
 * so that only the views used by the current setting are toggled. The remaining methods toggle
 * fixed objects whatever the setting is.
 */
using UnityEngine;

public class BarManager : MonoBehaviour
{
    public GameObject BottomBar;
    public GameObject AdWebViewIcon;
    public GameObject AdViewTop;
    public GameObject AdViewBottom;
	public GameObject NendAdBanner;
	public GameObject Toolarea;
	
	public float tool_margin;

    public Vector3 BottomPos;
    public Vector3 AdViewBottomPos;
	public float BottomPos_y;

    private float AdViewTop_pos_z;
    private Vector3 AdViewTop_pos;

	private void Awake(){
	}
	
    private void Start(){
		// The offset defaults to 0 when nothing is saved. It is added to the bar's height only in
		// layouts 2 and 3.
		tool_margin = PlayerPrefs.GetFloat("toolpos",0);
		AdGo();
    }

    private void AdGo(){
		NendAdBanner = GameObject.Find("NendAdBanner");
		tk2dSprite NendAdBanner_sprite = NendAdBanner.GetComponent<tk2dSprite>();	
		
		// This is the world-space Y of the top edge of the banner sprite's renderer. The same
		// number is sent to the tool area and, in cases 2 and 3, is given to ScreenToWorldPoint as
		// the screen y.
		BottomPos_y = NendAdBanner_sprite.GetComponent<Renderer>().bounds.max.y;
		
		// The stage select scene skips this message, so Toolarea is not used there.
		if( Application.loadedLevelName != "StageSelect" ){
			// 下段ツールバーにスクリーンの下からの距離を渡す
			Toolarea.SendMessage( "AdAreaGet" , BottomPos_y );
		}
        Debug.Log("adEnable" + PlayerPrefs.GetInt("adEnable"));

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes case 0 and
		// shows no ads. Any value outside 0 to 3 moves nothing.
		switch( PlayerPrefs.GetInt("adEnable") ){
            case 0:// 広告非表示

                // Screen point (width/2, 0) is the bottom centre of the screen. Only x and y are
                // taken, and the bar keeps its own z.
                BottomPos = Camera.main.ScreenToWorldPoint(new Vector3( Screen.width * 0.5f , 0  , 0 ));

					BottomBar.transform.position = new Vector3( BottomPos.x, BottomPos.y  , BottomBar.transform.position.z );

                break;

            case 1:// 上部アフィリエイト広告

                AdViewTop_pos_z = AdViewTop.transform.position.z;
                // The Vector2 passes z = 0 to ScreenToWorldPoint. The object's own z is saved
                // first and put back.
                AdViewTop_pos = Camera.main.ScreenToWorldPoint( new Vector2( Screen.width * 0.5f , Screen.height ));
                AdViewTop.transform.position = new Vector3( AdViewTop_pos.x , AdViewTop_pos.y , AdViewTop_pos_z );

                BottomPos = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width * 0.5f , 0 , 0 ));
				
					BottomBar.transform.position = new Vector3( BottomPos.x, BottomPos.y  , BottomBar.transform.position.z );

                // Each ad view is told to start displaying only after it has been moved into
                // place.
                AdViewTop.SendMessage( "DispStart" );
                AdWebViewIcon.SendMessage( "AdcpcDisp" );

                break;

            case 2:// 下部アフィリエイト広告

                // The bar is raised above the screen bottom by BottomPos_y plus tool_margin. This
                // leaves the bottom edge free for AdViewBottom, which is placed at screen y 0 just
                // below.
                BottomPos = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width * 0.5f , BottomPos_y, 0 ));
					BottomBar.transform.position = new Vector3( BottomPos.x , BottomPos.y + tool_margin  , BottomBar.transform.position.z );

                AdViewBottomPos = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width * 0.5f , 0 , 0 ));
                AdViewBottom.transform.position = new Vector3( AdViewBottomPos.x , AdViewBottomPos.y , AdViewBottom.transform.position.z );

                AdViewBottom.SendMessage( "DispStart" );
                AdWebViewIcon.SendMessage( "AdcpcDisp" );

                break;

            case 3:// 上下両方

                // Case 3 combines the bottom layout of case 2 with the top placement of case 1.
                BottomPos = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width * 0.5f , BottomPos_y , 0 ));
                
					BottomBar.transform.position = new Vector3( BottomPos.x , BottomPos.y + tool_margin  , BottomBar.transform.position.z );

                AdViewTop_pos_z = AdViewTop.transform.position.z;
                AdViewTop_pos = Camera.main.ScreenToWorldPoint( new Vector2( Screen.width * 0.5f , Screen.height ));
                AdViewTop.transform.position = new Vector3( AdViewTop_pos.x , AdViewTop_pos.y , AdViewTop_pos_z );

                AdViewBottomPos = Camera.main.ScreenToWorldPoint( new Vector3( Screen.width * 0.5f , 0 , 0 ));
                AdViewBottom.transform.position = new Vector3( AdViewBottomPos.x , AdViewBottomPos.y , AdViewBottom.transform.position.z );

                AdViewTop.SendMessage( "DispStart" );
                AdViewBottom.SendMessage( "DispStart" );
                AdWebViewIcon.SendMessage( "AdcpcDisp" );

                break;

            default:
                break;
        }
    }

    private void AdOn(){
        // The preference is read again on each call rather than cached from AdGo. The icon is
        // shown for every ad layout.
        switch( PlayerPrefs.GetInt("adEnable") ){
            case 1:// 上部アフィリエイト広告
                AdWebViewIcon.SendMessage( "VisibilityOn" );
                AdViewTop.SendMessage( "VisibilityOn" );
                break;

            case 2:// 下部アフィリエイト広告
                AdWebViewIcon.SendMessage( "VisibilityOn" );
                AdViewBottom.SendMessage( "VisibilityOn" );
                break;

            case 3:// 上下両方
                AdWebViewIcon.SendMessage( "VisibilityOn" );
                AdViewTop.SendMessage( "VisibilityOn" );
                AdViewBottom.SendMessage( "VisibilityOn" );
                break;

            default:
                break;
        }
    }

    private void AdOff(){
        // Unlike AdOn, this leaves AdWebViewIcon as it is.
        switch( PlayerPrefs.GetInt("adEnable") ){
            case 1:// 上部アフィリエイト広告
                AdViewTop.SendMessage( "VisibilityOff" );
                break;

            case 2:// 下部アフィリエイト広告
                AdViewBottom.SendMessage( "VisibilityOff" );
                break;

            case 3:// 上下両方
                AdViewTop.SendMessage( "VisibilityOff" );
                AdViewBottom.SendMessage( "VisibilityOff" );
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// This ignores adEnable and sends messages to all three views, including any view that AdGo
    /// never started.
    /// </summary>
    private void AdDisplayOn(){
        AdViewTop.SendMessage( "VisibilityOn" );
        AdViewBottom.SendMessage( "VisibilityOn" );
        AdWebViewIcon.SendMessage( "VisibilityOn" );
    }

    private void AdDisplayOff(){
        AdViewTop.SendMessage( "VisibilityOff" );
        AdViewBottom.SendMessage( "VisibilityOff" );
        AdWebViewIcon.SendMessage( "VisibilityOff" );
    }

    /// <summary>
    /// Each single-object toggle below sends one message, with no check of the ad setting.
    /// </summary>
    private void AdWEbViewIconOn(){
        AdWebViewIcon.SendMessage( "VisibilityOn" );

    }
    private void AdViewBottomOn(){
        AdViewBottom.SendMessage( "VisibilityOn" );

    }
    private void AdViewTopOn(){
        AdViewTop.SendMessage( "VisibilityOn" );

    }
    private void AdWEbViewIconOff(){
        AdWebViewIcon.SendMessage( "VisibilityOff" );

    }
    private void AdViewBottomOff(){
        AdViewBottom.SendMessage( "VisibilityOff" );

    }
    private void AdViewTopOff(){
        AdViewTop.SendMessage( "VisibilityOff" );

    }

}// class END
