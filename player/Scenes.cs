// The scenes Unity would load: every one gets the cameras and the ad manager; Title, opening,
// StageSelect, Collection and the stages st07..st26 get their own objects (Title and the stages a
// SoundManager too). Any other scene the code loads (st01, HappyEnd, Result) holds only the
// common objects.
using System.Linq;
using UnityEngine;

namespace Player
{
	static class Scenes
	{
		public static void Build(string name)
		{
			Common();
			if (name == "Title") TitleScene.Build();
			else if (name == "opening") OpeningScene.Build();
			else if (name == "StageSelect" || name == "Collection") MenuScene.Build(name);
			else if (name.StartsWith("st") && int.TryParse(name.Substring(2), out int n) && n >= 7 && n <= 26) StageScene.Build(n);
		}

		// SoundManager with its BGM and SE lists (the first one persists; a later scene's copy goes away).
		public static SoundManager Sound()
		{
			SoundManager sound = Make.Obj<SoundManager>("SoundManager");
			Make.Set(sound, "bgm_list", new[] { "title", "stage", "ending" }.Select(n => Clip(new BGM(), n)).ToArray());
			Make.Set(sound, "se_list", new[] { "ドアが開く音", "click" }.Select(n => Clip(new SE(), n)).ToArray());
			return sound;
		}

		static T Clip<T>(T entry, string name)
		{
			Make.Set(entry, "clip", new AudioClip(name));
			return entry;
		}

		// The fade: a clear, switched-off overlay sprite that takes touches while shown.
		public static NGUIFade Fade(GameObject root)
		{
			NGUIFade fade = Make.Obj<NGUIFade>("Fade", root);
			fade.sprt = fade.gameObject.AddComponent<UI2DSprite>();
			fade.sprt.enabled = false;
			fade.sprt.alpha = 0;
			fade.gameObject.AddComponent<Collider2D>().enabled = false;
			fade.alpha = fade.gameObject.AddComponent<TweenAlpha>();
			fade.alpha.enabled = false;
			return fade;
		}

		static void Common()
		{
			Camera main = Make.Obj<Camera>("Main Camera");
			main.gameObject.tag = "MainCamera";
			main.transform.position = new Vector3(3.2f, 4.8f, -10);
			main.orthographicSize = 4.8f;
			Camera ui = Make.Obj<Camera>("UICamera");
			ui.gameObject.tag = "UICamera";
			ui.gameObject.AddComponent<UICamera>();
			Make.Obj<AdManager>("AdManager");
		}
	}
}
