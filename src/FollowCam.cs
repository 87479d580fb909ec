using UnityEngine;

public class FollowCam : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the full position with no offset, so the camera sits at the target's pivot.
		transform.position = target.transform.position;
	}
}
