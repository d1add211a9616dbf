// The title scene (start, buttons, settings download, language, review, tweet, sound)
// and the opening. LoadXml, Review and the tweet reach the server stand-in (http_proxy, see .ci/run).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

public class TitleTests
{
	// The title loaded again in the same game (PlayerPrefs kept); what it printed.
	static string Reload(Game game)
	{
		// Output only grows, so its length before the load marks where this reload's text starts,
		// and Substring(from) returns just that part.
		int from = game.Output.Length;
		Host.LoadScene("Title");
		// The reloaded title gets a tenth of a second to run before its output is cut off.
		game.Run("wait 0.1");
		return game.Output.Substring(from);
	}

	[Fact]
	public void TitleStart_PointsOnFirstLaunchOnly_CommentsInTurn_ActPackage()
	{
		var game = new Game("Title");
		// On the first launch, Point reads 10 as soon as the title exists.
		Assert.Equal(10, PlayerPrefs.GetInt("Point"));
		TitleManager title = Game.Find<TitleManager>("TitleManager");
		var moved = new float[3];
		// Polls every 0.1 s for up to 80 steps (8 s) and stops once the third comment has moved;
		// moved[i] keeps the Time.time of the first step at which comment i left its from
		// position, and 0 means not yet.
		for (int step = 0; step < 80 && moved[2] == 0; step++)
		{
			game.Run("wait 0.1");
			for (int i = 0; i < 3; i++)
				if (moved[i] == 0 && title.comment[i].transform.localPosition != title.comment[i].from) moved[i] = Time.time;
		}
		// The first comment moves after at least 0.6 s and each later one more than 0.45 s after
		// the one before. For example, 0.6, 1.1 and 1.6 passes; on failure the message lists the
		// three times.
		Assert.True(moved[0] >= 0.6f && moved[1] - moved[0] > 0.45f && moved[2] - moved[1] > 0.45f, string.Join(" ", moved));
		game.Run("wait 1");
		// After one more second, every comment is at its to position.
		Assert.All(title.comment, c => Assert.True(c.transform.localPosition == c.to));
		// With no ad flag or rate set, the act package panel stays hidden.
		Assert.False(title.actpackage.gameObject.activeSelf);

		// a later launch: the points spent stay spent; with ads on and a rate the panel shows
		PlayerPrefs.SetInt("Point", 3);
		// Both are set before Reload, so the reloaded title's start-up sees them.
		AdManager.IsAd = true;
		PlayerPrefs.SetInt("actadRate", 1);
		Reload(game);
		// Point stays at 3 and is not reset to 10, because this is not the first launch.
		Assert.Equal(3, PlayerPrefs.GetInt("Point"));
		Assert.True(Game.Find<TitleManager>("TitleManager").actpackage.gameObject.activeSelf);
	}

	[Fact]
	public void TitleButtons_StartSelectClose()
	{
		var game = new Game("Title");
		// GoStart plays the button sound and stops the music first, then enables Fade. Within the
		// first second no scene load is printed; st01 only comes in the next second.
		string start = game.Run("TitleManager GoStart", "wait 1");
		Assert.StartsWith("sound: btn_imp\nmusic stop\n", start);
		Assert.True(Game.Find<UI2DSprite>("Fade").enabled);
		Assert.DoesNotContain("scene:", start);
		Assert.Contains("scene: st01", game.Run("wait 1"));

		game = new Game("Title");
		AdManager.IsAd = true;
		// RectangleShown is set so the test can see GoSelect clear it.
		Singleton<AdManager>.Instance.RectangleShown = true;
		Assert.Contains("sound: btn_imp", game.Run("TitleManager GoSelect"));
		Assert.False(Singleton<AdManager>.Instance.RectangleShown);
		Assert.Contains("scene: StageSelect", game.Run("wait 2"));

		game = new Game("Title");
		TitleManager title = Game.Find<TitleManager>("TitleManager");
		// Display shows the panel so PreClose has something to close; closing it hides the panel
		// and shows escape.
		title.actpackage.Display();
		Assert.Contains("sound: btn_close", game.Run("TitleManager PreClose"));
		Assert.False(title.actpackage.gameObject.activeSelf);
		Assert.True(title.escape.Shown);
	}

	[Fact]
	public void Opening_FourLinesThenSt01()
	{
		var game = new Game("opening");
		// The opening music starts as soon as the scene is created.
		Assert.Contains("music: openning", game.Output);
		Assert.Contains("label Text1: Opening line 1", game.Run("wait 1.2"));
		for (int i = 2; i <= 4; i++)
			Assert.Equal("label Text" + i + ": Opening line " + i + "\n", game.Run("Opening OpeningGimmic", "wait 1"));
		Assert.Contains("scene: st01", game.Run("Opening OpeningGimmic"));
	}

