// Stand-in for Audio Toolkit's AudioController: records what is played ("sound: x", "music: x",
// "music stop") in Played, for a host to print and clear, and keeps the current music.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	public static string Music { get; private set; }

	public static void Play(string name) { Played.Add("sound: " + name); }

	public static void PlayMusic(string name)
	{
		Music = name;
		Played.Add("music: " + name);
	}

	public static void StopMusic(float fadeOut)
	{
		Music = null;
		Played.Add("music stop");
	}
}
