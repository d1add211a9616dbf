// Each stage's own puzzle played from its intro to the clear panel, and the puzzle rules.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Most tests start a stage, drive it with Play's tap strings and check sprite names, the text
/// label and the held items. Play reads "+Bg07_PC" as Tap("Bg07_PC", true), "St08_Spoon" as
/// Tap("St08_Spoon", false) and "&lt;" as Run("BtnManager PreBackBtn"), and joins what each step
/// prints. The stage tests end with Clear, so each one also proves the stage can still be cleared
/// afterwards.
/// </summary>
public class PuzzleTests
{
	// Taps: "+Name" opens Name's close-up and taps it, "Name" is a tap in the open view, "<" the back button.
	static string Play(Game g, string taps)
		=> string.Concat(taps.Split(' ').Select(t => t == "<" ? g.Run("BtnManager PreBackBtn") : g.Tap(t.TrimStart('+'), t[0] == '+')));

	// The right code, its clear text read to the last line, back: the clear panel shows.
	internal static void Clear(Game g, string code)
	{
		// The code's output and two seconds of waiting go into one string, since the clear panel's
		// "shown Clear" line may print at any step up to the final back press.
		string shown = g.Code(code) + g.Run("wait 2");
		// Each tap moves the clear text on one line, and the close button's collider turns on at
		// the last line. The bound of five stops a text that never gets there from looping for
		// ever, and then the assertion below fails.
		for (int i = 0; i < 5 && !Game.Find<Collider2D>("Btn_Close").enabled; i++) shown += g.Run("BtnManager PreTapBtn");
		// The back press closes the finished text, and the clear panel shows after it.
		Assert.Contains("shown Clear", shown + g.Run("BtnManager PreBackBtn"));
	}

	/// <summary>
	/// Reads the name of the sprite on a scene object's SpriteRenderer. This throws if the renderer
	/// has no sprite, which is why the St15 test checks for a blank screen directly.
	/// </summary>
	static string Sprite(string name) => Game.Obj(name).GetComponent<SpriteRenderer>().sprite.name;
	/// <summary>
	/// The current dialogue text, in the "(Name n)" form the stages print.
	/// </summary>
	static string Label() => Game.Obj("Serifu_Label").GetComponent<UILabel>().text;
	/// <summary>
	/// The held items as one comma-joined string, for example "Item1,Item2", or "" when nothing is
	/// held.
	/// </summary>
	static string Items() => string.Join(",", Game.Find<ItemManager>("ItemManager").item_state);
	/// <summary>
	/// Each repeat has its own leading space, so Taps("Up_Memo", 3) gives " Up_Memo Up_Memo
	/// Up_Memo" and can be appended straight after another token.
	/// </summary>
	static string Taps(string name, int n) => string.Concat(Enumerable.Repeat(" " + name, n));

