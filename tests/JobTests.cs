using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job as the host joins it: objects, fields, frames and messages on the engine stand-in
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so Reset runs before every test and no object,
	/// time, input, save or level list carries over.
	/// </summary>
	public JobTests () { Engine.Reset(); }

	[Fact]
	public void ControllerReadoutShowsTheLastMatchingInputAndKeepsIt ()
	{
		// The engine's GetAxis throws for an axis missing from Input.axes, and Reset has emptied
		// it.
		foreach (string axis in new[] { "Vertical", "Horizontal", "Vertical2", "Horizontal2" })
			Input.axes[axis] = 0;
		ControllerTest readout = Add<ControllerTest>("ControllerTest");
		TextWriter stdout = Console.Out;
		StringWriter screen = new StringWriter();
		// GUI.Label writes to standard output, so its lines are captured here; the finally
		// restores the console even when a frame throws.
		Console.SetOut(screen);
		try
		{
			// Escape and Vertical2 at -1 are held for the first frame only. The second frame has
			// nothing pressed, yet the readout must still show Vertical2 -1.
			Input.keys.Add(KeyCode.Escape);
			Input.axes["Vertical2"] = -1;
			Frames(1);
			Input.keys.Clear();
			Input.axes["Vertical2"] = 0;
			Frames(1);
		}
		finally { Console.SetOut(stdout); }
		Assert.Equal("Vertical2 -1", readout.text);
		// GUI.Label writes a line only when it differs from the last one written, so this text is
		// printed once however many frames show it.
		Assert.Contains("label at (10, 10): Vertical2 -1", screen.ToString());
	}

	[Fact]
	public void CameraTakesItsTargetsPosition ()
	{
		FollowCam cam = Add<FollowCam>("Camera");
		cam.target = new GameObject("Ball");
		cam.target.transform.position = new Vector3(3, 4, 5);
		Frames(1);
		Assert.Equal(new Vector3(3, 4, 5), cam.transform.position);
	}

	[Fact]
	public void BackgroundScrollsWithTime ()
	{
		Renderer renderer = Add<Game5_Background>("Background").gameObject.AddComponent<Renderer>();
		// Four frames of 0.5 s make 2 s, and the offset must have reached (1, 0) by then.
		Frames(4, 0.5f);
		Assert.Equal(new Vector2(1, 0), renderer.material.mainTextureOffset);
	}

	[Fact]
	public void SpentBallIsGoneOneSecondAfterSettlingWhileOthersStay ()
	{
		// Spent is hit while moving at 0.2 and Fast at 3; Unhit is never hit. The collisions come
		// before any frame has run.
		GameObject spent = Ball("Spent", 0.2f), fast = Ball("Fast", 3), unhit = Ball("Unhit", 0);
		spent.SendMessage("OnCollisionEnter", Hit(1));
		fast.SendMessage("OnCollisionEnter", Hit(1));
		// Four frames of 0.25 s reach 1.0 s, when Spent must still exist. The fifth, at 1.25 s,
		// must have destroyed it while the other two remain.
		Frames(4, 0.25f);
		Assert.True(spent);
		Frames(1, 0.25f);
		// Assert.False on a GameObject goes through Object's bool operator, which turns false once
		// the engine has destroyed the object.
		Assert.False(spent);
		Assert.True(fast);
		Assert.True(unhit);
	}

	[Fact]
	public void BlockLosesHpByHitSpeedAndScoresWhenBroken ()
	{
		Game5_Player player = Add<Game5_Player>("GameManager");
		Game5_Block block = Block(50);
		// A frame runs first so the block's script has had Awake and Start.
		Frames(1);
		block.gameObject.SendMessage("OnCollisionEnter", Hit(6));
		// The first hit at speed 6 must leave hp 2, show the first texture and play the collision
		// clip.
		Assert.Equal(2, block.hp);
		Assert.Same(block.tex[0], block.mesh.renderer.material.mainTexture);
		Assert.True(block.audio.isPlaying);
		Assert.Same(block.audioCollision, block.audio.clip);
		block.gameObject.SendMessage("OnCollisionEnter", Hit(6));
		Assert.Same(block.tex[1], block.mesh.renderer.material.mainTexture);
		block.gameObject.SendMessage("OnCollisionEnter", Hit(16));
		block.gameObject.SendMessage("OnCollisionEnter", Hit(6));
		// After the four hits the player holds the block's score of 50. The object itself must
		// last until the frame ends, because Destroy acts only then.
		Assert.Equal(50, player.score);
		Assert.True(block.gameObject);
		Frames(1);
		Assert.False(block.gameObject);
	}

	[Fact]
	public void HitsAtFiveOrSlowerCostNothingAndA25HitCostsThree ()
	{
		Add<Game5_Player>("GameManager");
		Game5_Block block = Block(10);
		Frames(1);
		block.gameObject.SendMessage("OnCollisionEnter", Hit(5));
		// A hit at 5 must leave hp at 3 and play nothing. With hp then set to 4, a hit at 25 must
		// leave 1, a cost of 3.
		Assert.Equal(3, block.hp);
		Assert.False(block.audio.isPlaying);
		block.hp = 4;
		block.gameObject.SendMessage("OnCollisionEnter", Hit(25));
		Assert.Equal(1, block.hp);
	}

	[Fact]
	public void NumberRisesAndIsGoneAfterItsTime ()
	{
		Game5_Number number = Add<Game5_Number>("Number");
		number.speed = 2;
		number.destroyTime = 1;
		// Four frames of 0.25 s make 1 s, so at speed 2 the number has risen to y 2. The fifth
		// frame passes destroyTime 1, and the number is gone.
		Frames(4, 0.25f);
		Assert.Equal(new Vector3(0, 2, 0), number.transform.position);
		Frames(1, 0.25f);
		Assert.False(number.gameObject);
	}

	[Fact]
	public void HighscoresLoadIntoLabelsAndStarsAndSaveForTheLevel ()
	{
		// Saves are keyed as player, level and field joined by underscores, plus
		// player_highscore_total for the total.
		PlayerPrefs.SetInt("ann_Level02_highscore", 120);
		PlayerPrefs.SetInt("ann_Level02_bestscore", 90);
		PlayerPrefs.SetInt("ann_Level02_stars", 2);
		PlayerPrefs.SetInt("ann_highscore_total", 120);
		PlayerPrefs.SetInt("ann_Level01_bestscore", 250);
		Labels();
		HighscoreManager manager = Manager("ann", "Level01");
		Frames(1);
		// The labels show Level02's saves, and its stars value of 2 lights the first two of its
		// three star textures.
		Assert.Equal(new[] { "120", "2", "90", "120" }, new[] { Text("ScoreLabel2"), Text("StarsScoreLabel2"), Text("BestScoreLabel2"), Text("HighScoreTotalLabel") });
		Assert.Equal(new[] { true, true, false }, new[] { Star("2_1"), Star("2_2"), Star("2_3") });
		// UpdateHighscores must leave Level01's best at 250. After AddBestScore, Level01 holds
		// high score 300, 3 stars and best 300, and the total is 420: Level01's 300 plus Level02's
		// 120.
		manager.UpdateHighscores(300, 3);
		Assert.Equal(250, PlayerPrefs.GetInt("ann_Level01_bestscore"));
		manager.AddBestScore();
		Assert.Equal(300, PlayerPrefs.GetInt("ann_Level01_highscore"));
		Assert.Equal(3, PlayerPrefs.GetInt("ann_Level01_stars"));
		Assert.Equal(300, PlayerPrefs.GetInt("ann_Level01_bestscore"));
		Assert.Equal(420, PlayerPrefs.GetInt("ann_highscore_total"));
	}

	[Fact]
	public void PlayerWithNoSavesReadsZeroAndNoStars ()
	{
		// Another player's saves must not show. bob reads 0 everywhere, since GetInt gives 0 for a
		// missing key, and no star is lit.
		PlayerPrefs.SetInt("ann_Level01_highscore", 500);
		PlayerPrefs.SetInt("ann_Level01_stars", 3);
		Labels();
		Manager("bob", "Levels");
		Frames(1);
		Assert.Equal(new[] { "0", "0", "0" }, new[] { Text("ScoreLabel1"), Text("StarsScoreLabel1"), Text("HighScoreTotalLabel") });
		Assert.False(Star("1_1"));
	}

	[Fact]
	public void TotalsAreTheSumOfTheLevelsAfterEachSave ()
	{
		// Level02 is saved twice at 200, yet the totals must be 300 = 100 + 200 and 2 stars = 1 +
		// 1, so saving a level again replaces its share rather than adding to it.
		foreach (string level in new[] { "Level01", "Level02", "Level02" })
		{
			HighscoreManager manager = Manager("guest", level);
			Frames(1);
			manager.UpdateHighscores(level == "Level01" ? 100 : 200, 1);
		}
		Assert.Equal(300, PlayerPrefs.GetInt("guest_highscore_total"));
		Assert.Equal(2, PlayerPrefs.GetInt("guest_stars_total"));
	}

	[Fact]
	public void ScoreCounterCountsUpPopsAndAddsTheBonusOnClick ()
	{
		// valueTime 0.5 and scaleDuration 1 set how long the count and the scale take; one frame
		// runs before the count starts.
		HighscoreValueUp counter = Counter();
		Frames(1, 0.25f);
		counter.UpdateScoreUp(100);
		// The scale jumps to maxScale at once and must be back to (1, 1, 1) a second later.
		Assert.Equal(counter.maxScale, counter.scaleGameObject.transform.localScale);
		Frames(1, 0.25f);
		// At 0.25 s into a 0.5 s count from 0 to 100 the label shows 50, and after three more
		// frames it shows 100.
		Assert.Equal("High Score: 50", counter.scoreDisplay.text);
		Frames(3, 0.25f);
		Assert.Equal("High Score: 100", counter.scoreDisplay.text);
		Assert.Equal(new Vector3(1, 1, 1), counter.scaleGameObject.transform.localScale);
		counter.gameObject.SendMessage("OnMouseDown");
		Frames(3, 0.25f);
		// The click must raise the shown score by 15.
		Assert.Equal("High Score: 115", counter.scoreDisplay.text);
	}

	[Fact]
	public void CounterInTestModeGetsTheBonusEveryFiveSecondsAfterThree ()
	{
		HighscoreValueUp counter = Counter();
		counter.test = true;
		// Twelve frames of 0.25 s reach 3.0 s with no bonus, and the thirteenth, at 3.25 s, adds
		// 15. Nineteen more reach 8.0 s with no change, and the next, at 8.25 s, adds the second
		// 15.
		Frames(12, 0.25f);
		Assert.Equal(0, counter.score);
		Frames(1, 0.25f);
		Assert.Equal(15, counter.score);
		Frames(19, 0.25f);
		Assert.Equal(15, counter.score);
		Frames(1, 0.25f);
		Assert.Equal(30, counter.score);
	}

	[Fact]
	public void ButtonsLoadLevelsByBuildOrderAndName ()
	{
		// Each load destroys the old Buttons and the hook builds a new one, so Buttons() finds a
		// fresh object before every call. From Level01 the expected order is: Next and Reload give
		// Level02 twice, then Levels, then the Bonus name set as levelLoadName, then the three
		// level buttons.
		List<string> loaded = Build("Levels", "Level01", "Level02", "Level03", "Bonus");
		Application.LoadLevel("Level01");
		Buttons().Next();
		Buttons().Reload();
		Buttons().Levels();
		Buttons().LevelLoad();
		Buttons().Level03();
		Buttons().Level02();
		Buttons().Level01();
		Assert.Equal(new[] { "Level01", "Level02", "Level02", "Levels", "Bonus", "Level03", "Level02", "Level01" }, loaded);
	}

	[Fact]
	public void NextOnTheLastLevelLoadsNothing ()
	{
		// Level01 is the last of only two levels.
		List<string> loaded = Build("Levels", "Level01");
		Application.LoadLevel("Level01");
		Buttons().Next();
		Assert.Equal(new[] { "Level01" }, loaded);
		Assert.Equal("Level01", Application.loadedLevelName);
	}

	static T Add<T> (string name) where T : Component, new() { return new GameObject(name).AddComponent<T>(); }

	/// <summary>
	/// The default step of 0.1 s is the same one the example host uses.
	/// </summary>
	static void Frames (int count, float dt = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(dt);
	}

	static Collision Hit (float speed) { return new Collision { relativeVelocity = new Vector3(speed, 0, 0) }; }

	static GameObject Ball (string name, float speed)
	{
		GameObject ball = Add<Game5_Ball>(name).gameObject;
		ball.AddComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
		return ball;
	}

	static Game5_Block Block (int score)
	{
		Game5_Block block = Add<Game5_Block>("Block");
		block.score = score;
		block.tex = new[] { new Texture2D(), new Texture2D() };
		block.audioCollision = new AudioClip();
		block.gameObject.AddComponent<AudioSource>();
		block.mesh = Add<Renderer>("Mesh").gameObject;
		return block;
	}

	/// <summary>
	/// overrideLevelName with currentLevelName picks the level without loading one. The ?. leaves
	/// the total label null when Labels has not built it, as in the totals test.
	/// </summary>
	static HighscoreManager Manager (string player, string level)
	{
		HighscoreManager manager = Add<HighscoreManager>("HighscoreManager");
		manager.playerName = player;
		manager.overrideLevelName = true;
		manager.currentLevelName = level;
		manager.highScoreTotalLabel = GameObject.Find("HighScoreTotalLabel")?.GetComponent<UILabel>();
		return manager;
	}

	// The level-select scene's labels and disabled star textures
	static void Labels ()
	{
		Add<UILabel>("HighScoreTotalLabel");
		for (int n = 1; n <= 3; n++)
		{
			foreach (string label in new[] { "ScoreLabel", "StarsScoreLabel", "BestScoreLabel" })
				Add<UILabel>(label + n);
			for (int s = 1; s <= 3; s++)
				Add<UITexture>("Star" + n + "_" + s).enabled = false;
		}
	}

	static string Text (string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	static bool Star (string index) { return GameObject.Find("Star" + index).GetComponent<UITexture>().enabled; }

	static HighscoreValueUp Counter ()
	{
		HighscoreValueUp counter = Add<HighscoreValueUp>("HighscoreValueUp");
		counter.scoreDisplay = Add<UILabel>("ScoreDisplay");
		counter.valueTime = 0.5f;
		counter.scaleDuration = 1;
		return counter;
	}

	// Sets the build's levels; each load builds the level-complete buttons and is recorded
	static List<string> Build (params string[] levels)
	{
		List<string> loaded = new List<string>();
		Application.levels = levels;
		// The hook runs inside each LoadLevel after the old objects are gone, so a single live
		// Buttons object exists after every load.
		Application.onLevelLoaded = level => {
			loaded.Add(level);
			Add<LevelCompleteMenuButtons>("Buttons").levelLoadName = "Bonus";
		};
		return loaded;
	}

	static LevelCompleteMenuButtons Buttons () { return GameObject.Find("Buttons").GetComponent<LevelCompleteMenuButtons>(); }
}
