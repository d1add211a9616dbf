// What every stage does (GameManager with UIManager, UpscreenManager, BtnManager,
// SerifuManager, ItemManager, ScreenManager, CharacterManager, CommentManager, HintWebView).
using System.Linq;
using UnityEngine;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Whether a button takes taps, read from its 2D collider.
	/// </summary>
	static bool On(string button) => Game.Obj(button).GetComponent<Collider2D>().enabled;
	static UpscreenManager Up => Game.Find<UpscreenManager>("UpscreenManager");
	/// <summary>
	/// The anchor offsets in order: the top bar's top and bottom, then the bottom bar's top and
	/// bottom.
	/// </summary>
	static int[] Bars(UIManager ui) => new[] { ui.tool.top_base.topAnchor.absolute, ui.tool.top_base.bottomAnchor.absolute,
		ui.tool.bottom_base.topAnchor.absolute, ui.tool.bottom_base.bottomAnchor.absolute };

	// The stage again through its retry button, so that its start reads what the test has set;
	// what it printed.
	static string Retry(Game game) => game.Run("BtnManager GoRetry", "wait 2.1");

	[Fact]
	public void StageStartPlacesTheBarsFromTheSettingsAndFadesInToTheIntro()
	{
		var game = new Game("st07");
		Assert.Equal(new[] { 0, 0, 234, 100 }, Bars(Game.Find<UIManager>("UIManager")));	// no settings: defaults, no top banner
		PlayerPrefs.SetString("top_on", "on");
		PlayerPrefs.SetInt("tool_top", -20);
		PlayerPrefs.SetInt("tool_bottom", 10);
		// After Retry, both bottom-bar values rise by 10, the tool_bottom setting. With the top
		// banner on and tool_top at -20, the top-bar values move to -120 and -436.
		Retry(game);
		UIManager ui = Game.Find<UIManager>("UIManager");
		Assert.Equal(new[] { -120, -436, 244, 110 }, Bars(ui));
		// The stage number is shown with two digits.
		Assert.Equal("07", ui.tool.st_number.text);
		// The fade sprite is on at the start and off after three seconds, by which time the first
		// intro line is printed.
		Assert.True(ui.fade.sprt.enabled);
		string start = game.Run("wait 3");
		Assert.False(ui.fade.sprt.enabled);
		Assert.Contains("label Serifu_Label: (St07 intro 1)", start);
	}

	[Fact]
	public void TapButtonStepsThroughTheTextUntilTheCloseButton()
	{
		var game = new Game("st07");
		SerifuManager serifu = Game.Find<SerifuManager>("SerifuManager");
		UISprite speaker = Game.Obj("Speaker").GetComponent<UISprite>();
		// Three seconds bring the first intro line with its speaker and comment, and only the tap
		// button is active.
		string first = game.Run("wait 3");
		Assert.Contains("label Serifu_Label: (St07 intro 1)", first);
		Assert.Contains("label Comment_Label: (st07_intro_01 comment 2)", first);	// the line's event
		Assert.Equal("chara_nushi_01", speaker.spriteName);
		Assert.True(On("Btn_Tap") && !On("Btn_Close"));
		Assert.Contains("label Serifu_Label: (St07 intro 2)", game.Run("BtnManager PreTapBtn"));
		// The second line switches the speaker to the System sprite at x 0.
		Assert.Equal(("chara_System", 0f), (speaker.spriteName, speaker.transform.localPosition.x));
		Assert.Contains("label Serifu_Label: (St07 intro 4)", game.Run("BtnManager PreTapBtn", "BtnManager PreTapBtn"));
		Assert.True(On("Btn_Close") && !On("Btn_Tap"));
		Assert.Equal(0, serifu.text_cnt);
		game.Run("wait 6");
		Assert.Equal(0, Game.Obj("Comment_Manager").transform.childCount);	// scrolled across and gone
		// a text started at its last line: the close button at once, the count back to 0
		Assert.Contains("label Serifu_Label: (St07 clear 2)", game.Run("BtnManager PreBackBtn", "UpscreenManager Show TextUp TextUp", "Manager GimmicText St07_Clear 1"));
		Assert.True(On("Btn_Close") && !On("Btn_Tap"));
		Assert.Equal(0, serifu.text_cnt);
	}

	[Fact]
	public void MoveButtonsStepThroughTheSevenRooms()
	{
		var game = Game.Stage("st07");
		// Moving left from Bg01 wraps round to Bg07.
		string left = game.Run("BtnManager PreLeftMove");
		Assert.Contains("hidden Bg01", left);
		Assert.Contains("shown Bg07", left);
		// Seven moves right from Bg07 show Bg01 through Bg07 in order, ending where they started.
		string right = string.Concat(Enumerable.Range(0, 7).Select(_ => game.Run("BtnManager PreRightMove")));
		Assert.Equal(Enumerable.Range(1, 7).Select(i => "shown Bg0" + i), right.Split('\n').Where(l => l.StartsWith("shown ")));
		Assert.Equal(StageStat.Stage.Bg07, StageStat.Stage.GetStageState());
	}

	[Fact]
	public void CloseUpsStackUpToThreeAndBackGoesDownOneLevel()
	{
		var game = Game.Stage("st07");
		// Three close-ups are opened one inside the other, and the third is placed at (3.2, 4.8,
		// -1).
		game.Tap("Bg07_PC", true);
		game.Tap("Bg07_Photoframe", true);
		Assert.Contains("up: St07_Photo_01", game.Tap("St07_Photo_01", true));
		Assert.Equal(new Vector3(3.2f, 4.8f, -1), Game.Obj("St07_Photo_01").transform.position);
		// A fourth tap opens nothing new, and the state stays at 3.
		Assert.DoesNotContain("up:", game.Tap("St07_Photo_02", true));
		Assert.Equal(3, Up.state);
		// The back press goes down to level 2, shows its text and moves the photo away from x 3.2.
		string back = game.Run("BtnManager PreBackBtn");
		Assert.Contains("up: Bg07_Photoframe", back);
		Assert.Contains("label Serifu_Label: (St07_Photos)", back);
		Assert.NotEqual(3.2f, Game.Obj("St07_Photo_01").transform.position.x);
		// a view changed in place is the one the back button returns to
		game.Run("UpscreenManager Change St07_Photo_01");
		game.Tap("St07_Photo_02", true);
		Assert.NotEqual(3.2f, Game.Obj("St07_Photo_01").transform.position.x);
		// After level 2 is changed in place, the back presses step through Photo_01, then Bg07_PC,
		// then closed.
		Assert.Contains("up: St07_Photo_01", game.Run("BtnManager PreBackBtn"));
		Assert.Contains("up: Bg07_PC", game.Run("BtnManager PreBackBtn"));
		Assert.Contains("up: closed", game.Run("BtnManager PreBackBtn"));
		// Once the close-ups are closed, tapping the room shows comment lines again.
		Assert.Contains("label Comment_Label: (Bg02_Mirror comment)", game.Tap("Bg02_Mirror", true));
	}

	[Fact]
	public void CloseModeClosesTextAndItemViewsWholeAndCloseClearsAll()
	{
		var game = Game.Stage("st07");
		Vector3 pc = Game.Obj("Bg07_PC").transform.position;
		// A back press from a second close-up returns to the first one: state 1, Bg07_PC.
		game.Run("UpscreenManager Show Bg07_PC", "UpscreenManager Show Bg07_Photoframe", "BtnManager PreBackBtn");
		Assert.Equal((1, "Bg07_PC"), (Up.state, Up.now_up));
		foreach (string view in new[] { "TextUp TextUp", "st09_item_paper_01 ItemUp" })
		{
			// A text view or an item view opened over a close-up is closed by one back press
			// together with everything below it. The state goes to 0, every multi_up entry is
			// emptied, the PC returns to its room position, and neither the text frame nor the
			// close button is left on.
			game.Run("UpscreenManager Show Bg07_PC", "UpscreenManager Show " + view, "BtnManager PreBackBtn");
			Assert.Equal((0, ""), (Up.state, Up.now_up));
			Assert.All(Up.multi_up, up => Assert.Equal("", up));
			Assert.Equal(pc, Game.Obj("Bg07_PC").transform.position);
			Assert.False(Game.Obj("Serifu_Frame").activeSelf || On("Btn_Close"));
		}
	}

	[Fact]
	public void ItemsArePickedUpViewedUsedAndCombined()
	{
		var game = Game.Stage("st09");
		ItemManager item = Game.Find<ItemManager>("ItemManager");
		// Tapping the paper puts it in slot 1 and opens its item view, and the back press closes
		// everything.
		Assert.Contains("up: st09_item_paper_01", game.Tap("St09_Paper"));
		Assert.True(Game.Obj("Item_Slot_1").activeSelf);
		Assert.Contains("up: closed", game.Run("BtnManager PreBackBtn"));
		game.Tap("Up_Paper_01");	// no stapler yet: nothing combines
		Assert.Equal(new[] { "Item1" }, item.item_state);
		game.Tap("St09_Stapler");
		game.Run("BtnManager PreBackBtn");
		// Showing an item view sets the label to the item's name.
		Assert.Contains("label Serifu_Label: (st09_item_paper_01)", game.Run("UpscreenManager Show st09_item_paper_01 ItemUp"));
		// With the stapler held, the tap combines the two. Only Item2 is left, slots 1 and 3 are
		// hidden, and slot 2 shows the stapled paper.
		game.Tap("Up_Paper_01");
		Assert.Equal(new[] { "Item2" }, item.item_state);
		Assert.False(Game.Obj("Item_Slot_1").activeSelf || Game.Obj("Item_Slot_3").activeSelf);
		Assert.Equal("st09_item_paper_02", Game.Find<UISprite>("Item_Slot_2").spriteName);
	}

	[Fact]
	public void WrongCodeShowsTheErrorAndClearsTheDigitsRightCodeClears()
	{
		var game = Game.Stage("st07");
		GameManager manager = Game.Find<GameManager>("Manager");
		// Three digits print no text. A wrong fourth digit shows the error and empties the input.
		Assert.DoesNotContain("Serifu_Label", game.Code("111"));
		Assert.Contains("label Serifu_Label: (St07_Error)", game.Code("1"));
		Assert.Equal("", manager.bg_input.input);
		// The back press closes the error text before the right code is entered.
		game.Run("BtnManager PreBackBtn");
		game.Code("2304");
		// The clear text follows the right code within 1.1 seconds, and the Bg01_Door object is
		// shown.
		Assert.Contains("label Serifu_Label: (St07 clear 1)", game.Run("wait 1.1"));
		Assert.True(Game.Obj("Bg01_Door").activeSelf);
		Assert.Contains("shown Clear", game.Run("BtnManager PreTapBtn", "BtnManager PreBackBtn"));
	}

	[Fact]
	public void ClearAndTheOtherButtonsFadeOutToTheirScenes()
	{
		// After StageClear, no button changes the scene within 1.9 seconds, and each one has
		// changed it by 2.1 seconds.
		foreach (var (button, scene) in new[] { ("GoClear", "st08"), ("GoNext", "st08"), ("GoRetry", "st07"), ("GoSelect", "StageSelect"), ("GoHome", "Title") })
		{
			var game = new Game("st07");
			AdManager.IsAd = true;
			AdManager.Instance.RectangleShown = true;
			game.Run("Manager StageClear");
			Assert.DoesNotContain("scene:", game.Run("BtnManager " + button, "wait 1.9"));
			// Only GoClear leaves the rectangle ad shown.
			Assert.Equal(button == "GoClear", AdManager.Instance.RectangleShown);
			Assert.Contains("scene: " + scene, game.Run("wait 0.2"));
		}
	}

	[Fact]
	public void ClearTakesOneTapAndModeAFadesFirst()
	{
		var game = new Game("st07");
		PlayerPrefs.SetString("clear_mode", "a");
		game.Run("Manager StageClear");
		// Each of the two taps plays btn_imp, but in mode a the clear sound waits for the fade.
		// The clear sound plays once, by 2.1 seconds, and st08 follows within two more seconds.
		string taps = game.Run("BtnManager GoClear", "BtnManager GoClear", "wait 1.9");
		Assert.Equal(2, taps.Split('\n').Count(l => l == "sound: btn_imp"));
		Assert.DoesNotContain("btn_clear", taps);
		Assert.True(Game.Find<UIManager>("UIManager").fade.sprt.enabled);
		string faded = game.Run("wait 0.2");
		Assert.Single(faded.Split('\n'), "sound: btn_clear");
		Assert.Contains("scene: st08", game.Run("wait 2"));
	}

	[Fact]
	public void MenuShowsThePointsAndHidesTheBars()
	{
		var game = Game.Stage("st07");
		AdManager ads = AdManager.Instance;
		UIManager ui = Game.Find<UIManager>("UIManager");
		PlayerPrefs.SetInt("Point", 5);
		string open = game.Run("BtnManager PreMenuOpen");
		// Opening the menu hides both bars and shows the menu with the saved points.
		foreach (string line in new[] { "hidden Top", "hidden Bottom", "shown Menu", "label Point_Label: 5" }) Assert.Contains(line, open);
		string close = game.Run("BtnManager PreMenuClose");
		foreach (string line in new[] { "shown Top", "shown Bottom", "hidden Menu" }) Assert.Contains(line, close);
		// After the menu closes, the lower banner is listed again.
		Assert.Contains("下段バナー", ads.Banners);
		// Opening the menu again empties the banner list. Toggling the comment button sets its on
		// sprite and a comment alpha of 0, and after that taps print no comment.
		game.Run("BtnManager PreMenuOpen", "BtnManager PreTglComment");
		Assert.Empty(ads.Banners);
		Assert.Equal(("tool_btn_comment_on", 0f), (ui.tool.btn_comment.spriteName, ui.tool.comment_sprt.color.a));
		Assert.DoesNotContain("Comment_Label", game.Tap("Bg02_Mirror"));	// comments switched off
		game.Run("BtnManager PreTglComment");
		Assert.Equal(("tool_btn_comment_off", 1f), (ui.tool.btn_comment.spriteName, ui.tool.comment_sprt.color.a));
		Assert.Contains("label Comment_Label: (Bg02_Mirror comment)", game.Tap("Bg02_Mirror"));
		// The koukoku buttons show and hide Koukoku_Base, and tk2d_collider ends up off.
		Assert.Contains("shown Koukoku_Base", game.Run("BtnManager koukoku_show"));
		Assert.Contains("hidden Koukoku_Base", game.Run("BtnManager koukoku_close"));
		Assert.False(ui.tk2d_collider.activeSelf);
	}

	// Needs the server stand-in as the HTTP proxy.
	[Fact]
	public void HintButtonShowsThisStagesHintPage()
	{
		var game = Game.Stage("st08");
		WebViewObject view = Game.Find<WebViewObject>("HintWebView");
		// The hint page's address carries the stage number, the ad setting and answer=off.
		game.Run("BtnManager PreHintOpen");
		Assert.True(view.Visible && Game.Obj("HintWebView_Frame").activeSelf);
		Assert.EndsWith("stage=8&adenable=adoff&answer=off", view.Url);
		Assert.Contains("A hint for stage 8.", view.Text);
		game.Run("BtnManager PreHintClose");
		Assert.False(view.Visible || Game.Obj("HintWebView_Frame").activeSelf);
	}

	[Fact]
	public void FirstAnswerCostsAPointLaterOnesAreFreeNoneWithoutPoints()
	{
		var game = Game.Stage("st08");
		WebViewObject view = Game.Find<WebViewObject>("HintWebView");
		// Before any points are saved, asking for the answer shows nothing and the address keeps
		// answer=off.
		game.Run("BtnManager PreHintOpen", "BtnManager PreHintClose", "HintWebView SelectShow 1");
		Assert.False(view.Visible);
		Assert.EndsWith("answer=off", view.Url);
		PlayerPrefs.SetInt("Point", 2);
		// With 2 points, both rounds end at 1 point, so only the first answer costs a point. The
		// menu label shows the new value once the hint closes.
		for (int i = 0; i < 2; i++)
		{
			game.Run("HintWebView SelectShow 1");
			Assert.True(view.Visible);
			Assert.EndsWith("stage=8&adenable=adoff&answer=on", view.Url);
			Assert.Equal(1, PlayerPrefs.GetInt("Point"));
			game.Run("BtnManager PreHintClose");
			Assert.Equal("1", Game.Find<UIManager>("UIManager").menu.point.text);
		}
	}

	[Fact]
	public void Stage20OffersPremiumForTenPointsStage25ShowsTheResult()
	{
		Game game = null;
		// st25 runs first and st20 second, so game holds st20 after the loop.
		foreach (string stage in new[] { "st25", "st20" })
		{
			game = new Game(stage);
			AdManager.Instance.BannerShow("下段バナー");
			PlayerPrefs.SetInt("Point", 9);
			// With 9 points and a banner shown, clearing opens the Result panel instead of
			// changing the scene, and the banners are cleared.
			string result = game.Run("Manager StageClear", "BtnManager GoClear", "wait 2.1");
			Assert.Contains("shown Result", result);
			Assert.DoesNotContain("scene:", result);
			Assert.Empty(AdManager.Instance.Banners);
		}
		// The premium label shows the 9 points.
		Assert.Contains("label Premium_Label: 9", game.Output);
		// With only 9 points, Stage_20 changes nothing and Premium stays off.
		Assert.DoesNotContain("scene:", game.Run("BtnManager Stage_20", "wait 2.1"));
		Assert.Equal("off", PlayerPrefs.GetString("Premium", "off"));
		PlayerPrefs.SetInt("Point", 12);
		// With 12 points, buying leaves 12 - 10 = 2, moves to st21 and turns Premium on.
		string bought = game.Run("BtnManager Stage_20", "wait 2.1");
		Assert.Contains("label Premium_Label: 2", bought);
		Assert.Contains("scene: st21", bought);
		Assert.Equal("on", PlayerPrefs.GetString("Premium"));
	}

	[Fact]
	public void PRBannerShowsTheThreeTextsInTurnAndLinksTheOneShown()
	{
		var game = new Game("st07");
		for (int i = 1; i <= 3; i++)
		{
			PlayerPrefs.SetString("pr_text_" + i, "PR " + i);
			PlayerPrefs.SetString("pr_url_" + i, "http://pr.example/" + i);
		}
		Assert.Contains("label Ad_Label: PR 1", Retry(game));	// at the stage's start
		// The link opens the address that belongs to the text currently shown.
		Assert.Contains("url: http://pr.example/1", game.Run("UIManager PR_Link"));
		Assert.Contains("label Ad_Label: PR 2", game.Run("wait 10"));	// the banner's first scroll ended
		Assert.Contains("url: http://pr.example/2", game.Run("UIManager PR_Link"));
		// PR_Change steps to the third text and then wraps round to the first.
		Assert.Contains("label Ad_Label: PR 3", game.Run("UIManager PR_Change"));
		Assert.Contains("label Ad_Label: PR 1", game.Run("UIManager PR_Change"));
	}
}