	// The stages whose puzzle is texts (and an item): the texts in turn (one per change), the items held, the clear.
	[Theory]
	[InlineData("st07", "2304", "+Bg07_Photoframe +St07_Photo_02 <", "", "St07_Photos|St07_Photo_02|St07_Photos")]
	[InlineData("st12", "4493", "+Bg06_Picture St12_Picture_02 < +St12_Hint", "", "Bg06_Picture|St12_Picture_02|St12_Hint")]
	[InlineData("st14", "9450", "+Bg07_PC < +St14_CookTool", "", "Bg07_PC|St14_CookTool")]
	[InlineData("st16", "2745", "+Bg05_Phone < +Bg03_Shelf < +Bg05_Table < +Bg03_Microwave < +St16_Mag_01 St16_Mag_02", "",
		"Bg05_Phone|Bg03_Shelf|Bg05_Table|Bg03_Microwave|St16_Mag_02")]
	[InlineData("st17", "5279", "+St17_Clothes < +Bg07_Bookshelf < +St17_Danbo", "", "St17_Clothes|Bg07_Bookshelf|St17_Danbo")]
	[InlineData("st20", "5925", "+Bg03_Microwave St20_Toast < +Bg02_Toilet < +Bg03_Microwave < +St20_Mouse", "Item1", "St20_Toast|Bg02_Toilet|St20_Mouse")]
	[InlineData("st22", "2549", "+St22_Hint_01 < +St22_Hint_02 St22_Hint_03 Bg07_Chest St22_Hint_03 Bg07_Drawer_01 < +St22_Hint_02 St22_Hint_03", "",
		"St22_Hint_01|St22_Hint_03|Bg07_Chest|Bg07_Drawer_01|St22_Hint_03")]
	[InlineData("st23", "5071", "+St23_Picture < +Seal_Glasses < +Bg07_Drawer_03 St23_Glasses < +Bg07_Drawer_03", "Item2",
		"St23_Picture 2|Seal_Glasses|Bg07_Drawer_03|St23_Glasses")]
	public void TextStagesToTheirClear(string stage, string code, string taps, string items, string texts)
	{
		var g = Game.Stage(stage);
		// The text before any tap is kept as a baseline, so a first tap that shows the same text
		// again is not counted as a change.
		var shown = new List<string> { Label() };
		// Only label lines printed by the taps are scanned, and a text set twice in a row is kept
		// once by comparing it with the last one kept. For st07,
		// "St07_Photos|St07_Photo_02|St07_Photos" therefore means three changes of text, not three
		// settings.
		foreach (Match m in Regex.Matches(Play(g, taps), "label Serifu_Label: (.*)"))
			if (m.Groups[1].Value != shown[^1]) shown.Add(m.Groups[1].Value);
		// Skip(1) drops the baseline, and each expected name is put in parentheses, so
		// "Bg07_PC|St14_CookTool" becomes "(Bg07_PC)", "(St14_CookTool)".
		Assert.Equal(texts.Split('|').Select(t => "(" + t + ")"), shown.Skip(1));
		// An empty items column means the taps must leave nothing held, while st20 and st23 each
		// end holding one item.
		Assert.Equal(items, Items());
		// Clear runs last, so a wrong code or a clear text that never ends still fails that
		// stage's case.
		Clear(g, code);
	}

	[Fact]
	public void St08_CutleryAndToggles()
	{
		var g = Game.Stage("st08");
		// The memo and the spoon from the microwave give two items, and tapping Up_Spoon in the
		// spoon's item view changes its sprite.
		Play(g, "+St08_Memo < +Bg03_Microwave St08_Spoon < +st08_item_spoon Up_Spoon");
		Assert.Equal("Item1,Item2", Items());
		Assert.Equal("st08_up_spoon", Sprite("Up_Spoon"));
		// A second tap turns the sprite back, so the sprite toggles with each tap.
		Play(g, "Up_Spoon <");
		Assert.Equal("st08_item_spoon", Sprite("Up_Spoon"));
		Clear(g, "6981");
	}

	[Fact]
	public void St09_StapledPaperOnTheNews()
	{
		var g = Game.Stage("st09");
		// The paper is stapled in its item view and then used on the news. Both items are gone
		// afterwards, and the news shows its second sprite and text.
		Play(g, "+St09_Paper < +St09_Stapler < +st09_item_paper_01 Up_Paper_01 < +St09_News Up_News <");
		Assert.Equal("", Items());
		Assert.Equal("st09_up_news_02", Sprite("st09_news_sprt"));
		Assert.Equal("(St09_News 2)", Label());
		Clear(g, "5208");
	}

	[Fact]
	public void St10_TenPunchesUnlockThePC()
	{
		var g = Game.Stage("st10");
		// Eleven taps on the punch are needed before the mail sound plays. The rule test below
		// shows that ten taps leave the screen unchanged.
		Assert.Contains("sound: st10_mail", Play(g, "+St10_Paunching" + Taps("Up_Paunching", 11) + " < +Bg07_PC"));
		Assert.Equal("st10_up_screen_02", Sprite("st10_screen"));
		Assert.Equal("(Bg07_PC 2)", Label());
		Clear(g, "7830");
	}

	[Fact]
	public void St11_TowelWipesTheSteam()
	{
		var g = Game.Stage("st11");
		Play(g, "+St11_Towel < +Bg02_Mirror +St11_Hint");
		// Three seconds give the steam time to go once the hint is opened with the towel held. An
		// enabled close button shows the hint text has already reached its last line.
		g.Run("wait 3");
		Assert.False(Game.Obj("steam").activeSelf);
		Assert.Equal("(St11_Hint 2)", Label());
		Assert.True(Game.Find<Collider2D>("Btn_Close").enabled);
		Clear(g, "3002");
	}

