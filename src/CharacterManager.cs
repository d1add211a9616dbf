using UnityEngine;

/// <summary>
/// セリフの話し手と顔の表示。
/// </summary>
public class CharacterManager : MonoBehaviour {

	[SerializeField]
	private UISprite speaker;

	[SerializeField]
	private UISprite face;

	// chara: TextSetting の Character 名, pos: Left / Right / Center
	public void CharaOn( string chara, string pos ){
		speaker.spriteName = "chara_" + chara;
		Vector3 vec = speaker.transform.localPosition;
		vec.x = pos == "Left" ? -300 : pos == "Right" ? 300 : 0;
		speaker.transform.localPosition = vec;
		speaker.SetActive( true );
	}

	public void CharaFaceChange( string face_name ){
		face.spriteName = face_name;
	}
}