	[Fact]
	public void LoadXml_FetchStoresSettings_NoNewFetchWithinUpdateRag()
	{
		var game = new Game("Title");
		// A fresh game fetches the settings on launch; the values below are the ones the server
		// returns.
		Assert.Contains("log: LoadXml:start update", game.Output);
		Assert.Equal("adoff", PlayerPrefs.GetString("adenable"));
		Assert.Equal(-8, PlayerPrefs.GetInt("tool_top"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("fade_min"));
		Assert.Equal("http://promo.example/3", PlayerPrefs.GetString("pr_url_3"));

		// A marker value shows whether the next reload overwrote the stored settings.
		PlayerPrefs.SetString("adenable", "kept");
		Assert.Contains("log: LoadXml:dont update", Reload(game));
		Assert.Equal("kept", PlayerPrefs.GetString("adenable"));

		// updateRag (one minute) over: fetched again
		PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.AddMinutes(-2).ToString(CultureInfo.InvariantCulture));
		Assert.Contains("log: LoadXml:start update", Reload(game));
		Assert.Equal("adoff", PlayerPrefs.GetString("adenable"));

		// the device locale changes between launches: the time stored in the first still reads
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// Under ar-SA the old time still leads to a fetch, which stores a new time. The en-US
			// reload right after must read that time as recent, so what is stored under one locale
			// has to parse under another.
			CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
			PlayerPrefs.SetString("getSettingXmlTime", "01/01/2000 00:00:00");
			Assert.Contains("log: LoadXml:start update", Reload(game));
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			Assert.Contains("log: LoadXml:dont update", Reload(game));
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void LoadXml_Defaults_WhenServerUnreachableOrNodeMissing()
	{
		// DefaultProxy is static, so it is saved here and put back in finally, where the temp file
		// is also deleted.
		IWebProxy proxy = HttpClient.DefaultProxy;
		string file = Path.GetTempFileName();
		try
		{
			// Nothing answers on port 1, so the fetch fails, as the LoadXML error shows, and every
			// setting takes its default.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:1");
			var game = new Game("Title");
			Assert.Contains("error: LoadXML Err!!!", game.Output);
			Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
			Assert.Equal(0, PlayerPrefs.GetInt("actadRate"));
			Assert.Equal("https://goo.gl/rHvuzf", PlayerPrefs.GetString("reviewurl"));
			Assert.Equal(0, PlayerPrefs.GetInt("tool_top"));
			Assert.Equal("off", PlayerPrefs.GetString("top_on"));

			// no <adenable>: the ad group falls back, the game group still comes from the server
			File.WriteAllLines(file, File.ReadLines(Path.Combine(AppContext.BaseDirectory, "init_and.xml")).Where(l => !l.Contains("adenable")));
			using var server = new GameServer(0, file);
			server.Start();
			// The proxy port is read back from server.Port after Start.
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.Port);
			game = new Game("Title");
			// Only the ad group falls back: the error is AppliSetting's, not LoadXML's, and
			// bannermode takes its default while tool_top and reviewurl still come from the
			// server.
			Assert.Contains("error: AppliSetting Err!!!", game.Output);
			Assert.DoesNotContain("LoadXML Err", game.Output);
			Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
			Assert.Equal("nend", PlayerPrefs.GetString("bannermode"));
			Assert.Equal(-8, PlayerPrefs.GetInt("tool_top"));
			Assert.Equal("http://review.example/escape", PlayerPrefs.GetString("reviewurl"));
		}
		finally
		{
			HttpClient.DefaultProxy = proxy;
			File.Delete(file);
		}
	}

	[Fact]
	public void Language_PopupListsKnownLanguages_ChoiceSetsIt()
	{
		var game = new Game("Title");
		UIPopupList list = Game.Find<UIPopupList>("LanguageSelection");
		// Two languages are listed, and English is chosen by default.
		Assert.Equal(new[] { "English", "Japanese" }, list.items);
		Assert.Equal("English", list.value);
		// Setting the popup's value switches Localization.language, and the choice is still shown
		// after a reload.
		game.Run("LanguageSelection set_value Japanese");
		Assert.Equal("Japanese", Localization.language);
		Reload(game);
		Assert.Equal("Japanese", Game.Find<UIPopupList>("LanguageSelection").value);
	}

	// the mailto subject: escaped with %20 (no '+'), "ver103" after it
	[Fact]
	public void Review_StoreMailMoreApps_ExclusionWhenAdsOn()
	{
		var game = new Game("Title");
		// With ads off, PreAsobi opens the more-apps page with no sound and leaves exclusion off.
		Assert.Equal("url: http://apps.example/more\n", game.Run("Review PreAsobi"));
		Assert.False(AdManager.IsExclusion);

		AdManager.IsAd = true;
		// The store URL is read from PlayerPrefs, so the test follows whatever LoadXml stored.
		string store = "url: " + PlayerPrefs.GetString("reviewurl") + "\n";
		Assert.Equal("sound: btn_menu\n" + store, game.Run("Review PreReview"));
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.True(AdManager.IsExclusion);
		// A second review still opens the store; ReviewFin and IsExclusion were already set by the
		// first.
		Assert.Equal("sound: btn_menu\n" + store, game.Run("Review PreReview"));
		// The subject is built with EscapeDataString, so a space would appear as %20 rather than
		// '+'.
		Assert.Equal("sound: btn_menu\nurl: mailto:support@mail.example?subject=" + Uri.EscapeDataString("生放送：不具合報告") + "ver103\n",
			game.Run("Review PreReport"));
	}

