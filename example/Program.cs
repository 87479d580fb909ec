// The start: plays the host's part that Unity plays. For each level it loads it builds the objects
// the scene would hold, with the scripts of src/ on them and their fields set as an Inspector
// would, then runs frames, delivers input, collisions and clicks, and prints what a player sees.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	static void Main ()
	{
		foreach (string axis in new[] { "Vertical", "Horizontal", "Vertical2", "Horizontal2" })
			Input.axes[axis] = 0;
		// LoadLevel by name uses the index in this array, so the select scene is loadedLevel 0 and
		// the three levels are 1 to 3.
		Application.levels = new[] { "Levels", "Level01", "Level02", "Level03" };
		// LoadLevel first destroys every live object and then calls this hook with the level's
		// name, so without it each loaded level would be empty.
		Application.onLevelLoaded = Build;
		Application.LoadLevel("Levels");
		// Scripts get Awake, Start and Update only inside Engine.Frame, so one frame must run
		// before the labels are read.
		Frames(1);
		ShowLevels();
		// The button method is called directly, as a click would call it; the load happens inside
		// the call, and the next frame starts the new level's scripts.
		Get<LevelCompleteMenuButtons>("Level01Button").Level01();
		Frames(1);

		// A ball flies with the camera on it while the background scrolls and a number rises
		GameObject ball = GameObject.Find("Ball2");
		Rigidbody body = ball.GetComponent<Rigidbody>();
		body.velocity = new Vector3(20, 5, 0);
		for (int i = 0; i < 4; i++)
		{
			ball.transform.position = ball.transform.position + body.velocity * 0.1f;
			Frames(1);
			Console.WriteLine("t " + Time.time + ": ball " + ball.transform.position + ", camera " + Get<Transform>("Camera").position
				+ ", background offset " + GameObject.Find("Background").renderer.material.mainTextureOffset + ", number " + Where("Number"));
		}

		// Ball1 hits the blocks, then rolls out slowly
		Hit("Block1", 25);
		// Block1 takes one hit and Block2 three hits at rising speeds, with no frame between them.
		Hit("Block2", 4);
		Hit("Block2", 10);
		Hit("Block2", 16);
		// Only the Rigidbody gets the slow speed; the collision message carries a zero relative
		// velocity.
		GameObject.Find("Ball1").GetComponent<Rigidbody>().velocity = new Vector3(0.3f, 0, 0);
		GameObject.Find("Ball1").SendMessage("OnCollisionEnter", new Collision());
		Frames(1);
		Console.WriteLine("Block1 " + Where("Block1") + ", Block2 " + Where("Block2") + ", number " + Where("Number"));
		// Counting the frame above, ten frames of 0.1 s have passed since Ball1's collision at the
		// next print, and eleven at the print after it.
		Frames(9);
		Console.WriteLine("t " + Time.time + ": Ball1 " + Where("Ball1") + ", number " + Where("Number"));
		Frames(1);
		Console.WriteLine("t " + Time.time + ": Ball1 " + Where("Ball1") + ", Ball2 " + Where("Ball2"));

		// The score counter counts up to the player's score, then is clicked
		int score = Get<Game5_Player>("GameManager").score;
		Get<HighscoreValueUp>("HighscoreValueUp").UpdateScoreUp(score);
		Count();
		// There is no mouse, so the click is sent as the OnMouseDown message to the counter's
		// scripts, and Count then runs another fifteen frames.
		GameObject.Find("HighscoreValueUp").SendMessage("OnMouseDown");
		Count();

		// The controller: Escape with the stick pushed, then nothing pressed
		Input.keys.Add(KeyCode.Escape);
		Input.axes["Horizontal"] = 0.5f;
		Frames(1);
		Input.keys.Clear();
		Input.axes["Horizontal"] = 0;
		Frames(1);
		Console.WriteLine("nothing pressed, readout: " + Get<ControllerTest>("ControllerTest").text);

		// Level complete with two stars
		HighscoreManager manager = Get<HighscoreManager>("HighscoreManager");
		manager.UpdateHighscores(score, 2);
		manager.AddBestScore();
		// Each button loads at once and rebuilds the level's objects, so LevelCompleteButtons is
		// looked up again by name before every call.
		Get<LevelCompleteMenuButtons>("LevelCompleteButtons").Next();
		Frames(1);
		Get<LevelCompleteMenuButtons>("LevelCompleteButtons").Reload();
		Frames(1);
		Get<LevelCompleteMenuButtons>("LevelCompleteButtons").Levels();
		Frames(1);
		// PlayerPrefs stay in memory across loads, because a load destroys only objects, so the
		// select scene can show what was saved above.
		ShowLevels();
	}

	/// <summary>
	/// Called by Application.LoadLevel once the old objects are gone. Each object is created under
	/// the name that Main later finds it by, and Find returns the first live object with that name.
	/// </summary>
	static void Build (string level)
	{
		Console.WriteLine("== loaded level " + Application.loadedLevel + ": " + level);
		if (level == "Levels")
		{
			HighscoreManager manager = Add<HighscoreManager>("HighscoreManager");
			manager.highScoreTotalLabel = Add<UILabel>("HighScoreTotalLabel");
			manager.bestScoreTotalLabel = Add<UILabel>("BestScoreTotalLabel");
			for (int n = 1; n <= 3; n++)
			{
				// These labels and stars are set on no field. They exist under the names
				// ShowLevels looks up, and the stars start disabled so that only the ones a script
				// enables count as lit.
				Add<UILabel>("ScoreLabel" + n);
				Add<UILabel>("StarsScoreLabel" + n);
				Add<UILabel>("BestScoreLabel" + n);
				for (int s = 1; s <= 3; s++)
					Add<UITexture>("Star" + n + "_" + s).enabled = false;
			}
			Add<LevelCompleteMenuButtons>("Level01Button");
			return;
		}
		Add<Game5_Player>("GameManager");
		Add<Game5_Background>("Background").gameObject.AddComponent<Renderer>();
		Texture2D[] tex = { new Texture2D { name = "cracked" }, new Texture2D { name = "broken" } };
		for (int i = 1; i <= 2; i++)
		{
			Add<Game5_Ball>("Ball" + i).gameObject.AddComponent<Rigidbody>();
			Game5_Block block = Add<Game5_Block>("Block" + i);
			// Block1 scores 100 and Block2 scores 200; both share the two textures, whose names
			// Hit prints.
			block.score = 100 * i;
			block.tex = tex;
			block.audioCollision = new AudioClip { name = "crash" };
			block.gameObject.AddComponent<AudioSource>();
			// The block's mesh is a separate object, and its Renderer holds the texture that Hit
			// reads.
			block.mesh = Add<Renderer>("Block" + i + "Mesh").gameObject;
		}
		// Ball2 already exists from the loop above; if the camera were built earlier, its target
		// would be null.
		Add<FollowCam>("Camera").target = GameObject.Find("Ball2");
		Game5_Number number = Add<Game5_Number>("Number");
		number.speed = 2;
		number.destroyTime = 1.5f;
		HighscoreValueUp counter = Add<HighscoreValueUp>("HighscoreValueUp");
		counter.scoreDisplay = Add<UILabel>("ScoreDisplay");
		counter.scaleGameObject = counter.scoreDisplay.gameObject;
		Add<ControllerTest>("ControllerTest");
		Add<HighscoreManager>("HighscoreManager");
		Add<LevelCompleteMenuButtons>("LevelCompleteButtons");
	}

	static void Hit (string name, float speed)
	{
		GameObject go = GameObject.Find(name);
		// The block is read right after the message with no frame between, and Destroy takes
		// effect only at the end of a frame, so a block that has just broken is still found here.
		go.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(speed, 0, 0) });
		Game5_Block block = go.GetComponent<Game5_Block>();
		AudioSource audio = go.GetComponent<AudioSource>();
		Texture texture = block.mesh.renderer.material.mainTexture;
		// A null texture tests false through Object's bool operator and prints as "whole".
		Console.WriteLine(name + " hit at " + speed + ": hp " + block.hp + ", texture " + (texture ? texture.name : "whole")
			+ ", sound " + (audio.isPlaying ? audio.clip.name : "none") + ", score " + Get<Game5_Player>("GameManager").score);
	}

	static void Count ()
	{
		for (int i = 0; i < 5; i++)
		{
			Frames(3);
			Console.WriteLine(Get<UILabel>("ScoreDisplay").text + ", scale " + GameObject.Find("ScoreDisplay").transform.localScale);
		}
	}

	static void ShowLevels ()
	{
		for (int n = 1; n <= 3; n++)
			Console.WriteLine("Level0" + n + ": score " + Get<UILabel>("ScoreLabel" + n).text + ", stars " + Get<UILabel>("StarsScoreLabel" + n).text
				+ ", best " + Get<UILabel>("BestScoreLabel" + n).text + ", stars lit " + Enumerable.Range(1, 3).Count(s => Get<UITexture>("Star" + n + "_" + s).enabled));
		Console.WriteLine("total " + Get<UILabel>("HighScoreTotalLabel").text + ", best total " + Get<UILabel>("BestScoreTotalLabel").text);
	}

	static string Where (string name)
	{
		GameObject go = GameObject.Find(name);
		// A destroyed object leaves the live list at the end of its frame, so Find then gives null
		// and this prints "gone".
		return go ? go.transform.position.ToString() : "gone";
	}

	/// <summary>
	/// The new object joins the live list at once, so Find sees it before any frame, but its
	/// scripts start only on the next frame.
	/// </summary>
	static T Add<T> (string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	static T Get<T> (string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(0.1f);
	}
}
