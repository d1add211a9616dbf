// Plain stand-in for the walkthrough-collection ad panel (no real ads): shown only when ads are on
// and PlayerPrefs "actadRate" > 0; Display and Close switch its GameObject.
using UnityEngine;

public class ActPackage : MonoBehaviour
{
	public bool EnableDisplay() { return AdManager.IsAd && PlayerPrefs.GetInt("actadRate") > 0; }
	public void Display() { gameObject.SetActive(true); }
	public void Close() { gameObject.SetActive(false); }
}
