// The scenes Unity would load: every one gets the cameras, the sound manager and the ad manager;
// Title, opening, StageSelect, Collection and the stages st07..st26 get their own objects. Any
// other scene the code loads (st01, HappyEnd, Result) holds only the common objects.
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
