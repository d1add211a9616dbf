// Stand-in for NGUI's NGUITools: SetActive on a GameObject.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
