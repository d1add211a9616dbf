/*
 * Fetches a settings XML from a server at startup and copies its values into PlayerPrefs, so other
 * code reads them from there. Awake runs LoadingXml, which skips the fetch when the previous one
 * is too recent, then loads the shared XmlDocument and passes control to SetAppliSettings and
 * SetGameSettings. When loading or parsing throws, the matching fallback method logs the error and
 * writes default values, most of them only for keys not yet stored.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Xml;
using System.Globalization;

public class LoadXml : MonoBehaviour {
	/// <summary>
	/// Minute offset added to the current time before it is compared with the last fetch time; the
	/// default -1 blocks a fetch within one minute of the previous one, and any value of zero or
	/// above lets nearly every launch fetch.
	/// </summary>
	public int updateRag = -1;
	/// <summary>
	/// Filled by LoadingXml and read by both Set methods, so they give meaningful results only
	/// after Load has succeeded.
	/// </summary>
	private XmlDocument doc = new XmlDocument();

	void Awake(){
		//設定PlayerPrjbのキーをチェックしロードするかどうかを判断する
		LoadingXml ();
	}

	private void LoadingXml(){
		string XMLFile = "init_and.php";
		
		// The request URL is built from the server base, the file name and a version query.
		string XMLFilePath =PublicMethod.StringBuild(ServerExamination.BaseURL,XMLFile,"?version=","103");

		//更新しなくていいかどうかをチェックcompare==0なら今
		DateTime dtNow =DateTime.Now;
		// The default value lies far in the past, so a first launch always fetches. The stored text
		// is written and read in the invariant culture, so a change of the device locale keeps it readable.
		DateTime dtOld = DateTime.Parse(PlayerPrefs.GetString("getSettingXmlTime", "01/01/2000 00:00:00"), CultureInfo.InvariantCulture);
		// Example with updateRag -1: if the last fetch was 30 seconds ago, now minus 60 seconds is
		// earlier than the stored time, so compare is negative and the method returns; after 90
		// seconds compare is positive and a fetch starts.
		int compare = DateTime.Compare(DateTime.Now.AddMinutes(updateRag), dtOld);

		DebugEx.XMLLog("XMLFilePath------------>" + XMLFilePath);

		if( compare < 0 ){
			//前回アクセスしてからupdateRag 分は通信しない
			DebugEx.XMLLog("LoadXml:dont update");
			return;
		}

//-------------------UPDATE開始--------------------
		DebugEx.XMLLog("LoadXml:start update");

		//Updateしたら時刻を書き換える
		PlayerPrefs.SetString("getSettingXmlTime", dtNow.ToString(CultureInfo.InvariantCulture));

		// An exception from Load, or from the second SetGameSettings call below, reaches the outer
		// catches, which run both fallbacks.
		try{
			doc.Load (XMLFilePath);
			// A failure in the app settings skips the inner game block and fills only the app
			// defaults; the game settings still run after this block.
			try{
				SetAppliSettings();
				// Keys written before a throw keep their new values; the fallback adds only keys
				// that are still absent, plus the fixed keys it always overwrites.
				try{
					SetGameSettings();
				}catch(System.IO.IOException e){
					string ErrText =PublicMethod.StringBuild("GameSetting Err!!!\n",e.Message);
					SetGameSettingsFaild(ErrText);
				}catch( Exception e ){
					string ErrText =PublicMethod.StringBuild("GameSetting Err!!!\n",e.Message);
					SetGameSettingsFaild(ErrText);
				}
			}catch(System.IO.IOException e){
				string ErrText =PublicMethod.StringBuild("AppliSetting Err!!!\n",e.Message);
				SetAppliSettingsFaild(ErrText);
			}catch( Exception e ){
				string ErrText =PublicMethod.StringBuild("AppliSetting Err!!!\n",e.Message);
				SetAppliSettingsFaild(ErrText);
			}
			// Runs whether or not the block above succeeded, so a failure here falls through to
			// LoadFaild.
			SetGameSettings();
		}catch(System.IO.IOException e){
			string ErrText =PublicMethod.StringBuild("LoadXML Err!!!\n",e.Message);
			LoadFaild(ErrText);
		}catch( Exception e ){
			string ErrText =PublicMethod.StringBuild("LoadXML Err!!!\n",e.Message);
			LoadFaild(ErrText);
		}
	}

	//アプリ設定の設定
	private void SetAppliSettings(){
		// Each value is copied under the same key name, except actadrate, which is stored as
		// actadRate; any parse that throws stops the copying at that point.
		string temp;

		temp =doc.StringParse ("settings/adenable");
		PlayerPrefs.SetString ("adenable", temp);

		temp =doc.StringParse ("settings/bannermode");
		PlayerPrefs.SetString ("bannermode", temp);
		
		temp =doc.StringParse ("settings/rectanglemode");
		PlayerPrefs.SetString ("rectanglemode", temp);

		temp =doc.StringParse ("settings/iconadmode");
		PlayerPrefs.SetString ("iconadmode", temp);
		
		temp =doc.StringParse ("settings/wallmode");
		PlayerPrefs.SetString ("wallmode", temp);

		temp =doc.StringParse ("settings/interstitialmode");
		PlayerPrefs.SetString ("interstitialmode", temp);

		int iTemp =doc.IntParse ("settings/actadrate");
		PlayerPrefs.SetInt ("actadRate", iTemp);

		temp =doc.StringParse ("settings/actadpackage");
		PlayerPrefs.SetString ("actadPackage", temp);
	}

	//ゲーム設定の設定
	private void SetGameSettings(){
		string temp;
		int iTemp;
		float fTemp;

		temp =doc.StringParse ("settings/game/reviewurl");
		PlayerPrefs.SetString ("reviewurl", temp);

		temp =doc.StringParse ("settings/game/lineurl");
		PlayerPrefs.SetString ("lineurl", temp);

		iTemp =doc.IntParse ("settings/game/tool_top");
		PlayerPrefs.SetInt ("tool_top", iTemp);

		iTemp =doc.IntParse ("settings/game/tool_bottom");
		PlayerPrefs.SetInt ("tool_bottom", iTemp);


		fTemp =doc.SingleParse ("settings/game/fade_min");
		PlayerPrefs.SetFloat ("fade_min", fTemp);

		fTemp =doc.SingleParse ("settings/game/fade_max");
		PlayerPrefs.SetFloat ("fade_max", fTemp);

		temp = doc.StringParse ("settings/game/clear_mode");
		PlayerPrefs.SetString ("clear_mode", temp);

		temp = doc.StringParse ("settings/game/top_on");
		PlayerPrefs.SetString ("top_on", temp);
		
		temp = doc.StringParse ("settings/game/pr_text_1");
		PlayerPrefs.SetString ("pr_text_1", temp);
		
		temp = doc.StringParse ("settings/game/pr_url_1");
		PlayerPrefs.SetString ("pr_url_1", temp);
		
		temp = doc.StringParse ("settings/game/pr_text_2");
		PlayerPrefs.SetString ("pr_text_2", temp);
		
		temp = doc.StringParse ("settings/game/pr_url_2");
		PlayerPrefs.SetString ("pr_url_2", temp);
		
		temp = doc.StringParse ("settings/game/pr_text_3");
		PlayerPrefs.SetString ("pr_text_3", temp);
		
		temp = doc.StringParse ("settings/game/pr_url_3");
		PlayerPrefs.SetString ("pr_url_3", temp);
	}

	/// <summary>
	/// Passes empty text to both fallbacks so that only this one error is logged.
	/// </summary>
	private void LoadFaild(string err){
		if(!string.IsNullOrEmpty(err)){
			Debug.LogError(err);
		}
		SetAppliSettingsFaild(string.Empty);
		SetGameSettingsFaild(string.Empty);
	}

	private void SetAppliSettingsFaild(string err = ""){
		if(!string.IsNullOrEmpty(err)){
			Debug.LogError(err);
		}
		// Only absent keys get defaults, so values saved by an earlier successful fetch survive a
		// failed one.
		if( ! PlayerPrefs.HasKey ("actadRate") ) {
			PlayerPrefs.SetInt ("actadRate", 0 );
		}
		if( ! PlayerPrefs.HasKey ("adenable") ) {
			PlayerPrefs.SetString ("adenable", "adon" );
		}
		if( ! PlayerPrefs.HasKey ("bannermode") ) {
			PlayerPrefs.SetString ("bannermode", "nend" );
		}
		if( ! PlayerPrefs.HasKey ("rectanglemode") ) {
			PlayerPrefs.SetString ("rectanglemode", "nend" );
		}
		if( ! PlayerPrefs.HasKey ("iconadmode") ) {
			PlayerPrefs.SetString ("iconadmode", "nend" );
		}
		if( ! PlayerPrefs.HasKey ("wallmode") ) {
			PlayerPrefs.SetString ("wallmode", "appp" );
		}
		if( ! PlayerPrefs.HasKey ("interstitialmode") ) {
			PlayerPrefs.SetString ("interstitialmode", "nend" );
		}
		if( ! PlayerPrefs.HasKey ("actadPackage") ) {
			PlayerPrefs.SetString ("actadPackage", "com.app.supp.aaaaaa" );
		}
		if( ! PlayerPrefs.HasKey ("actadRate") ) {
			PlayerPrefs.SetInt ("actadRate",10 );
		}
	}

	
	private void SetGameSettingsFaild(string err = ""){
		if(!string.IsNullOrEmpty(err)){
			Debug.LogError(err);
		}
		string temp = "https://goo.gl/rHvuzf";
		// The two URLs are filled only when absent, while the values after them are overwritten on
		// every call, replacing any fetched tool_top, tool_bottom and top_on.
		if( ! PlayerPrefs.HasKey ("lineurl") ) {
			PlayerPrefs.SetString ("lineurl", temp );
		}
		if( ! PlayerPrefs.HasKey ("reviewurl") ) {
			PlayerPrefs.SetString ("reviewurl", temp );
		}
		
		PlayerPrefs.SetFloat ("toolpos", 3.0f);
		
		PlayerPrefs.SetInt ("tool_top", 0);
		
		PlayerPrefs.SetInt ("tool_bottom", 0);
		
		PlayerPrefs.SetFloat ("fade_time", 2.0f);
		
		PlayerPrefs.SetString ("top_on", "off");
	}
}
