// Plain stand-in for the escape-games ad banner (no real ads): records that it was shown.
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour
{
	public bool Shown;

	public void Show() { Shown = true; }
}
