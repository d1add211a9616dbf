// The stage master, the door, the ad and tool bars, the menu buttons and the touch,
// swipe, drag and small helper components of StageSelect, Collection and the stages.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Component methods are called through Game.Run as "Object Method args" strings, and the tests
/// check PlayerPrefs, object positions and the printed lines that start with "scene:" or "log:".
/// </summary>
public class SceneTests
{
	/// <summary>
	/// The positions the tool and ad bars are pinned to: x 3.2 for both, with the bottom edge at y
	/// 0 and the top edge at y 9.6.
	/// </summary>
	static readonly Vector3 Bottom = new Vector3(3.2f, 0, 0), Top = new Vector3(3.2f, 9.6f, 0);

	// StageSelect reached from a stage's Master, with these settings saved first.
	static Game Select(int ad)
	{
		// The settings are saved after st07 loads but before SceneMove 3, so StageSelect's start
		// reads them. The 0.03 second wait gives the new scene time to start.
		var game = new Game("st07");
		PlayerPrefs.SetInt("adEnable", ad);
		PlayerPrefs.SetFloat("toolpos", 0.5f);
		PlayerPrefs.SetInt("cursorpos", 2);
		Assert.Contains("scene: StageSelect", game.Run("Master SceneMove 3", "wait 0.03"));
		return game;
	}

	static GameObject Obj(string name) => GameObject.Find(name);

	/// <summary>
	/// Two vectors count as equal when they differ by less than 0.001 in length, and both are
	/// printed on failure.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-3f, want + " != " + got);

	[Fact]
	public void StageSave_MyScoreOnlyRises()
	{
		var game = new Game("st12");
		PlayerPrefs.SetInt("MyScore", 20);
		// After saving stage 12, MyScore stays at 20 because it only rises. From 11 it rises to
		// 12, the stage's number, and StageNo12 records 12.
		game.Run("Master StageSave");
		Assert.Equal(20, PlayerPrefs.GetInt("MyScore"));
		Assert.Equal(12, PlayerPrefs.GetInt("StageNo12"));
		PlayerPrefs.SetInt("MyScore", 11);
		game.Run("Master StageSave");
		Assert.Equal(12, PlayerPrefs.GetInt("MyScore"));
	}

	/// <summary>
	/// Number 1 reloads the same stage and 2 goes to the next one: st25 after st24, and HappyEnd
	/// after st25. Numbers 3, 4 and 5 go to StageSelect, Result and Title.
	/// </summary>
	[Theory]
	[InlineData("st07", 1, "st07")]
	[InlineData("st12", 1, "st12")]
	[InlineData("st24", 2, "st25")]
	[InlineData("st25", 2, "HappyEnd")]
	[InlineData("st09", 3, "StageSelect")]
	[InlineData("st09", 4, "Result")]
	[InlineData("st09", 5, "Title")]
	public void SceneMove_ZeroPaddedNamesAndTheEnd(string stage, int num, string scene)
		=> Assert.Contains("scene: " + scene, new Game(stage).Run("Master SceneMove " + num));

	[Fact]
	public void Door_OpensOnlyWhenCleared()
	{
		var game = Game.Stage("st07");
		// Before the flag is set, the door only raises a text with the bad face.
		Assert.Contains("up: SerifuUp", game.Run("Door DoorMove"));
		Assert.Equal("serifu_chara_bad", Game.Find<UISprite>("Face").spriteName);
		// The back press closes that text before the flag is set.
		game.Run("BtnManager PreBackBtn", "Door Flg true");
		Assert.Contains("sound: ドアが開く音", game.Run("Door DoorMove"));
		Assert.Equal("2_door_open", Game.Find<tk2dSprite>("Door").spriteName);
		Assert.False(Game.Find<Collider>("Door").enabled);
		Assert.Null(Obj("Stage/Bg2/Bg2_Wall/TenkeySS"));
		Collider clear = Game.Find<Collider>("ClearObj");
		// The clear object's collider stays off for at least 0.4 seconds after the door opens, and
		// it is on by 0.5 seconds.
		game.Run("wait 0.4");
		Assert.False(clear.enabled);
		game.Run("wait 0.1");
		Assert.True(clear.enabled);
	}

