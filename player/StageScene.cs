// The stage scenes st07..st25 and the ending st26: the managers, the rooms, the UI and the close-up
// views every stage has, plus the stage's own objects, one per public field that its manager class
// declares (found by reflection; sprite names from the stage's data file).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using GameExtension;
using UnityEngine;

namespace Player
{
	static class StageScene
	{
		// What a stage field's type does not tell.
		static readonly Dictionary<string, string> special = new Dictionary<string, string> {
			["folder"] = "inactive", ["st21_line"] = "inactive", ["AnswerText"] = "inactive",
			["st18_tags"] = "drag", ["st19_hint"] = "scrub", ["up_pounchi"] = "animation", ["screen_sprt"] = "blank" };

		public static void Build(int stage)
		{
			JsonElement data = Make.Data("st" + stage.ToString("00") + ".json"), sprites = data.GetProperty("sprites");
			JsonElement cmn = Make.Data("cmn.json"), items = Make.Data("item.json");
			Type type = typeof(GameManager).Assembly.GetType(stage == 26 ? "Ending" : "ManagerSt" + stage.ToString("00"));
			var game = (GameManager)Make.Obj("Manager").AddComponent(type);
			Make.Obj<StageManager>("Master");
			Scenes.Sound();

			// Rooms: Stage/Bg01..Bg07 (Bg01 shown) with the door in Bg01, and the ten-key wall Door hides.
			GameObject stageRoot = Make.Obj("Stage");
			GameObject[] rooms = Enumerable.Range(1, 7).Select(i => Make.Obj("Bg0" + i, stageRoot, i == 1)).ToArray();
			foreach (GameObject room in rooms) room.transform.position = new Vector3(3.2f, 4.8f, 0);
			Make.Obj("TenkeySS", Make.Obj("Bg2_Wall", Make.Obj("Bg2", stageRoot)));
			ScreenManager screen = Make.Obj<ScreenManager>("ScreenManager");
			Make.Set(screen, "bg", rooms);
			tk2dSprite door = Make.Obj<tk2dSprite>("Door", rooms[0]);
			door.collection = Strings(Make.Data("sprites.json").GetProperty("Door")).ToList();
			door.spriteName = door.collection[0];
			door.gameObject.AddComponent<Collider>().size = new Vector3(1.2f, 2.4f, 1);
			door.gameObject.AddComponent<Door>();
			Make.Obj<Collider>("ClearObj", rooms[0]).enabled = false;
			game.com.bg01_door = Make.Obj("Bg01_Door", rooms[0], false);
			Collider block = Make.Obj<Collider>("Tk2d_Collider");	// blocks taps on the rooms while it is on
			block.transform.position = new Vector3(3.2f, 4.8f, -5);
			block.size = new Vector3(5.4f, 9.6f, 1);

			// The UI (NGUI).
			GameObject root = Make.Obj("UI Root");
			UIManager ui = Make.Obj<UIManager>("UIManager");
			var tool = new UIManager.Tool { top = Make.Obj("Top", root), bottom = Make.Obj("Bottom", root), serifu_frame = Make.Obj("Serifu_Frame", root) };
			tool.top_base = Make.Obj<UI2DSprite>("Top_Base", tool.top);
			GameObject top = tool.top_base.gameObject;
			tool.menu = Button("Btn_Menu", top);
			tool.btn_comment = Button("Btn_Comment", top);
			tool.live_sign = Make.Obj<UISprite>("Live_Sign", top);
			tool.st_number = Make.Obj<UILabel>("St_Number", top);
			tool.comment_sprt = Make.Obj<UISprite>("Comment_Sprt", root);
			tool.bottom_base = Make.Obj<UI2DSprite>("Bottom_Base", tool.bottom);
			tool.move_base = Make.Obj("Move_Base", tool.bottom_base.gameObject);
			tool.move = new[] { Button("Btn_Left", tool.move_base), Button("Btn_Right", tool.move_base) };
			GameObject frame = tool.serifu_frame;
			tool.sign = new[] { Make.Obj<UISprite>("Sign_Left", tool.move_base), Make.Obj<UISprite>("Sign_Right", tool.move_base),
				Make.Obj<UISprite>("Sign_Tap", frame), Make.Obj<UISprite>("Sign_Close", frame) };
			tool.btn_tap = Button("Btn_Tap", frame).gameObject;
			tool.upscreen_close = Button("Btn_Close", frame).gameObject;
			tool.serifu_label = Make.Obj<UILabel>("Serifu_Label", frame);
			ui.tool = tool;
			ui.NGUIRoot = root;
			ui.uicamera = GameObject.Find("UICamera").GetComponent<UICamera>();
			Make.Set(ui, "game", game);
			GameObject menu = Make.Obj("Menu", root, false), menuBase = Make.Obj("Menu_Base", menu);
			Make.Obj<UILabel>("Point_Label", Make.Obj("Point_Frame", Make.Obj("Point_Base", menuBase)));
			ui.menu = new UIManager.Menu { obj = menu, close = Button("Btn_Menu_Close", menuBase) };
			Make.Obj<Review>("Review", menuBase);
			Make.Obj<TwitterBtn>("TwitterBtn", menuBase);
			object joint = Make.Get(ui, "joint");
			Make.Set(joint, "obj", Make.Obj("Joint", root, false));
			Make.Set(ui, "joint", joint);
			GameObject clear = Make.Obj("Clear", root, false);
			ui.clear = new UIManager.Clear { obj = clear, btn = Tween<TweenAlpha>(Button("Clear_Btn", clear).gameObject) };
			ui.fade = Scenes.Fade(root);
			ui.tk2d_collider = block.gameObject;
			UILabel pr = Make.Obj<UILabel>("Ad_Label", tool.top);
			TweenPosition scroll = Tween<TweenPosition>(pr.gameObject);
			scroll.duration = 10;
			EventDelegate.Add(scroll.onFinished, ui.PR_Change);

			// The other managers.
			CharacterManager character = Make.Obj<CharacterManager>("CharacterManager");
			Make.Set(character, "speaker", Make.Obj<UISprite>("Speaker", frame));
			Make.Set(character, "face", Make.Obj<UISprite>("Face", frame));
			ItemManager item = Make.Obj<ItemManager>("ItemManager");
			Make.Set(item, "game", game);
			Make.Set(item, "slot", Enumerable.Range(1, 5).Select(i => Make.Obj<UISprite>("Item_Slot_" + i, tool.bottom_base.gameObject, false)).ToArray());
			SerifuManager serifu = Make.Obj<SerifuManager>("SerifuManager");
			Make.Set(serifu, "game", game);
			Make.Set(serifu, "serifu_label", tool.serifu_label);
			Make.Set(serifu, "cmn", Make.Asset<TextSetting>(cmn));
			Make.Set(serifu, "item", Make.Asset<TextSetting>(items));
			Make.Set(serifu, "stage", Make.Asset<TextSetting>(data.GetProperty("text")));
			BtnManager btn = Make.Obj<BtnManager>("BtnManager");
			Make.Set(btn, "game", game);
			btn.koukoku_base = Make.Obj("Koukoku_Base", root, false);
			btn.Result = Make.Obj("Result", root, false);
			btn.Premium_Label = Make.Obj<UILabel>("Premium_Label", btn.Result);
			UpscreenManager up = Make.Obj<UpscreenManager>("UpscreenManager");
			Make.Set(up, "game", game);
			game.manager = new GameManager.Manager { ui = ui, upscreen = up, item = item, btn = btn, screen = screen,
				serifu = serifu, character = character };
			CommentManager comments = Make.Obj<CommentManager>("Comment_Manager", tool.comment_sprt.gameObject);
			Make.Set(comments, "stage", Make.Asset<Comments>(data.GetProperty("comments")));
			Make.Set(comments, "common", Make.Asset<Comments>(Make.Data("common.json")));
			CommentData prefab = Make.Obj<CommentData>("Comment");
			Make.Obj<UILabel>("Comment_Label", prefab.gameObject);
			EventDelegate.Add(Tween<TweenPosition>(prefab.gameObject).onFinished, prefab.TweenFinish);
			Host.Detach(prefab.gameObject);
			Make.Set(comments, "prefab", prefab.gameObject);
			game.comment = comments;
			HintWebView hint = Make.Obj<HintWebView>("HintWebView");
			Make.Set(hint, "game", game);
			Make.Set(hint, "frame", Make.Obj("HintWebView_Frame", hint.gameObject, false));
			Make.Set(ui, "hint", hint);

			// Gimmic: the stage's own objects (on screen, before the views) and the close-up views
			// (off screen until UpscreenManager.Show moves one to the middle).
			GameObject gimmic = Make.Obj("Gimmic");
			var names = new HashSet<string>();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				special.TryGetValue(f.Name, out string how);
				GameObject go = Make.Obj(f.Name, gimmic, how != "inactive" || f.FieldType.IsArray);
				go.transform.position = new Vector3(1 + names.Count % 5 * 1.1f, 8.6f - names.Count / 5 * 1.2f, -0.5f);
				names.Add(f.Name);
				object value = go;
				if (sprites.TryGetProperty(f.Name, out JsonElement list))
				{
					SpriteManager sm = Make.Sprites(go, Strings(list));
					if (how == "blank") go.GetComponent<SpriteRenderer>().sprite = null;	// shows nothing until a Change
					if (f.FieldType == typeof(SpriteManager)) value = sm;
				}
				else if (f.FieldType == typeof(GameObject) || f.FieldType == typeof(TweenAlpha)) go.AddComponent<SpriteRenderer>();
				if (f.FieldType == typeof(GameObject[]))
					value = Enumerable.Range(0, 4).Select(i => Piece(f.Name + "_0" + (i + 1), go, new Vector3(i * 0.25f - 0.4f, 0, 0), how)).ToArray();
				else if (f.FieldType == typeof(UILabel))
					value = go.AddComponent<UILabel>();
				else if (f.FieldType == typeof(TweenAlpha))
				{
					TweenAlpha steam = Tween<TweenAlpha>(go);
					steam.to = 0;
					EventDelegate.Add(steam.onFinished, ((ManagerSt11)game).Steam_Finish);
					value = steam;
				}
				else if (f.FieldType == typeof(GameObject))
				{
					Collider c = go.AddComponent<Collider>();
					if (how == "animation") go.AddComponent<Animation>();
					if (how == "scrub")
					{
						go.tag = "Touch";
						c.enabled = false;
						Scrub scrub = go.AddComponent<Scrub>();
						scrub.manager = game;
						scrub.dummys = new[] { Make.Obj<SpriteRenderer>(f.Name + "_dummy", go) };
					}
				}
				f.SetValue(game, value);
			}
			IEnumerable<string> views = new[] { "TextUp", "SerifuUp" }.Concat(new[] { data.GetProperty("text"), cmn, items }
				.SelectMany(t => t.GetProperty("data").EnumerateArray().Select(d => d.GetProperty("name").GetString())));
			foreach (string view in views.Where(names.Add))
				Make.Obj(view, gimmic).transform.position = new Vector3(4 + names.Count * 6, 4.8f, -1);
		}

		static IEnumerable<string> Strings(JsonElement array) => array.EnumerateArray().Select(e => e.GetString());

		static UISprite Button(string name, GameObject parent)
		{
			UISprite sprite = Make.Obj<UISprite>(name, parent);
			sprite.gameObject.AddComponent<Collider2D>();
			return sprite;
		}

		static T Tween<T>(GameObject go) where T : UITweener
		{
			T tween = go.AddComponent<T>();
			tween.enabled = false;
			return tween;
		}

		// One object of a GameObject[] field: a small tappable piece of its holder.
		static GameObject Piece(string name, GameObject holder, Vector3 at, string how)
		{
			GameObject go = Make.Obj(name, holder, how != "inactive");
			go.transform.localPosition = at;
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 1);
			if (how == "drag") go.AddComponent<Drug>();
			return go;
		}
	}
}
