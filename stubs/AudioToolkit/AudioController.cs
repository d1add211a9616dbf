// Stand-in for Audio Toolkit's AudioController: records what is played ("sound: x", "music: x",
// "music stop") in Played, for a host to print and clear.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();

	public static void Play(string name) { Played.Add("sound: " + name); }

	public static void PlayMusic(string name) { Played.Add("music: " + name); }

	public static void StopMusic(float fadeOut) { Played.Add("music stop"); }
}
