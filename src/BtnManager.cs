/*
 * Routes UI button callbacks to the GameManager's screen, overlay and UI controllers, and most of
 * them play a sound effect first. The scene moves hide the rectangle ad when ads are on, then run
 * as coroutines on this component. Clearing a stage takes two steps: Clear_On arms the clear_on
 * flag and GoClear uses it up, so one clear press reaches GoJoint once for each arming. GoClear
 * calls GoJoint at once, or after a stage fade when the "clear_mode" preference is "a". GoJoint
 * shows the Result panel on stage 25, and on stage 20 when premium is off; on other stages it
 * hands control to the game.
 */
using UnityEngine;
using System.Collections;

public class BtnManager : MonoBehaviour {

	[SerializeField] private GameManager game;
	public GameObject koukoku_base;
	public GameObject Result;
	public UILabel Premium_Label;
	/// <summary>
	/// Set by Clear_On and cleared by GoClear. While it is false, a clear press only plays its
	/// sound.
	/// </summary>
	public bool clear_on;

	/// <summary>
	/// Chooses whether the back button closes the overlay screen or steps back inside it.
	/// </summary>
	public bool close_mode { get; set; }

	public void PreLeftMove ()
	{
	    AudioController.Play ("btn_move");
        game.manager.screen.LeftMove();
	}
	public void PreRightMove ()
	{
        AudioController.Play ("btn_move");
	    game.manager.screen.RightMove();
	}
	
	public void PreTapBtn ()
	{
        AudioController.Play ("btn_tap");
        game.SerifuChange();
	}

    public void PreBackBtn()
    {
        AudioController.Play("btn_close");
        if (close_mode)
        {
            game.manager.upscreen.Close();
        }
        else
        {
            game.manager.upscreen.Back();
        }
    }

    public void UpScreen(string name)
    {
        game.manager.upscreen.Show(name);
    }

    public void PreMenuOpen()
    {
        AudioController.Play("btn_menu");
        game.manager.ui.MenuOn();
    }

    public void PreMenuClose()
    {
        AudioController.Play("btn_close");
        game.manager.ui.MenuOff();
    }

    public void PreHintOpen()
    {
        AudioController.Play("btn_menu");
        game.manager.ui.HintOn();
    }

    public void PreHintClose()
    {
        AudioController.Play("btn_close");
        game.manager.ui.HintOff();
    }
    public void GoHome()
    {
        AudioController.Play("btn_imp");
        // The ad is hidden before the scene move starts; when ads are off this step is skipped.
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("");
        }

        StartCoroutine(game.SceneMove("title"));
    }
    public void GoSelect()
    {
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("");
        }

        StartCoroutine(game.SceneMove("StageSelect"));
    }
    public void GoNext()
    {
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("");
        }

        StartCoroutine(game.SceneMove("next"));
    }
    public void GoRetry()
    {
        AudioController.Play("btn_imp");
        if (AdManager.IsAd)
        {
            AdManager.Instance.RectangleHide("");
        }

        StartCoroutine(game.SceneMove("retry"));
    }

    public void GoClear()
    {
		AudioController.Play("btn_imp");
		if (clear_on)
		{
			// The flag is reset before branching, so further taps during the fade coroutine cannot
			// start GoJoint a second time.
			clear_on = false;
			// The default "b" means that with no saved preference the fade is skipped and GoJoint
			// runs at once.
			if (PlayerPrefs.GetString ("clear_mode", "b") == "a")
			{
				// The coroutine is started by its name, so renaming Close_On also means updating
				// this string.
				StartCoroutine("Close_On");
			}
			else
			{
				GoJoint();
			}
		}
    }

    public void GoJoint()
    {
        AudioController.Play("btn_clear");
        game.manager.ui.clear.btn.gameObject.SetActive(false);
		game.manager.ui.fade.UIFadeOff ();
        // Stage 20 offers a premium unlock paid with points, unless "Premium" is already "on".
        // Stage 25 always shows the Result panel. Any other stage goes on through
        // GameManager.GoJoint.
        if (game.stage_num == 20)
        {
            if (PlayerPrefs.GetString("Premium", "off") == "off")
            {
                AdManager.Instance.BannerHide("上段バナー");
				AdManager.Instance.BannerHide("下段バナー");
				AdManager.Instance.BannerHide("下段バナーUP");
				// Shows the saved point balance so the player can see whether the 10-point unlock
				// in Stage_20 is affordable.
				Premium_Label.text = "" + PlayerPrefs.GetInt("Point",0);
                Result.SetActive(true);
            }
            else
            {
                game.GoJoint();
            }
        }
		else if (game.stage_num == 25)
		{
            AdManager.Instance.BannerHide("上段バナー");
            AdManager.Instance.BannerHide("下段バナー");
            AdManager.Instance.BannerHide("下段バナーUP");
			Result.SetActive (true);

		}
        else
        {
            game.GoJoint();
        }

    }

    /// <summary>
    /// Spends 10 points, sets "Premium" to "on" and moves to the next stage. With fewer than 10
    /// points nothing happens. For example, 13 points leaves 3, which is saved and shown.
    /// </summary>
    public void Stage_20()
    {
        if (PlayerPrefs.GetInt("Point", 0) >= 10)
        {
            int point = PlayerPrefs.GetInt("Point", 10);
            point -= 10;
            PlayerPrefs.SetInt("Point", point);
            PlayerPrefs.SetString("Premium", "on");
            Premium_Label.text = "" + PlayerPrefs.GetInt("Point", 0);
            GoNext();
        }
    }

	public void PreTglComment()
	{
		game.manager.ui.TglComment();
	}

	public void koukoku_show()
	{
		// koukoku_show and koukoku_close switch the panel and the tk2d collider together, so the
		// two stay in step.
		koukoku_base.SetActive (true);
		game.manager.ui.tk2d_collider.SetActive (true);
	}

	public void koukoku_close()
	{
		koukoku_base.SetActive (false);
		game.manager.ui.tk2d_collider.SetActive (false);
	}
	public void Clear_On()
	{
		clear_on = true;
	}

	private IEnumerator Close_On()
	{
		// Waits for the UI stage fade-out to finish before continuing to GoJoint.
		yield return StartCoroutine(game.manager.ui.StageFadeOut());
		GoJoint ();
	}
}
