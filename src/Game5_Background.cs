using UnityEngine;

public class Game5_Background : MonoBehaviour {
	// Scroll main texture based on time
	public float scrollSpeed = 0.5f;
	
	void Update() {
		// Offset grows without bound; with speed 0.5, after 10 seconds it is 5, one texture width
		// per 2 seconds.
		float offset = Time.time * scrollSpeed;
		renderer.material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
