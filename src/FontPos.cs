using UnityEngine;

/// <summary>
/// An empty behaviour: Start and Update do nothing, so attaching it has no effect.
/// </summary>
public class FontPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
