// Plain stand-in for the ad web views (top, bottom, icon; no real ads): keeps whether it was
// started and is visible; iconDestory destroys its object.
using UnityEngine;

public class AdWebViewMenu : MonoBehaviour
{
	public bool Started;
	public bool Visible;

	public void DispStart() { Started = Visible = true; }
	public void AdcpcDisp() { Started = Visible = true; }
	public void VisibilityOn() { Visible = true; }
	public void VisibilityOff() { Visible = false; }
	public void iconDestory() { Destroy(gameObject); }
}
