using UnityEngine;

/// <summary>
/// Holds no logic. Nothing shown here reads StageNo or calls HintView.
/// </summary>
public class HintBtn : MonoBehaviour
{
    public int StageNo;

	// Use this for initialization
	void Start () {
	}
	
	private void HintView(){
	}

}
