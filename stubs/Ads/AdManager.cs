// Plain stand-in for the ad service manager (no real ads): ads are off unless a caller turns them
// on; it keeps which banners are shown.
using System.Collections.Generic;

public class AdManager : Singleton<AdManager>
{
	public static bool IsAd;
	public static bool IsExclusion;
	public readonly HashSet<string> Banners = new HashSet<string>();	// names of the banners shown
	public bool RectangleShown;											// the rectangle ad (a host shows it)

	public void BannerShow(string name) { Banners.Add(name); }
	public void BannerHide(string name) { Banners.Remove(name); }
	public void RectangleHide(string name) { RectangleShown = false; }
}
