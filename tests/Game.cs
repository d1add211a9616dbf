// Plays a scene through player/'s Session, as `dotnet run --project player` does, and keeps what
// the screen printed.
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
	readonly StringWriter output = new StringWriter();
	readonly Session session;

	public Game(string scene)
	{
		session = new Session(output);
		session.Load(scene);
	}

	// Runs input lines; returns what they printed.
	public string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) session.Run(line);
		return output.ToString().Substring(from);
	}

	public string Output => output.ToString();

	// A stage after its fade-in, its intro read to the last line and closed.
	public static Game Stage(string scene, float fadeIn = 3) => new Game(scene).Intro(fadeIn);

	public Game Intro(float fadeIn = 3)
	{
		Run("wait " + fadeIn);
		for (int i = 0; i < 10 && !GameObject.Find("Btn_Close").GetComponent<Collider2D>().enabled; i++) Run("BtnManager PreTapBtn");
		Run("BtnManager PreBackBtn");
		return this;
	}

	// The ten-key digits of the room.
	public string Code(string digits)
	{
		string printed = "";
		foreach (char digit in digits) printed += Run("Manager BgAction " + digit);
		return printed;
	}

	// A tapped object: its close-up opens (when it has one) and the stage hears of the tap.
	public string Tap(string name, bool closeUp = false)
		=> (closeUp ? Run("UpscreenManager Show " + name) : "") + Run("Manager UpScreenGimmic " + name);

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	// An object of the scene by name, inactive ones too.
	public static GameObject Obj(string name) => Host.Objects.First(o => o.name == name);
}
