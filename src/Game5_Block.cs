using UnityEngine;
using System.Collections;

/// <summary>
/// Each hit at or above set speeds costs hp; at zero or below the block awards its score and is
/// removed.
/// </summary>
public class Game5_Block : MonoBehaviour
{
	// Block add score on destroy
	public int score;
	
	public Texture2D[] tex;
	
	public int hp = 3;
	
	public GameObject mesh;
	
	public string playerName = "GameManager";
	
	private GameObject player;
	
	public AudioClip audioCollision;
	
	private void Start()
	{
		player = GameObject.Find(playerName);
	}
	
	// Called when the GameObject collides with anything
	private void OnCollisionEnter (Collision collision)
	{
		// A broken block has given its score and waits for its removal
		if (hp <= 0)
			return;
		
		// Damage based on impact velocity
		if (collision.relativeVelocity.magnitude > 22f)
		{		
			// Checked fastest first, so a 25 hit costs 3 hp, not 1. Hits at 5 or slower do no
			// damage.
			hp -= 3;
			audio.clip = audioCollision;
			audio.Play();
		}
		else
		if (collision.relativeVelocity.magnitude > 15f)
		{		
			hp -= 2;
			audio.clip = audioCollision;
			audio.Play();
		} 
		else
		if (collision.relativeVelocity.magnitude > 5f)
		{		
			hp -= 1;
			audio.clip = audioCollision;
			audio.Play();
		}
		
		// Switch textures
		if (hp == 2)
		{	
			// tex needs at least two entries.
			mesh.renderer.material.mainTexture = tex[0];
		}
		else
		if (hp == 1)
		{	
			mesh.renderer.material.mainTexture = tex[1];
		}
		else
		if (hp <= 0)
		{	
			mesh.renderer.material.mainTexture = tex[1];		
			
			// Add score
			player.GetComponent<Game5_Player>().AddScore(score);		
			
			// Started by name, so StopCoroutine("DestroyGO") can cancel it.
			StartCoroutine("DestroyGO");
		}
	}
	
	IEnumerator DestroyGO ()
	{
		// Wait a little before destroying this GO
		yield return new WaitForSeconds (0.1f);
		Destroy(this.gameObject);
	}
}
