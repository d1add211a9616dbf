// Plays a scene through player/'s Session, as `dotnet run --project player` does, and keeps what
// the screen printed.
using System.IO;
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

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
