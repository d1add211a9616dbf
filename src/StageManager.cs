/*
 * Carries the current stage number across scene loads and handles saving progress and scene
 * changes. StageSave stores the stage, a per-stage key and a clear marker. It raises MyScore only
 * when MyScore is missing or lower. SceneMove maps codes 1 to 5 to retry, next stage, stage
 * select, result and title; other codes load nothing.
 */
using UnityEngine;
public class StageManager : MonoBehaviour {
	public int StageNo;
	public bool TitleSetFlg;
	public bool SelectStageSetFlg;
	GameObject AdIcon1;
	GameObject AdIcon2;
	GameObject AdEscapeIcon;

    AdWebViewMenu HintObj;
AdManager AM;
	// Use this for initialization
	void Awake () {
		// The whole Master object persists; StageMove removes it.
		DontDestroyOnLoad(this);
		// The scene name must be two characters followed by an integer; "st07" gives 7, and
		// anything else makes int.Parse throw.
		StageNo=int.Parse(Application.loadedLevelName.Substring(2));
		Debug.Log("StageNo==="+StageNo);
	}

	void Start () {
	}

	void StageSave () {
		PlayerPrefs.SetInt("StageNo",StageNo);
		PlayerPrefs.SetInt("StageNo"+StageNo,StageNo);
		if(!PlayerPrefs.HasKey("MyScore") || StageNo>PlayerPrefs.GetInt("MyScore")){
				PlayerPrefs.SetInt("MyScore",StageNo);
		}
		Debug.Log("StageNo"+StageNo);
		PlayerPrefs.SetString("ClearStage"+StageNo,"Clear");
		Debug.Log("StageNo"+StageNo+"ClearStage"+PlayerPrefs.GetString("ClearStage"+StageNo));
	}

	void SceneMove(int ClearNum){
		if(ClearNum==1)
		{
			// Numbers below 10 get a leading zero, so 7 reloads st07 and 12 reloads st12.
			if(StageNo<10)
			{
				Application.LoadLevel("st0"+StageNo);
			}else{
				Application.LoadLevel("st"+StageNo);
			}
		}
		if(ClearNum==2)
		{
			// Stage 25 leads to HappyEnd; otherwise the next number is padded, so 8 goes to st09
			// and 9 to st10.
			if(StageNo==25){
				Application.LoadLevel("HappyEnd");

			}
			else if(StageNo<9)
			{
				Application.LoadLevel("st0"+(StageNo+1));
			}else{
				Application.LoadLevel("st"+(StageNo+1));
			}
		}
		if(ClearNum==3)
		{
			Application.LoadLevel("StageSelect");
		}
		if(ClearNum==4)
		{
			Application.LoadLevel("Result");
		}
		if(ClearNum==5)
		{
			Application.LoadLevel("Title");
		}
	}

	void TitleSet(){
		TitleSetFlg=true;
	}

	void StageSelectSet(){
		SelectStageSetFlg=true;
	}

	void StageMove(string which){
		// Whatever which holds, this only destroys the GameObject.
		Destroy(gameObject);
	}
}
