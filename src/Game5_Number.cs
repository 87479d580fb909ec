using UnityEngine;
using System.Collections;

public class Game5_Number : MonoBehaviour {
	public float speed;
	public float destroyTime;
	// Use this for initialization
	void Start () {
		// Lifetime is fixed at spawn: destroyTime is read when the wait begins.
		StartCoroutine ("DestroyGO");
	}
	
	// Update is called once per frame
	void Update () {
		// Smoothed delta keeps the rise steady despite frame spikes; speed is units per second
		// upward in local space.
		transform.Translate (Vector3.up*speed*Time.smoothDeltaTime);
	}
	IEnumerator DestroyGO(){
		yield return new WaitForSeconds(destroyTime);
		Destroy(this.gameObject);
	}
}
