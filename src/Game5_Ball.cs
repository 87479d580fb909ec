/*
 * Destroys the ball one second after it has collided and then slowed below 0.5 units per second.
 */
using UnityEngine;
using System.Collections;

public class Game5_Ball : MonoBehaviour {
	bool hit;
	void Update () {
		if(hit){
			if(rigidbody.velocity.magnitude<0.5){
				StartCoroutine("DestroyGo");
			}
		}
	}
	IEnumerator DestroyGo(){
		yield return new WaitForSeconds(1);
		Destroy(this.gameObject);
	}
	void OnCollisionEnter(Collision collision) {
		hit=true;
	}
}
