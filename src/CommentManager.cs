using UnityEngine;
using GameExtension;

/// <summary>
/// 画面を右から左へ流れるコメント。オブジェクト名 "Comment_Manager" に付ける
/// (CommentData が終わった時にここへ Finished を送る)。
/// </summary>
public class CommentManager : MonoBehaviour {

	[SerializeField]
	private Comments stage, common;

	// CommentData(UILabel と TweenPosition 入り)のプレハブ
	[SerializeField]
	private GameObject prefab;

	// 流れ始める右端と、重ならないように縦に並べる段
	private const float START_X = 600f;
	private const float TOP_Y = 300f;
	private const float LANE_HEIGHT = 100f;
	private const int LANE_NUM = 4;
	private int lane;

	// num: 呼び出し元のステージ番号(ステージ固有は 0)
	public void Create( string name, int num, string mode ){
		Comments table = mode == "stage" ? stage : common;
		Comments.Data data = table.Datas.Find( d => d.Name == name );
		if( data == null ) return;

		foreach( CommentParameter param in data.Param ){
			GameObject obj = (GameObject)Instantiate( prefab );
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3( START_X, TOP_Y - lane * LANE_HEIGHT, 0 );
			lane = ( lane + 1 ) % LANE_NUM;

			CommentData comment = obj.GetComponent<CommentData>();
			comment.SetParameter( param );
			comment.TweenPlay();
		}
	}

	// 流れ終わったコメントを消す
	public void Finished( CommentData data ){
		Destroy( data.gameObject );
	}
}