	[Fact]
	public void MenuBar_HidesAndRestoresTheAdViews()
	{
		var game = Select(3);
		var views = new[] { "AdViewTop", "AdViewBottom", "AdWebViewIcon" }.Select(Game.Find<AdWebViewMenu>).ToArray();
		Assert.All(views, v => Assert.True(v.Visible));
		// After 12.5 seconds, a first click at (980, 1840) leaves the menu closed, and a second
		// click half a second later opens it.
		game.Run("wait 12.5", "mouse down 980 1840", "mouse up 980 1840");
		Assert.Null(Obj("MenuBg"));
		game.Run("wait 0.5", "mouse down 980 1840", "mouse up 980 1840");
		Assert.True(Obj("MenuBg").activeSelf);
		// While the menu is open, all three ad views are hidden and the button is fully opaque.
		// Closing the menu shows them again and sets the button's alpha back to 0.265.
		Assert.All(views, v => Assert.False(v.Visible));
		Assert.Equal(1f, Game.Find<tk2dSprite>("MenubarBtnSprite").color.a);
		game.Run("mouse down 980 1840", "mouse up 980 1840");
		Assert.Null(Obj("MenuBg"));
		Assert.All(views, v => Assert.True(v.Visible));
		Assert.Equal(0.265f, Game.Find<tk2dSprite>("MenubarBtnSprite").color.a);
	}

	[Fact]
	public void BarManager_PlacesTheBarsForAdEnable()
	{
		// bottom bar above the banner's top (0.84 read as a screen y) plus toolpos in modes 2 and 3
		float raised = 4.8f + (0.84f - 960) * 0.005f + 0.5f;
		// 0.84 - 960 = -959.16, and times 0.005 that is -4.7958, so raised = 4.8 - 4.7958 + 0.5 =
		// 0.5042 above Bottom. The values -1 and 4 are outside the known 0 to 3 and leave the
		// bottom bar at the origin.
		for (int ad = -1; ad <= 4; ad++)
		{
			Select(ad);
			var views = new[] { "AdViewTop", "AdViewBottom", "AdWebViewIcon" }.Select(Game.Find<AdWebViewMenu>).ToArray();
			bool top = ad == 1 || ad == 3, bottom = ad == 2 || ad == 3, known = ad >= 0 && ad <= 3;
			Near(known ? Bottom + (bottom ? new Vector3(0, raised, 0) : Vector3.zero) : Vector3.zero, Obj("BottomBar").transform.position);
			Near(top ? Top : Vector3.zero, Obj("AdViewTop").transform.position);
			Near(bottom ? Bottom : Vector3.zero, Obj("AdViewBottom").transform.position);
			// The icon view starts whenever either banner starts.
			Assert.Equal(new[] { top, bottom, top || bottom }, views.Select(v => v.Started));
		}
	}

	[Fact]
	public void ToolBars_PinnedToTheScreenEdges()
	{
		Select(0);
		Near(Bottom, Obj("FooterBannerBase").transform.position);
		Near(Top, Obj("HeaderBannerBase").transform.position);
		Near(Top, Obj("TopToolbar").transform.position);
		// lifted by the footer's height; toolpos is a float setting and reads as int 0
		Assert.Equal(0.84f, Game.Find<UIAnchor>("BottomToolbarAnchor").pixelOffset.y, 4);
		// The cursor bar sits 2 above the toolbar, which matches the cursorpos that Select saves.
		Assert.Equal(2.84f, Game.Find<UIAnchor>("BottomCursorbarAnchor").pixelOffset.y, 4);
	}

	[Fact]
	public void MenuBtn_DropsMasterThenLeaves()
	{
		var game = Select(1);
		game.Run("MenuBarManager OnMouseDown", "MenuBtn SelectBtnGo", "wait 0.9");
		// Master still exists 0.9 seconds after the button is pressed, and it is gone by 1.1
		// seconds, when the scene changes.
		Assert.NotNull(Obj("Master"));
		Assert.Contains("scene: StageSelect", game.Run("wait 0.2"));
		Assert.Null(Obj("Master"));
		// From Collection, the same button goes to Title instead.
		game = new Game("Collection");
		Assert.Contains("scene: Title", game.Run("MenuBtn SelectBtnGo", "wait 1.1"));
	}