	[Fact]
	public void St13_FolderRunSpells0100()
	{
		var g = Game.Stage("st13");
		// Left, Right, Left, Left is the run the test name writes as 0100, and it flips the answer
		// to the ok sprite.
		Play(g, "+St13_Folder St13_Tap_Left St13_Tap_Right St13_Tap_Left St13_Tap_Left");
		Assert.Equal("st13_up_ok", Sprite("answer_flip"));
		Assert.Equal("(St13_Folder 2)", Label());
		Clear(g, "1031");
	}

	[Fact]
	public void St15_TvShowsFourFrames()
	{
		var g = Game.Stage("st15");
		Assert.Null(Game.Obj("screen_sprt").GetComponent<SpriteRenderer>().sprite);	// blank until the TV is tapped
		Play(g, "+Bg04_Tv");
		string frames = "";
		// The loop reads the last character of the sprite name before each one-second wait. The
		// frames must therefore read 1, 2, 3, 4 at seconds 0 to 3, and after the fourth wait the
		// screen object is off.
		for (int i = 0; i < 4; i++, g.Run("wait 1")) frames += Sprite("screen_sprt")[^1];
		Assert.Equal("1234", frames);
		Assert.False(Game.Obj("screen_sprt").activeSelf);
		// The back press closes the TV view before the code is entered.
		Play(g, "<");
		Clear(g, "4169");
	}

	[Fact]
	public void St18_TagsCombinedThenCut()
	{
		var g = Game.Stage("st18");
		// The scissors, both tags and two back presses lead to the third tag's item view. Tapping
		// Up_Tag_03 there leaves one item, the cut tag, in slot 5.
		Play(g, "+St18_Scissors < +St18_Tag_01 < +St18_Tag_02 < < +st18_item_tag_03 Up_Tag_03 <");
		Assert.Equal("Item5", Items());
		Assert.Equal("st18_item_tag_04", Game.Obj("Item_Slot_5").GetComponent<UISprite>().spriteName);
		Assert.Equal("(St18_Tag_04)", Label());
		Clear(g, "7668");
	}

	[Fact]
	public void St19_SpongeScrubsTheHint()
	{
		var g = Game.Stage("st19");
		Play(g, "+St19_Sponge < +St19_Hint_02");
		Vector3 p = Camera.main.WorldToScreenPoint(Game.Obj("st19_hint").transform.position);
		// The drag starts on the hint's screen position and moves 90 pixels right. It is held for
		// two seconds before release, giving the scrub time to fade the hint below 0.2 alpha.
		g.Run($"mouse down {(int)p.x} {(int)p.y}", $"mouse drag {(int)p.x + 90} {(int)p.y}", "wait 2", $"mouse up {(int)p.x + 90} {(int)p.y}");
		Assert.True(Game.Obj("st19_hint").GetComponent<SpriteRenderer>().color.a < 0.2f);
		Assert.Equal("(St19_Hint_01 2)", Label());
		Clear(g, "1561");
	}

	[Fact]
	public void St21_ThreeMarkersDrawThreeLines()
	{
		var g = Game.Stage("st21");
		// All three markers are picked up, then each of the three taps on the memo view draws one
		// line.
		Play(g, "+St21_Memo < +St21_Marker_01 < +St21_Marker_02 < +St21_Marker_03 < +st21_item_memo" + Taps("Up_Memo", 3));
		Assert.All(new[] { 1, 2, 3 }, i => Assert.True(Game.Obj("st21_line_0" + i).activeSelf));
		Assert.Equal("(Up_Memo 2)", Label());
		Clear(g, "4941");
	}

	[Fact]
	public void St24_ScaleShowsTheHeldItem()
	{
		var g = Game.Stage("st24");
		// With only the toy held, the scale shows sprite 03, and backing out of the view returns
		// it to sprite 01.
		Play(g, "+St24_Toy < +St24_Scale Up_Scale");
		Assert.Equal("st24_up_scale_03", Sprite("st24_scale"));
		Assert.Equal("(Up_Scale 2)", Label());
		Play(g, "<");
		Assert.Equal("st24_up_scale_01", Sprite("st24_scale"));
		Clear(g, "6400");
	}

