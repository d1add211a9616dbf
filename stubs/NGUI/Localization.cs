// Stand-in for NGUI's Localization: the known languages (set by the host) and the chosen one,
// kept in PlayerPrefs "Language" (the first known language until one is chosen).
using UnityEngine;

public static class Localization
{
	public static string[] knownLanguages;

	public static string language
	{
		get { return PlayerPrefs.GetString("Language", knownLanguages != null && knownLanguages.Length > 0 ? knownLanguages[0] : ""); }
		set { PlayerPrefs.SetString("Language", value); }
	}
}
