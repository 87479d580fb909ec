using UnityEngine;

/// <summary>
/// Has no behaviour yet; attaching it changes nothing in the scene.
/// </summary>
public class LevelsController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