	[Fact]
	public void St25_PasswordThenTheTwoStepEnding()
	{
		var g = Game.Stage("st25");
		// Tapping the ruler's item view turns it to its second sprite, then the PC is opened for
		// the password.
		Play(g, "+St25_Ruler < +st25_up_ruler Up_Ruler < +Bg07_PC");
		Assert.Equal("st25_up_ruler_02", Sprite("st25_up_ruler"));
		// The six digits are passed straight to OnChange and St25_Input_Check accepts them. The
		// rule test shows that five digits are turned away.
		g.Run("Manager OnChange 620966");
		Play(g, "St25_Input_Check <");
		Assert.Equal("st25_up_screen", Sprite("st25_screen"));
		Assert.Equal("(Bg07_PC 2)", Label());
		// The clear code leads into the ending instead of the clear panel. After its text, a back
		// press, half a second, another back press and three seconds, the room is Bg03 with the
		// first ending sprite and the st26 intro, and no clear panel has shown yet.
		string shown = g.Code("2410") + g.Run("wait 2", "BtnManager PreTapBtn", "BtnManager PreBackBtn", "wait 0.5", "BtnManager PreBackBtn", "wait 3");
		Assert.DoesNotContain("shown Clear", shown);
		Assert.True(Game.Obj("Bg03").activeSelf);
		Assert.Equal("ed_bg_01", Sprite("ed_01"));
		Assert.Equal("(St26 intro 1)", Label());
		// Two more taps and a back press finish that intro, and only then does the clear panel
		// show. A (st26_intro_18) line still prints 4.5 seconds later.
		Assert.Contains("shown Clear", g.Run("BtnManager PreTapBtn", "BtnManager PreTapBtn", "BtnManager PreBackBtn"));
		Assert.Contains("(st26_intro_18)", g.Run("wait 4.5"));
	}

	[Fact]
	public void St26_EndingMovesRightThenClears()
	{
		// Started on its own, this stage shows the Bg05 room with the third intro text already
		// printed. Code 0000 brings up the clear text and then the clear panel with no tap on the
		// text.
		var g = Game.Stage("st26", 6.5f);
		Assert.True(Game.Obj("Bg05").activeSelf);
		Assert.Contains("(St26 intro 3)", g.Output);
		Assert.Contains("(St26 clear 1)", g.Code("0000") + g.Run("wait 2"));
		Assert.Contains("shown Clear", g.Output);
	}

	// ---- the puzzle rules ----

	[Fact]
	public void St10_PunchesResetBelowTenOnBack()
	{
		var g = Game.Stage("st10");
		// Nine taps, a back press, then ten more taps leave the screen on sprite 01, so the nine
		// taps were dropped at the back press.
		Play(g, "+St10_Paunching" + Taps("Up_Paunching", 9) + " < +St10_Paunching" + Taps("Up_Paunching", 10));
		Assert.Equal("st10_up_screen_01", Sprite("st10_screen"));
		// One tap after the next back press gives sprite 02. The count of ten survived that back
		// press, and the eleventh tap unlocks the PC.
		Play(g, "< +St10_Paunching Up_Paunching");
		Assert.Equal("st10_up_screen_02", Sprite("st10_screen"));
	}

	[Fact]
	public void St13_WrongRunResetsOnBack_0100Stays()
	{
		var g = Game.Stage("st13");
		// Right, Right, Left, Left is a wrong run. It shows the ng sprite and text 4, and turns
		// the tap areas' colliders off.
		Play(g, "+St13_Folder St13_Tap_Right St13_Tap_Right St13_Tap_Left St13_Tap_Left");
		Assert.Equal("st13_up_ng", Sprite("answer_flip"));
		Assert.Equal("(St13_Folder 4)", Label());
		Assert.False(Game.Obj("tap_left").GetComponent<Collider>().enabled);
		Play(g, "<");
		// The back press turns the tap areas on again and hides folder_01, undoing the wrong run.
		Assert.True(Game.Obj("tap_left").GetComponent<Collider>().enabled);
		Assert.False(Game.Obj("folder_01").activeSelf);
		// The right run survives a back press: folder_04 stays shown, the right tap area stays
		// off, and the PC gives text 2.
		Play(g, "+St13_Folder St13_Tap_Left St13_Tap_Right St13_Tap_Left St13_Tap_Left < +Bg07_PC");
		Assert.True(Game.Obj("folder_04").activeSelf);
		Assert.False(Game.Obj("tap_right").GetComponent<Collider>().enabled);
		Assert.Equal("(St13_Folder 2)", Label());
	}

