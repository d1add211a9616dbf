/*
 * Shows a stage's hint or answer page in a native web view on the same object. Awake sets up the
 * WebViewObject. Init builds the page URL once from the server base, the stage id, the ad state
 * and the answer flag. Show and Hide switch visibility and run the optional show and hide
 * coroutines. IsView is static, so every instance shares one visibility flag. SelectShow loads the
 * hint (mode 0) or the answer (mode 1), and the first view of a stage's answer costs one point.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour
{
  [SerializeField] private GameManager game;
  [SerializeField] private bool isanswer;
  [SerializeField] private GameObject frame;
  public System.Func<IEnumerator> show_delegate;
  public System.Func<IEnumerator> hide_delegate;
  public bool IsVisibility
  {
    get
    {
      return IsView;
    }
    set
    {
      // With no web view the flag falls back to false, and the frame follows the value that
      // results.
      IsView = value;

      if (webviewobj != null)
      {
        webviewobj.SetVisibility(value);
      }
      else
      {
        IsView = false;
      }

      if (frame != null)
      {
        frame.SetActive(IsView);
      }
    }
  }

  public static bool IsView
  {
    get;
    private set;
  }

  private string url;
  private int id;
  private WebViewObject webviewobj;
  private bool isinit;
  private int top;

  private void Awake()
  {
    this.webviewobj = base.gameObject.GetComponent<WebViewObject>();

    if (webviewobj != null)
    {
      webviewobj.Init((msg) =>
      {
        Debug.Log(string.Format("CallFromJS[{0}]", msg));
      });
    }
    if (frame != null)
    {
      frame.SetActive(false);
    }
  }

  private void Start()
  {
      Camera myUICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
      var targetScreenPos = myUICamera.WorldToScreenPoint(transform.position);
      // Screen y counts up from the bottom, so this gives the distance from the top. For example,
      // height 1920 and y 1500.2 give CeilToInt(419.8) = 420.
      top = Mathf.CeilToInt(Screen.height - targetScreenPos.y);
  }

  public void Init(int _id)
  {
    // isinit lets Init load a page only once. Later calls with another id are ignored, so id stays
    // the first stage given.
    if (webviewobj != null && !isinit)
    {
      try
      {
        id = _id;
        url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=",
          "android", "&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff", "&answer=", isanswer ? "on" : "off");

        webviewobj.LoadURLWithData(url);
        Debug.Log(url);

        try
        {
            isinit = true;
            webviewobj.SetMargins(0, 100, 0, 0);
        }
        catch (System.Exception)
        {
        }
      }
      catch (System.Exception)
      {
      }
    }
  }

  public void Show()
  {
    IsVisibility = true;

    AdManager.Instance.RectangleHide("");

    if (show_delegate != null)
    {
      StartCoroutine(IShowEventStart());
    }
  }

  public void SelectShow(int mode)
  {
      if (mode == 0)
	  {
	    isanswer = false;
        url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=",
          "android", "&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff", "&answer=", isanswer ? "on" : "off");
        webviewobj.LoadURLWithData(url);

	    Show();
	  }
      else if (mode == 1)
	  {
		  // This per-stage key is set to "pay" after the first paid view, which makes later views
		  // of that answer free.
		  if (PlayerPrefs.GetString("AnswerStage_" + id, "no") == "no")
		  {//初めて答えを見る
			  // With zero points the answer is neither loaded nor shown. Otherwise one point is
			  // spent, for example 3 becomes 2.
			  if (PlayerPrefs.GetInt("Point", 0) > 0)
			  {
	              isanswer = true;
                  url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=",
                    "android", "&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff", "&answer=", isanswer ? "on" : "off");
			      webviewobj.LoadURLWithData(url);

				  Show ();

				  int point = PlayerPrefs.GetInt ("Point", 1);
				  point--;
				  PlayerPrefs.SetInt ("Point", point);
				  PlayerPrefs.SetString ("AnswerStage_" + id, "pay");
			  }
		  } 
		  else
		  {//２回目以降無料
              isanswer = true;
              url = PublicMethod.StringBuild(ServerExamination.BaseURL, "/hint.php", "?os=",
                "android", "&stage=", id, "&adenable=", AdManager.IsAd ? "adon" : "adoff", "&answer=", isanswer ? "on" : "off");
			  webviewobj.LoadURLWithData(url);
			  Show ();
		  }
	  }
	  else
	  {
		  Debug.Log ("モードの番号入れなさいね。0でヒント、１で答えだからね。・・・母より");
	  }
  }

  private IEnumerator IShowEventStart()
  {
    yield return StartCoroutine(show_delegate());
  }

  public void Hide()
  {
      // Refreshes the menu's point label so a point spent in SelectShow shows after closing.
      game.manager.ui.menu.point.text = "" + PlayerPrefs.GetInt("Point", 0);
      StartCoroutine(IHideEventStart());
  }

  private IEnumerator IHideEventStart()
  {
    if (hide_delegate != null)
    {
      yield return StartCoroutine(hide_delegate());
    }

    // Visibility is switched off only after the hide coroutine ends, so a closing animation plays
    // while the page is still shown.
    IsVisibility = false;
  }
}
