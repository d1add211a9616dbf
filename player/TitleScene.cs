namespace Player
{
	static class TitleScene
	{
		public static void Build() { }
	}
	static class OpeningScene
	{
		public static void Build() { }
	}
	static class MenuScene
	{
		public static void Build(string name) { }
	}
}
