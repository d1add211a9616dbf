/*
 * Opens outside pages from menu buttons: the store review page, a prefilled bug-report mail, and
 * the "Asobi" page. Start reads the store URL from preferences and builds the escaped mail
 * subject. Each Pre method sets AdManager.IsExclusion when ads are on, and only then opens its
 * link.
 */
using UnityEngine;

public class Review : MonoBehaviour {

	public string email = "None";
	public string subject;
	
	private string StorURL;
    private string AsobiURL;
	
	private int ReviewDispNum;
	
	void Start ()
	{
		ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);
        StorURL = PlayerPrefs.GetString("reviewurl", "http://review.example/app");
		email = "support@mail.example";
        subject = "生放送：不具合報告";

        // EscapeURL turns spaces into "+", which a mailto subject does not read as a space, so
        // each one is replaced with "%20".
        subject = WWW.EscapeURL(subject).Replace("+", "%20");
        subject += ("ver103");
        AsobiURL = "http://apps.example/more";
	}
	public void PreReview()
	{
        if (AdManager.IsAd)
        {
            AdManager.IsExclusion = true;
        }
        AudioController.Play("btn_menu");
        ReviewAction("Review");
	}
	
    public void PreReport()
    {
        if (AdManager.IsAd)
        {
            AdManager.IsExclusion = true;
        }
        AudioController.Play("btn_menu");
        ReviewAction("Report");
    }

    public void PreAsobi()
    {
        if (AdManager.IsAd)
        {
            AdManager.IsExclusion = true;
        }
        ReviewAction("Asobi");
    }
	private void ReviewAction(string menu)
	{
        switch (menu)
        {
            case "Review":
                {
                    // The first review tap stores ReviewFin as 1, and every tap opens the store
                    // URL.
                    if (PlayerPrefs.GetInt("ReviewFin") != 1)
                    {
                        PlayerPrefs.SetInt("ReviewFin", 1);
                        Application.OpenURL(StorURL);
                    }
                    else if (PlayerPrefs.GetInt("ReviewFin") == 1)
                    {
                        Application.OpenURL(StorURL);
                    }
                }
                break;
            case "Report":
                {
                    Application.OpenURL("mailto:" + email + "?subject=" + subject);
                }
                break;
            case "Asobi":
                {
                    Application.OpenURL(AsobiURL);
                }
                break;
            default:
                break;
        }
    }
}
