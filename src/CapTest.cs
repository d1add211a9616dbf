/*
 * Saves a screenshot as a PNG file inside the application's data folder.
 */
using UnityEngine;

public class CapTest : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	void ScreenShot ()
	{
			Application.CaptureScreenshot(Application.dataPath+"/screenshotz.png");	
	}
	
}