	// st07 and st08 cleared through the game: each clear is recorded, each stage answers with its
	// own Master, and the tweet posts the best cleared stage.
	[Fact]
	public void Tweet_CarriesServerReplyToBestClearedStage()
	{
		var game = Game.Stage("st07");
		PuzzleTests.Clear(game, "2304");
		// After the clear, GoClear and three seconds lead to st08, whose Master reports StageNo 8.
		Assert.Contains("scene: st08", game.Run("BtnManager GoClear", "wait 3"));
		Assert.Equal(8, Host.Objects.Single(o => o.name == "Master").GetComponent<StageManager>().StageNo);
		PuzzleTests.Clear(game.Intro(), "6981");
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage7"));
		Assert.Equal("Clear", PlayerPrefs.GetString("ClearStage8"));
		// The tweet text is logged and then sent form-encoded in the intent URL: spaces become
		// '+', '!' becomes %21 and '#' becomes %23.
		Assert.Contains("log: I escaped up to stage 8! #escape\nurl: https://twitter.com/intent/tweet?&text=I+escaped+up+to+stage+8%21+%23escape\n",
			game.Run("BtnManager PreMenuOpen", "TwitterBtn SendTwitterBtn", "wait 0.1"));
	}

	[Fact]
	public void Sound_OneInstanceAcrossScenes_BgmAndSe()
	{
		var game = new Game("Title");
		SoundManager sound = Singleton<SoundManager>.Instance;
		Assert.Equal("sound: title\n", game.Run("SoundManager PlayBGM title"));
		Reload(game);
		// After a reload, exactly one SoundManager exists across all objects, and it is the
		// instance taken before.
		Assert.Same(sound, Host.Objects.SelectMany(o => o.GetComponents<SoundManager>()).Single());
		// The first AudioSource carries the BGM, which keeps playing through the reload.
		AudioSource bgm = sound.GetComponents<AudioSource>()[0];
		Assert.True(bgm.isPlaying);
		Assert.Equal("sound: stage\n", game.Run("SoundManager PlayBGM stage"));
		game.Run("SoundManager PauseBGM");
		Assert.False(bgm.isPlaying);
		// StopBGM is checked after a fresh PlayBGM, so its effect is not hidden by the earlier
		// pause.
		game.Run("SoundManager PlayBGM stage", "SoundManager StopBGM");
		Assert.False(bgm.isPlaying);

		Assert.Equal("sound: click\n", game.Run("SoundManager PlaySE click"));
		Assert.True(sound.IsPlaySE("click"));
		game.Run("SoundManager StopSE click");
		Assert.False(sound.IsPlaySE("click"));
		// StopAllSE stops both effects that were started just before it.
		game.Run("SoundManager PlaySE click", "SoundManager PlaySE ドアが開く音", "SoundManager StopAllSE");
		Assert.False(sound.IsPlaySE("click") || sound.IsPlaySE("ドアが開く音"));
	}

	[Fact]
	public void Sound_PlayingBgmNotRestarted_UnknownNamesWarn_Mute()
	{
		var game = new Game("Title");
		SoundManager sound = Singleton<SoundManager>.Instance;
		AudioSource bgm = sound.GetComponents<AudioSource>()[0];
		game.Run("SoundManager PlayBGM title", "SoundManager PlaySE click");
		// Asking for the BGM that is already playing prints nothing, and the false argument does
		// not turn loop off.
		Assert.Equal("", game.Run("SoundManager PlayBGM title false"));
		Assert.True(bgm.loop);
		// Unknown names only print a warning, and the title BGM keeps playing.
		Assert.Equal("warning: BGMName \"none\" Not Found\n", game.Run("SoundManager PlayBGM none"));
		Assert.Equal("warning: SEName \"none\" Not Found\n", game.Run("SoundManager PlaySE none"));
		Assert.True(bgm.isPlaying && bgm.clip.name == "title");

		// The click effect has its own AudioSource, found by clip name.
		AudioSource click = sound.GetComponents<AudioSource>().Single(s => s.clip?.name == "click");
		sound.bgm_mute = sound.se_mute = true;
		// The mute flags take effect within 0.1 s: both volumes drop to 0 while the BGM keeps
		// playing, and clearing the flags brings them back to 1.
		game.Run("wait 0.1");
		Assert.True(bgm.volume == 0 && click.volume == 0 && bgm.isPlaying);
		sound.bgm_mute = sound.se_mute = false;
		game.Run("wait 0.1");
		Assert.True(bgm.volume == 1 && click.volume == 1);
	}
}
