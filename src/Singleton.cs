using UnityEngine;

/// <summary>
/// シーン上の T を一つだけ探して使い回す。見つからない時(破棄済みを含む)は null。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T instance;

	public static T Instance {
		get {
			// 破棄されたものは Object の == で null 扱いになるので探し直す
			if( instance == null ){
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
