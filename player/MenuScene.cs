// The menu scenes: StageSelect (ad layout, menu bar, toolbars, touch effects, swipe, drag,
// screenshot) and Collection (the menu buttons).
using System.Linq;
using UnityEngine;

namespace Player
{
	static class MenuScene
	{
		public static void Build(string name)
		{
			if (name == "Collection")
			{
				Buttons(null);
				return;
			}
			// ad layout (BarManager; StageSelect sends no AdAreaGet, so Toolarea is a plain object)
			BarManager bar = Make.Obj<BarManager>("BarManager");
			tk2dSprite banner = Sprite("NendAdBanner", null, new Vector3(3.2f, 0.42f, 0));
			banner.gameObject.AddComponent<Renderer>().size = new Vector3(5.4f, 0.84f, 0);
			bar.NendAdBanner = banner.gameObject;
			bar.BottomBar = Make.Obj("BottomBar");
			bar.AdViewTop = Make.Obj<AdWebViewMenu>("AdViewTop").gameObject;
			bar.AdViewBottom = Make.Obj<AdWebViewMenu>("AdViewBottom").gameObject;
			bar.AdWebViewIcon = Make.Obj<AdWebViewMenu>("AdWebViewIcon").gameObject;
			bar.Toolarea = Make.Obj("Toolarea");

			// menu bar: its collider takes taps after 13 s; the menu panel holds the menu buttons
			MenuBarManager menu = Make.Obj<MenuBarManager>("MenuBarManager");
			menu.transform.position = new Vector3(5.4f, 9.2f, -1);
			menu.gameObject.AddComponent<Collider>().enabled = false;
			menu.MenubarSprite = Sprite("MenubarSprite", menu.gameObject, Vector3.zero);
			menu.MenubarBtnSprite = Sprite("MenubarBtnSprite", menu.gameObject, new Vector3(0, 0, 0.5f));
			menu.MenubarBtnSprite.gameObject.AddComponent<Collider>();
			menu.MenubarBtnSprite.color = new Color(1, 1, 1, 0.265f);	// dim while the menu is closed
			menu.MenuBg = Make.Obj("MenuBg", null, false);
			menu.BarManager = bar.gameObject;
			menu.AdWebViewIcon = bar.AdWebViewIcon;
			Buttons(menu.MenuBg);

			// toolbars pinned to the screen edges
			Make.Obj<ToolBarManager>("ToolBarManager");
			Make.Obj<UiToolBarManager>("UiToolBarManager");
			tk2dSprite footer = Sprite("FooterBannerBase", null, Vector3.zero);
			footer.gameObject.AddComponent<Renderer>().size = new Vector3(5.4f, 0.84f, 0);
			menu.AdHeaderBanner = Sprite("HeaderBannerBase", null, Vector3.zero).gameObject;
			Make.Obj("TopToolbar");
			Make.Obj("BottomToolbar", Anchor("BottomToolbarAnchor"));
			Make.Obj("BottomCursorbar", Anchor("BottomCursorbarAnchor"));

			// touch effects: the prefab Resources.Load("TouchEffect") gives
			Make.Obj<ParticleManager>("ParticleCamera");
			GameObject effect = Make.Obj("TouchEffect");
			effect.AddComponent<Renderer>();
			effect.AddComponent<ParticleSystem>();
			Host.Detach(effect);
			Host.RegisterResource("TouchEffect", effect);

			// swipe over the whole screen (behind the rest), a draggable piece, screenshot, a
			// button that shows a panel, an animated sprite
			Swipe swipe = Make.Obj<Swipe>("Swipe");
			swipe.tag = "Touch";
			swipe.transform.position = new Vector3(3.2f, 4.8f, 1);
			swipe.gameObject.AddComponent<Collider>().size = new Vector3(5.4f, 9.6f, 1);
			Drug drug = Make.Obj<Drug>("Drug");
			drug.transform.position = new Vector3(1.5f, 7, -1);
			drug.gameObject.AddComponent<Collider>();
			Make.Obj<CapTest>("CapTest");
			Make.Obj<UIButtonActivate>("UIButtonActivate").target = Make.Obj("Panel", null, false);
			tk2dSprite animated = Sprite("Tk2dAnimationHelper", null, new Vector3(3.2f, 4.8f, 0));
			Make.Set(animated.gameObject.AddComponent<Tk2dAnimationHelper>(), "sprite", animated);
		}

		// MenuBtn with its home and stage-select buttons.
		static void Buttons(GameObject parent)
		{
			MenuBtn btn = Make.Obj<MenuBtn>("MenuBtn", parent);
			btn.HomeBtn = Make.Obj("HomeBtn", btn.gameObject);
			btn.SelectBtn = Make.Obj("SelectBtn", btn.gameObject);
		}

		static tk2dSprite Sprite(string name, GameObject parent, Vector3 position)
		{
			tk2dSprite sprite = Make.Obj<tk2dSprite>(name, parent);
			sprite.collection.Add(name);
			sprite.spriteName = name;
			sprite.transform.localPosition = position;
			return sprite;
		}

		static GameObject Anchor(string name)
		{
			UIAnchor anchor = Make.Obj<UIAnchor>(name);
			anchor.side = UIAnchor.Side.Bottom;
			return anchor.gameObject;
		}
	}
}
