// Stand-in for the Unity engine: Object (the destroyed-equals-null rule, Destroy, Instantiate),
// ScriptableObject, Resources, the script attributes and the Advertisements namespace.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;

		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => a is null || b is null ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Host.destroyQueue.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.persistent = true;
		}
		public static Object Instantiate(Object original) => Host.Clone(original, null);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		/// <summary>
		/// Only constructs the object; Unity's CreateInstance also calls the ScriptableObject's
		/// Awake and OnEnable.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>
		/// Finds only assets registered through Host.RegisterResource; Unity loads them from the
		/// project's Resources folders.
		/// </summary>
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, Inherited = true)] public abstract class PropertyAttribute : Attribute { }
	public sealed class TextAreaAttribute : PropertyAttribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)] public sealed class RequireComponent : Attribute
	{
		public readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.Advertisements
{
	// LoadXml imports this namespace and calls nothing in it.
	public static class Advertisement { }
}
