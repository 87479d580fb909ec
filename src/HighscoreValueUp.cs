using UnityEngine;
using System.Collections;

public class HighscoreValueUp : MonoBehaviour {

	public Color initialColor;
	public int bonus = 15;
	public int score;
	public Vector3 maxScale = new Vector3(1.5f,1.5f,1.5f);
	public Vector3 initialScale;
	public float scaleDuration = 1.5f;
	public float valueTime = 0.6f;
	public UILabel scoreDisplay;
	public bool scaleGo;
	public GameObject scaleGameObject;
	public string defaultText = "High Score: ";
	
	
	public bool test;
	
	void Awake () {
		// Scale GO
		if(scaleGo == false)
		{
			scaleGameObject = scoreDisplay.gameObject;
		}
		
		initialScale = scaleGameObject.transform.localScale;
	}
	
	
	void Start () {
		scoreDisplay.text = defaultText + score;
		
		
		// TEST script
		if (test)
		{
			StartCoroutine(Test());
		}
	}
	
	
	// Send level highscore to this method
	public void UpdateScoreUp (int value) {
		// Stop possible active
		iTween.Stop(gameObject);
		
		// Update the label
	
		iTween.ValueTo(gameObject, iTween.Hash("from", score, "to", value, "time", valueTime, "onUpdate", "UpdateScoreDisplay"));
		// score jumps to the target at once while the label catches up, so a second call counts
		// from the new value.
		score = value;
		

		// Reset scale
		scaleGameObject.transform.localScale = initialScale;


		// Scale up and down to make it look cool
		iTween.ScaleFrom(scaleGameObject, maxScale, scaleDuration);
	}

	
	void OnMouseDown () {
		// Stop possible active
		iTween.Stop(gameObject);
		
		// Update the label
	
		iTween.ValueTo(gameObject, iTween.Hash("from", score, "to", score+bonus, "time", 0.6, "onUpdate", "UpdateScoreDisplay"));
		score += bonus;
		

		// Reset scale
		scaleGameObject.transform.localScale = initialScale;


		// Scale up and down to make it look cool
		iTween.ScaleFrom(scaleGameObject, new Vector3(1.5f,1.5f,1.5f), 1.5f);
	}

	/// <summary>
	/// iTween calls this by name every frame with the interpolated value, a float.
	/// </summary>
	void UpdateScoreDisplay (float newScore) {
		scoreDisplay.text = defaultText + (int)newScore;
	}
	
	
	
	
	IEnumerator Test () {	
		yield return new WaitForSeconds(3);
		
		// Needs an object named "HighscoreValueUp"; repeats every 5 seconds.
		GameObject.Find("HighscoreValueUp").SendMessage("UpdateScoreUp", score+bonus);
		
		yield return new WaitForSeconds(2);
		
		StartCoroutine(Test());
	}
}
