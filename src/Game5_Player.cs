using UnityEngine;

public class Game5_Player : MonoBehaviour {
	public int score;
	
	// Called by a Game5_Block when it breaks
	public void AddScore (int value) {
		score += value;
	}
}
