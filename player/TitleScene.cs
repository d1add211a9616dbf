// The title scene (settings download, title buttons and fade, sliding comments, act-package
// panel, language, review, tweet) and the opening (four lines fading in).
using UnityEngine;

namespace Player
{
	static class TitleScene
	{
		public static void Build()
		{
			Scenes.Sound();
			Make.Obj<LoadXml>("LoadXml");
			GameObject root = Make.Obj("UI Root");
			TitleManager title = Make.Obj<TitleManager>("TitleManager");
			title.NGUIRoot = root;
			title.actpackage = Make.Obj<ActPackage>("ActPackage", root, false);
			title.escape = Make.Obj<AdEscapeBaner>("AdEscapeBaner", root);

			title.fade = Scenes.Fade(root);

			// three comments waiting off the right edge to slide in
			title.comment = new TweenPosition[3];
			for (int i = 0; i < 3; i++)
			{
				UILabel label = Make.Obj<UILabel>("Comment" + (i + 1), root);
				label.text = "Comment " + (i + 1);
				TweenPosition slide = title.comment[i] = label.gameObject.AddComponent<TweenPosition>();
				slide.to = new Vector3(0, 300 - 150 * i, 0);
				slide.from = slide.to + new Vector3(1080, 0, 0);
				slide.duration = 0.5f;
				slide.enabled = false;
				label.transform.localPosition = slide.from;
			}

			Localization.knownLanguages = Make.Text("Localization.csv").Split('\n')[0].Trim().Split(',')[1..];
			Make.Obj<LanguageSelection>("LanguageSelection", root);
			Make.Obj<Review>("Review", root);
			Make.Obj<TwitterBtn>("TwitterBtn", root);
		}
	}

	static class OpeningScene
	{
		public static void Build()
		{
			Opening opening = Make.Obj<Opening>("Opening");
			opening.Text = new TweenAlpha[4];
			for (int i = 0; i < 4; i++)
			{
				UILabel label = Make.Obj<UILabel>("Text" + (i + 1), opening.gameObject);
				label.text = "Opening line " + (i + 1);
				label.alpha = 0;
				label.transform.localPosition = new Vector3(0, 300 - 200 * i, 0);
				TweenAlpha fadeIn = opening.Text[i] = label.gameObject.AddComponent<TweenAlpha>();
				fadeIn.from = 0;
				fadeIn.enabled = false;
			}
		}
	}
}
