// Plays Unity's part between the scene and the player: runs a line of input as a tap, a wait, a
// touch or a mouse action, then prints what changed on the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public class Session
	{
		readonly TextWriter output;
		readonly Dictionary<UILabel, string> labels = new Dictionary<UILabel, string>();
		readonly Dictionary<AudioSource, AudioClip> sources = new Dictionary<AudioSource, AudioClip>();
		readonly Dictionary<GameObject, bool> panels = new Dictionary<GameObject, bool>();
		string shownUp = "";
		int urls;

		public Session(TextWriter output)
		{
			this.output = output;
			Host.Reset();
			AudioController.Played.Clear();
			AdManager.IsAd = AdManager.IsExclusion = false;
			Host.Logged += (type, text) => output.WriteLine((type == LogType.Log ? "log: " : type == LogType.Warning ? "warning: " : "error: ") + text.Split('\n')[0]);
			Host.SceneLoaded += name => { output.WriteLine("scene: " + name); shownUp = ""; };
			Host.SceneBuilder = Scenes.Build;
		}

		public void Load(string scene)
		{
			Host.LoadScene(scene);
			Host.Frame();
			Show();
		}

		// One line of input; false on "quit".
		public bool Run(string line)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			switch (words[0])
			{
			case "quit":
				return false;
			case "wait":
				Host.Advance(Number(words[1]));
				break;
			case "touch":
				Host.SetTouch(Enum.Parse<TouchPhase>(words[1], true), new Vector2(Number(words[2]), Number(words[3])));
				Host.Frame();
				break;
			case "mouse":
				var p = new Vector2(Number(words[2]), Number(words[3]));
				if (words[1] == "down") Host.MouseDown(p); else if (words[1] == "up") Host.MouseUp(p); else Host.MouseDrag(p);
				Host.Frame();
				break;
			default:
				Call(words[0], words[1], words.Skip(2).ToArray());
				Host.Frame();
				break;
			}
			Show();
			return true;
		}

		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		// The call a button or collider makes: the method on the object's components, private too.
		void Call(string name, string method, string[] args)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) { output.WriteLine("no active object " + name); return; }
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				{
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().All(q => q.ParameterType == typeof(string) || q.ParameterType.IsPrimitive || q.ParameterType.IsEnum) && x.GetParameters().Count(q => !q.IsOptional) <= args.Length && x.GetParameters().Length >= args.Length);
					if (m == null) continue;
					ParameterInfo[] ps = m.GetParameters();
					object[] values = ps.Select((q, i) => i < args.Length ? Convert(args[i], q.ParameterType) : q.DefaultValue).ToArray();
					object result;
					try { result = m.Invoke(mb, values); }
					catch (TargetInvocationException e) { output.WriteLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); return; }
					if (result is IEnumerator routine) mb.StartCoroutine(routine);
					return;
				}
			output.WriteLine("no method " + method + " on " + name);
		}

		static object Convert(string s, Type type)
		{
			if (type == typeof(string)) return s;
			if (type == typeof(bool)) return bool.Parse(s);
			if (type.IsEnum) return Enum.Parse(type, s, true);
			return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		}

		// What the screen shows now that it did not before.
		void Show()
		{
			foreach (string played in AudioController.Played) output.WriteLine(played);
			AudioController.Played.Clear();
			for (; urls < Host.OpenedURLs.Count; urls++) output.WriteLine("url: " + Host.OpenedURLs[urls]);
			foreach (GameObject go in Host.Objects)
			{
				bool active = go.activeInHierarchy;
				// the panels of the UI, the rooms of the stage and the hint's frame
				string parent = go.transform.parent?.name;
				if ((parent == "UI Root" || parent == "Stage" || parent == "HintWebView") && panels.TryGetValue(go, out bool shown) && shown != go.activeSelf)
					output.WriteLine((go.activeSelf ? "shown " : "hidden ") + go.name);
				panels[go] = go.activeSelf;
				foreach (UILabel label in go.GetComponents<UILabel>())
					if (!active || !label.enabled || label.finalAlpha <= 0) labels.Remove(label);
					else if (!labels.TryGetValue(label, out string was) || was != label.text)
					{
						labels[label] = label.text;
						if (!string.IsNullOrEmpty(label.text)) output.WriteLine("label " + go.name + ": " + label.text);
					}
				if (!active) continue;
				foreach (AudioSource source in go.GetComponents<AudioSource>())
				{
					AudioClip playing = source.isPlaying ? source.clip : null;
					if (playing != null && playing != sources.GetValueOrDefault(source)) output.WriteLine("sound: " + playing.name);
					sources[source] = playing;
				}
				UpscreenManager up = go.GetComponent<UpscreenManager>();
				if (up != null && up.now_up != null && up.now_up != shownUp)
				{
					shownUp = up.now_up;
					output.WriteLine(shownUp == "" ? "up: closed" : "up: " + shownUp);
				}
			}
		}
	}
}
