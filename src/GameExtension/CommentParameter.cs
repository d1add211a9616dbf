using UnityEngine;

namespace GameExtension
{
	/// <summary>
	/// コメント一つ分の設定。target は左へ流れる距離、duration は流れる秒数。
	/// </summary>
	[System.Serializable]
	public class CommentParameter
	{
		public string text;
		public int size = 48;
		public Color color = Color.white;
		public float target = 1400;
		public float duration = 6;
	}
}