	[Fact]
	public void Components_TouchDragShotAndHelpers()
	{
		var game = new Game("StageSelect");
		// A 100-pixel move to the right creates one touch effect under the particle camera and
		// logs a right flick.
		game.Run("touch began 540 960", "touch moved 640 960", "touch ended 640 960");
		Assert.Equal("TouchEffect1", Obj("ParticleCamera").transform.GetChild(0).name);
		Assert.Contains("log: Flick : Right", game.Output);
		game.Run("mouse down 200 1400", "mouse drag 400 1000", "mouse up 400 1000");
		// A mouse drag from (200, 1400) to (400, 1000) leaves Drug at (2.5, 5, -1).
		Near(new Vector3(2.5f, 5, -1), Obj("Drug").transform.position);
		string shot = Application.dataPath + "/screenshotz.png";
		// The file is deleted first, so the check after the call sees a new screenshot.
		File.Delete(shot);
		game.Run("CapTest ScreenShot", "UIButtonActivate OnClick");
		Assert.True(File.Exists(shot));
		Assert.True(Obj("Panel").activeSelf);
		// The helper's scale is passed on to the tk2d sprite within 0.03 seconds.
		Game.Find<Tk2dAnimationHelper>("Tk2dAnimationHelper").scale = new Vector3(2, 2, 1);
		game.Run("wait 0.03");
		Assert.Equal(new Vector3(2, 2, 1), Game.Find<tk2dSprite>("Tk2dAnimationHelper").scale);
		// a stage's sprite changes by name; the fade overlay takes taps only while shown
		game = Game.Stage("st15");
		// An unknown sprite name logs an error, while a known name replaces the sprite.
		Assert.Contains("log: Error: nope is not.", game.Run("screen_sprt Change nope"));
		// UIFadeOut over one second, followed by a one-second wait, leaves the overlay fully
		// opaque with its collider on.
		game.Run("screen_sprt Change st15_tv_screen_03", "Fade UIFadeOn", "Fade UIFadeOut 1", "wait 1");
		Assert.Equal("st15_tv_screen_03", Game.Find<SpriteRenderer>("screen_sprt").sprite.name);
		Assert.True(Game.Find<Collider2D>("Fade").enabled);
		Assert.Equal(1f, Game.Find<UI2DSprite>("Fade").color.a);
	}

	[Fact]
	public void Particles_EveryThirdTouchAndNamesWrap()
	{
		var game = new Game("StageSelect");
		Transform cam = Obj("ParticleCamera").transform;
		((GameObject)Resources.Load("TouchEffect")).GetComponent<ParticleSystem>().startLifetime = 2;
		game.Run("touch began 540 960", "touch moved 540 960", "touch moved 540 960");
		// A began event and two moves together make a single effect.
		Assert.Equal(1, cam.childCount);
		// The loop adds 29 moves, making 32 touch events in all.
		for (int i = 3; i < 32; i++) game.Run("touch moved 540 960");
		// counts 3, 6 .. 18, then 20 wraps to 1: spawns on events 1, 4 .. 16, 20, 23 .. 32
		Assert.Equal(new[] { "TouchEffect10", "TouchEffect1" }, cam.Cast<Transform>().TakeLast(2).Select(t => t.name));
		// each effect goes when its lifetime is over, the newer of two same-named ones too
		game.Run("wait 2.1");
		Assert.Equal(0, cam.childCount);
	}

	[Fact]
	public void Swipe_LargerAxisDecides_TieLogsNothing()
	{
		var game = new Game("StageSelect");
		// Each case is measured from (540, 960). (640, 1060) is 100 by 100, a tie. (700, 1000) is
		// 160 across and 40 up, so Right. (400, 1000) is 140 to the left, so Left. (560, 1200) is
		// 240 up, so Up. (520, 700) is 260 down, so Down.
		foreach (var (x, y, flick) in new[] { (640, 1060, null), (700, 1000, "Right"), (400, 1000, "Left"), (560, 1200, "Up"), (520, 700, "Down") })
		{
			string log = game.Run("touch began 540 960", $"touch moved {x} {y}", $"touch ended {x} {y}");
			Assert.Equal(flick == null ? "" : "log: Flick : " + flick, log.Trim());
		}
		// a tap after the swipe has no movement of its own
		Assert.Equal("", game.Run("touch began 540 960", "touch ended 540 960").Trim());
	}
}