	[Fact]
	public void St18_EitherTagFirst_CutNeedsScissors_DraggedTagsPutBack()
	{
		var g = Game.Stage("st18");
		// The tags are taken in the other order and the scissors are not held. The tags still
		// combine into Item4, but tapping Up_Tag_03 only shows the St18_Tag_01 text and cuts
		// nothing.
		Play(g, "+St18_Tag_02 < +St18_Tag_01 < < +st18_item_tag_03 Up_Tag_03");
		Assert.Equal("Item4", Items());
		Assert.Equal("(St18_Tag_01)", Label());
		Play(g, "< +Tag_Cut_01");
		Transform tag = Game.Obj("st18_tags_02").transform;
		Vector3 at = tag.localPosition, p = Camera.main.WorldToScreenPoint(tag.position);
		// A drag 200 pixels right and 100 down moves the tag in the Tag_Cut_01 view, and the back
		// press must return it to its local position.
		g.Run($"mouse down {(int)p.x} {(int)p.y}", $"mouse drag {(int)p.x + 200} {(int)p.y - 100}", $"mouse up {(int)p.x + 200} {(int)p.y - 100}");
		Assert.NotEqual(at, tag.localPosition);
		Play(g, "<");
		Assert.Equal(at, tag.localPosition);
	}

	[Fact]
	public void St21_ThirdLineBringsTheCompletionText()
	{
		var g = Game.Stage("st21");
		Play(g, "+St21_Marker_03 < +St21_Marker_01 < +st21_item_memo" + Taps("Up_Memo", 3));
		Assert.True(Game.Obj("st21_line_01").activeSelf && Game.Obj("st21_line_03").activeSelf);
		Assert.False(Game.Obj("st21_line_02").activeSelf);
		Assert.Equal("(Up_Memo 0)", Label());
		Play(g, "< +St21_Marker_02 < +st21_item_memo Up_Memo");
		Assert.Equal("(Up_Memo 2)", Label());
	}

	[Fact]
	public void St24_FirstHeldItemPicksTheScaleSprite()
	{
		var g = Game.Stage("st24");
		Play(g, "+St24_Scale Up_Scale");
		Assert.Equal(("st24_up_scale_01", "(Up_Scale 0)"), (Sprite("st24_scale"), Label()));
		// With the deer alone the scale shows sprite 04 and text 6. Once the mouse is also held,
		// the mouse's sprite 02 and text 4 take over.
		Play(g, "< +St24_Deer < +St24_Scale Up_Scale");
		Assert.Equal(("st24_up_scale_04", "(Up_Scale 6)"), (Sprite("st24_scale"), Label()));
		Play(g, "< +St24_Mouse < +St24_Scale Up_Scale");
		Assert.Equal(("st24_up_scale_02", "(Up_Scale 4)"), (Sprite("st24_scale"), Label()));
	}

	[Fact]
	public void St25_WrongPasswordClearsTheField()
	{
		var g = Game.Stage("st25");
		Play(g, "+Bg07_PC");
		Game.Find<UILabel>("AnswerText").text = "62096";	// what the input field shows as it is typed
		// OnChange gets the same five digits the label shows, and the check turns them away.
		g.Run("Manager OnChange 62096");
		Play(g, "St25_Input_Check");
		// A wrong password empties the field, shows text 4 and keeps the lock screen, and the back
		// press hides the field.
		Assert.Equal("", Game.Find<UILabel>("AnswerText").text);
		Assert.Equal("(Bg07_PC 4)", Label());
		Assert.Equal("st25_up_screen_lock", Sprite("st25_screen"));
		Play(g, "<");
		Assert.False(Game.Obj("AnswerText").activeSelf);
	}
}
