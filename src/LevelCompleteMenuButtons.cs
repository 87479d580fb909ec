using UnityEngine;

public class LevelCompleteMenuButtons : MonoBehaviour {

	public string levelLoadName = string.Empty;
	public string levelsSceneName = "Levels";

	/// <summary>
	/// Uses build order, so the last scene in the build has no next.
	/// </summary>
	public void Next ()
	{
		// Loads current level + 1
		Application.LoadLevel(Application.loadedLevel+1);
	}
	
	public void Levels ()
	{
		// Load a level select scene
		Application.LoadLevel(levelsSceneName);
	}

	public void Reload ()
	{
		// Reload the current level
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void LevelLoad ()
	{
		// Load a custom level
		Application.LoadLevel(levelLoadName);
	}
	
	public void Level01 ()
	{
		// Names must match scenes added to the build.
		Application.LoadLevel("Level01");
	}
	
	public void Level02 ()
	{
		Application.LoadLevel("Level02");
	}
	
	public void Level03 ()
	{
		Application.LoadLevel("Level03");
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
