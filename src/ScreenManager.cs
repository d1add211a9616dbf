using UnityEngine;

/// <summary>
/// 7つの部屋 Bg01..Bg07 の切り替え。今の部屋だけ表示し、番号は StageStat.Stage に残す。
/// </summary>
public class ScreenManager : MonoBehaviour {

	// 添字 = StageStat.Stage.Bg01..Bg07
	[SerializeField]
	private GameObject[] bg;

	private int now = StageStat.Stage.Bg01;

	public void LeftMove(){
		Move( ( now + StageStat.Stage.MaxNum - 1 ) % StageStat.Stage.MaxNum );
	}

	public void RightMove(){
		Move( ( now + 1 ) % StageStat.Stage.MaxNum );
	}

	// "Bg03" など部屋の名前で飛ぶ
	public void StageWarp( string name ){
		Move( System.Array.FindIndex( bg, room => room.name == name ) );
	}

	private void Move( int index ){
		now = index;
		for( int i = 0; i < bg.Length; i++ ){
			bg[i].SetActive( i == now );
		}
		StageStat.Stage.SetStageState( now );
	}
}
