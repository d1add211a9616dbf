// Stand-in for the Unity engine: the host hook that loads scenes, runs frames and feeds input,
// and the engine's inner works (lifecycle calls, coroutines, Invoke, Destroy, Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1f / 30f;
		public static Action<string> SceneBuilder;
		public static event Action<string> SceneLoaded;
		public static event Action<LogType, string> Logged;
		public static readonly List<string> OpenedURLs = new List<string>();
		public static bool Building { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour mb, string name, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<MonoBehaviour> frameList = new List<MonoBehaviour>();
		internal static string pendingLoad;
		static GameObject pressed;
		static double clock;
		const float Eps = 1e-4f;

		public static IEnumerable<GameObject> Objects => objects.ToArray();

		internal static void Log(LogType type, object message)
		{
			string text = message?.ToString() ?? "Null";
			if (Logged != null) Logged(type, text);
			else Console.WriteLine((type == LogType.Log ? "log: " : type == LogType.Warning ? "warning: " : "error: ") + text);
		}
		static void LogException(Exception e) => Log(LogType.Exception, e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		// ---- scenes and frames ----

		public static void LoadScene(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentT == null && !go.persistent && !go.destroyed) DestroyGameObject(go);
			Application.loadedLevelName = name;
			int lastId = Object.lastId;
			Building = true;
			try { SceneBuilder?.Invoke(name); }
			finally { Building = false; }
			foreach (GameObject go in objects.FindAll(o => o.GetInstanceID() > lastId))
				if (go.activeInHierarchy) AwakeObject(go);
			// what Awake destroyed is gone before the scene's first frame
			foreach (var d in destroyQueue.ToArray()) if (d.due <= Time.time + Eps && destroyQueue.Remove(d)) DestroyNow(d.obj);
			SceneLoaded?.Invoke(name);
		}

		public static void Frame()
		{
			Time.frameCount++;
			// Every frame lasts exactly FrameTime, whatever real time has passed; Unity's
			// Time.deltaTime is the measured length of the last frame.
			Time.deltaTime = FrameTime;
			clock += FrameTime;
			Time.time = (float)clock;
			frameList.Clear();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is MonoBehaviour mb) frameList.Add(mb);
			foreach (MonoBehaviour mb in frameList)
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					MethodInfo start = Life(mb.GetType()).start;
					if (start != null && Call(start, mb, null) is IEnumerator e) StartRoutine(mb, e, null);
				}
			foreach (MonoBehaviour mb in frameList)
			{
				MethodInfo update = Life(mb.GetType()).update;
				if (update != null && mb.started && Runs(mb)) Call(update, mb, null);
			}
			foreach (var inv in invokes.ToArray())
				if (inv.due <= Time.time + Eps && invokes.Remove(inv) && !inv.mb.destroyed)
					Invoke(inv.mb, inv.name, null, out _);
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && Ready(c)) Step(c);
			if (Input.held && pressed != null && pressed.activeInHierarchy) pressed.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			foreach (var d in destroyQueue.ToArray())
				if (d.due <= Time.time + Eps && destroyQueue.Remove(d)) DestroyNow(d.obj);
			var touches = new List<Touch>();
			foreach (Touch t in Input.current)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					touches.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary });
			Input.current = touches.ToArray();
			if (pendingLoad != null) LoadScene(pendingLoad);
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;

		public static void Advance(float seconds)
		{
			float end = Time.time + seconds - Eps;
			while (Time.time < end) Frame();
		}

		// ---- input ----

		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			Input.current = new[] { new Touch { fingerId = 0, position = position, phase = phase } };
		}
		public static void MouseDown(Vector2 p)
		{
			Input.mousePosition = p;
			Input.held = true;
			Camera cam = Camera.main;
			pressed = cam != null && Physics.Raycast(cam.ScreenPointToRay(p), out RaycastHit hit) ? hit.collider.gameObject : null;
			pressed?.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		public static void MouseDrag(Vector2 p) => Input.mousePosition = p;
		public static void MouseUp(Vector2 p)
		{
			Input.mousePosition = p;
			Input.held = false;
			GameObject was = pressed;
			pressed = null;
			// Only OnMouseUp is sent, and it goes to the object that was pressed even if the
			// pointer has left it; Unity also sends OnMouseUpAsButton when the release is over
			// that same collider, and it sends OnMouseEnter, OnMouseOver and OnMouseExit, which
			// these input calls never send.
			if (was != null) was.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}

		// ---- assets ----

		public static void RegisterResource(string path, Object asset) => Resources.assets[path] = asset;
		public static void Detach(GameObject go)
		{
			go.transform.SetParent(null, false);
			SetInScene(go, false);
		}
		static void SetInScene(GameObject go, bool inScene)
		{
			go.inScene = inScene;
			if (inScene) objects.Add(go); else objects.Remove(go);
			foreach (Transform t in go.transform.children) SetInScene(t.go, inScene);
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); routines.Clear();
			PlayerPrefs.prefs.Clear(); Resources.assets.Clear(); OpenedURLs.Clear();
			Time.time = Time.deltaTime = 0; Time.frameCount = 0; clock = 0;
			Input.current = new Touch[0]; Input.held = false; Input.mousePosition = Vector3.zero;
			Screen.width = 1080; Screen.height = 1920;
			Application.loadedLevelName = "";
			pendingLoad = null; pressed = null; Building = false;
			FrameTime = 1f / 30f; SceneBuilder = null; SceneLoaded = null; Logged = null;
		}

		// ---- lifecycle and messages (reflection cached per type) ----

		sealed class LifeMethods { public MethodInfo awake, start, update, destroy; }
		static readonly Dictionary<Type, LifeMethods> lifeCache = new Dictionary<Type, LifeMethods>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		// Instance methods named `name` with 0 or 1 parameter, private and inherited too, most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}
		static MethodInfo NoArg(Type type, string name) => Array.Find(Methods(type, name), m => m.GetParameters().Length == 0);
		/// <summary>
		/// Frame and KillComponent look up only Awake, Start, Update and OnDestroy through this
		/// cache; Unity's player loop also calls LateUpdate and FixedUpdate, which Frame never
		/// calls.
		/// </summary>
		static LifeMethods Life(Type t)
		{
			if (!lifeCache.TryGetValue(t, out LifeMethods l))
				lifeCache[t] = l = new LifeMethods { awake = NoArg(t, "Awake"), start = NoArg(t, "Start"), update = NoArg(t, "Update"), destroy = NoArg(t, "OnDestroy") };
			return l;
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		// Calls the method `name` on mb with value (converted) when it takes one; false when there is none.
		internal static bool Invoke(MonoBehaviour mb, string name, object value, out object result)
		{
			result = null;
			MethodInfo[] ms = Methods(mb.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = (value != null ? Array.Find(ms, x => x.GetParameters().Length == 1) : null) ?? NoArg(mb.GetType(), name) ?? ms[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object arg = value == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
					: pt.IsInstanceOfType(value) ? value : Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture);
				args = new[] { arg };
			}
			result = Call(m, mb, args);
			return true;
		}
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			if (!Invoke(mb, name, value, out object r)) return false;
			if (r is IEnumerator e) StartRoutine(mb, e, name);
			return true;
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken) return;
			mb.awoken = true;
			MethodInfo awake = Life(mb.GetType()).awake;
			if (awake != null) Call(awake, mb, null);
		}
		static void AwakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Awake(mb);
		}
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			AwakeObject(go);
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.go);
		}
		internal static void Deactivated(GameObject go)
		{
			StopRoutines(c => IsIn(c.owner.go, go));
		}
		static bool IsIn(GameObject go, GameObject root)
		{
			for (Transform t = go.transform; t != null; t = t.parentT) if (t.go == (object)root) return true;
			return false;
		}

		// ---- coroutines ----

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, name = name };
			c.stack.Push(routine);
			routines.Add(c);
			Step(c);
			return c;
		}
		static bool Ready(Coroutine c)
		{
			if (Time.frameCount <= c.frame) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.until - Eps;
			if (c.wait is Coroutine w) return w.done;
			return true;
		}
		// Runs the routine up to its next yield (nested IEnumerators run in place).
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { LogException(ex); Finish(c); return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
				if (y is Coroutine w && w.done) continue;
				c.wait = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds s) c.until = Time.time + s.seconds;
				return;
			}
		}
		// A routine that ends resumes at once those that wait for it.
		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
			foreach (Coroutine r in routines.ToArray())
				if (!r.done && r.wait == c) { r.wait = null; Step(r); }
		}
		internal static void StopRoutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines.ToArray()) if (which(c)) { c.done = true; routines.Remove(c); }
		}

		// ---- destroy ----

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			// A Transform component is left in place here without any message; Unity also keeps it
			// but logs an error saying a Transform can't be destroyed.
			if (o is GameObject go) DestroyGameObject(go);
			else if (o is Component c && !(c is Transform)) { c.go.components.Remove(c); KillComponent(c); }
			else if (!(o is Component)) o.destroyed = true;
		}
		static void DestroyGameObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) KillComponent(c);
			foreach (Transform t in go.transform.children.ToArray()) DestroyGameObject(t.go);
			go.transform.SetParent(null, false);
			go.destroyed = true;
			objects.Remove(go);
			if (pressed == (object)go) pressed = null;
		}
		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				StopRoutines(r => r.owner == (object)mb);
				invokes.RemoveAll(i => i.mb == (object)mb);
				MethodInfo od = Life(mb.GetType()).destroy;
				if (mb.awoken && od != null) Call(od, mb, null);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Transform parent)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var pairs = new List<(Component, Component)>();
			GameObject clone = CloneTree(src, map, pairs);
			foreach (var (from, to) in pairs)
			{
				CopyFields(from, to, map);
				if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			}
			clone.name = src.name + "(Clone)";
			if (parent != null) clone.transform.SetParent(parent, false);
			else clone.transform.localPosition = src.transform.position;
			if (!Building) AwakeTree(clone);
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.go = go;
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform t in src.transform.children) CloneTree(t.go, map, pairs).transform.SetParent(go.transform, false);
			return go;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && !engineBases.Contains(t); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}
		// A value type holding no references: copied as it is.
		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum) return true;
			if (!t.IsValueType) return false;
			if (plainCache.TryGetValue(t, out bool p)) return p;
			plainCache[t] = true;
			return plainCache[t] = Array.TrueForAll(Fields(t), f => Plain(f.FieldType));
		}
		/// <summary>
		/// Every instance field below the engine base classes is copied, including private fields
		/// without SerializeField; Unity's Instantiate copies only serialized fields and leaves the
		/// others at their initial values, so a Dictionary, which Unity does not serialize, is
		/// shared here but is fresh in a Unity clone.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map));
		}
		// Objects of the cloned tree become their clones; arrays, lists, structs and [Serializable]
		// class instances are copied deep; anything else is shared.
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object u) return map.TryGetValue(u, out object m) ? m : u;
			Type t = v.GetType();
			if (Plain(t) || v is string) return v;
			if (!t.IsValueType && map.TryGetValue(v, out object done)) return done;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				if (!Plain(t.GetElementType()) && a.Rank == 1)
					for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				map[v] = n;
				foreach (object x in (IList)v) n.Add(CloneValue(x, map));
				return n;
			}
			if (t.IsValueType || (t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.") && !(v is Delegate)))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				if (!t.IsValueType) map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}
}
