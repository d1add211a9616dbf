namespace Player
{
	static class StageScene
	{
		public static void Build(int stage) { }
	}
}
