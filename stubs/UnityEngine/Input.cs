// Stand-in for the Unity engine: Input (touches and mouse fed by Host), Screen and Time.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static bool held;
		public static int touchCount => current.Length;
		public static Touch GetTouch(int i) => current[i];
		public static Vector3 mousePosition { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Starts at 1080 by 1920 whatever the display; Unity reports the real screen size.
		/// </summary>
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		internal static int frameCount;
	}
}
