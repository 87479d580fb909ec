using UnityEngine;

/*
I want to keep track of highscore on a per level basis and give 1,2 or 3 stars for reaching set score.

I want to be able to keep track of a total highscore from all completed levels.

I want to keep track of the name of the player, so that I can have several players on the same machine that
all have the own highscore achievements, or load levels for different players.
*/

public class HighscoreManager : MonoBehaviour {
	
	[System.Serializable]
	public class Highscore
	{
		public int levelIdx;
		public string levelName = string.Empty;
		
		public int highScore;
		public int bestScore;
		public int stars;
		
		public UILabel scoreLabel;
		public UILabel starsLabel;
		public UILabel bestScoreLabel;
		
		public GameObject star1;
		public GameObject star2;
		public GameObject star3;
	}
	
	
	
	// Inspector settings
	public UILabel highscoreLabel;
	public UILabel bestScoreLabel;
	
	public UILabel bestScoreTotalLabel;
	public UILabel highScoreTotalLabel;
	
	
	
	public string playerName = "guest";
	public string currentLevelName = string.Empty;
	
	
	public int highScore = 0;
	public int bestScore = 0;
	public int stars = 0;
	
	public int highScoreTotal = 0;
	public int bestScoreTotal = 0;
	public int starsTotal = 0;
	
	// Savename for PlayerPrefs
	public string highScoreSavename = "highscore";
	public string bestScoreSavename = "bestscore";
	public string starsScoreSavename = "stars";
	public string postfixTotal = "total";
	public string prefixLevel = "Level";
	
	// In scene labels
	public string starsScoreLabelName = "StarsScoreLabel";
	public string starGameObjectName = "Star";
	public string scoreLabelName = "ScoreLabel";
	public string bestScoreLabelName = "BestScoreLabel";
	
	// Array highscore settings
	public Highscore[] highscoreList;
	public string[] highscoreSaveList;
	
	public int lenAutoArray = 3;
	public bool autoSetup = true;
	
	public string saveName = string.Empty;
	
	// Should you override the levelname
	public bool overrideLevelName;
	
	private string printText;
	
	void Awake()
	{
		int c = 0;
		int n = 0;
		
		// Get the level name of the level currently loaded
		if(overrideLevelName == false)
		{
			// When overridden, the Inspector value stays; it must match a level name in the list
			// for saves and loads to share keys.
			currentLevelName = Application.loadedLevelName;
		}
		
		// Create saveName for active level
		saveName = playerName + "_" + currentLevelName;
		// The level's saved best score, so UpdateHighscores writes it back and not zero
		bestScore = PlayerPrefs.GetInt(saveName + "_" + bestScoreSavename);
		
		// Autosetup highscoreArray
		// Just like we are assuming 3 levels to use, we are setting up the highscoreList as a 3 length array
		if (autoSetup)
		{		
			// Replaces any Inspector list. Levels are numbered from 1 with two digits:
			// lenAutoArray 3 gives Level01, Level02, Level03.
			highscoreList = new Highscore[lenAutoArray];
			
			// The new array holds only nulls; the loop just counts and fills slot c.
			foreach (Highscore score in highscoreList)
			{
				n = c+1;
				Highscore h = new Highscore();
				h.levelIdx = n;
				h.levelName = prefixLevel + n.ToString("00");
				highscoreList[c] = h;
				c++;
			}
		}
		
		// Load last save
		highscoreSaveList = new string[highscoreList.Length];
		
		c = 0;
		n = 0;

		foreach (Highscore score in highscoreList)
		{
			n = c+1;
			// Key is player plus level, e.g. "guest_Level01"; saveName is built the same way, so
			// UpdateHighscores writes keys this loop reads.
			highscoreSaveList[c] = playerName + "_" + score.levelName;
			
			// Load level highscore values
			score.highScore 	= PlayerPrefs.GetInt(highscoreSaveList[c] + "_" + highScoreSavename);
			// GetInt returns 0 for a missing key, so a new player starts at zero.
			score.bestScore 	= PlayerPrefs.GetInt(highscoreSaveList[c] + "_" + bestScoreSavename);
			score.stars 		= PlayerPrefs.GetInt(highscoreSaveList[c] + "_" + starsScoreSavename);
			
			
			Print("Awake highscoreSaveList - highScore: " + highscoreSaveList[c] + "_" + highScoreSavename + " = " + score.highScore);
			Print("Awake highscoreSaveList - bestScore: " + highscoreSaveList[c] + "_" + bestScoreSavename + " = " + score.bestScore);
			Print("Awake highscoreSaveList - stars: " + highscoreSaveList[c] + "_" + starsScoreSavename + " = " + score.stars);
			
			
			// Update level labels
			GameObject go = GameObject.Find(scoreLabelName+n);
			GameObject starScoreGO = GameObject.Find(starsScoreLabelName+n);
			GameObject bestScoreGO = GameObject.Find(bestScoreLabelName+n);

			if (go)
			{
				UILabel scoreLabel = go.GetComponent<UILabel>();
				
				// Update level highscore (scoreLabel) values
				scoreLabel.text = score.highScore + "";
				highscoreList[c].scoreLabel = scoreLabel;
				
				if (score.stars >= 1)
				{
					// Star objects are named like "Star1_2" (level 1, second star) and must exist
					// whenever the score label does.
					string starName = starGameObjectName+n+"_"+1;
					UITexture star = GameObject.Find(starName).GetComponent<UITexture>();
					star.enabled = true;
				}
				
				if (score.stars >= 2)
				{
					string starName = starGameObjectName+n+"_"+2;
					UITexture star = GameObject.Find(starName).GetComponent<UITexture>();
					star.enabled = true;
				}
				
				if (score.stars == 3)
				{
					string starName = starGameObjectName+n+"_"+3;
					UITexture star = GameObject.Find(starName).GetComponent<UITexture>();
					star.enabled = true;
				}
				
			}
			
			
			// Update level stars (starsLabel) values
			if (starScoreGO)
			{
				UILabel starsLabel = starScoreGO.GetComponent<UILabel>();
				starsLabel.text = score.stars + "";	
				highscoreList[c].starsLabel = starsLabel;
			}
			
			// Update level best score (bestScoreGO) values
			if (bestScoreGO)
			{
				UILabel bestScoreLabelLB = bestScoreGO.GetComponent<UILabel>();
				bestScoreLabelLB.text = score.bestScore + "";
				highscoreList[c].bestScoreLabel = bestScoreLabelLB;
			}
			
			
			c++;		// Increment array step
		}
		
		// Get total highscore INT
		highScoreTotal 		= PlayerPrefs.GetInt(playerName + "_" + highScoreSavename + "_" + postfixTotal);
		bestScoreTotal 		= PlayerPrefs.GetInt(playerName + "_" + bestScoreSavename + "_" + postfixTotal);
		starsTotal 			= PlayerPrefs.GetInt(playerName + "_" + starsScoreSavename + "_" + postfixTotal);
		
		Print("Awake - highScore TOTAL: " + playerName + "_" + highScoreSavename + "_" + postfixTotal + " = " + highScoreTotal);
		Print("Awake - bestScore TOTAL: " + playerName + "_" + bestScoreSavename + "_" + postfixTotal + " = " + bestScoreTotal);
		Print("Awake - stars TOTAL: " + playerName + "_" + starsScoreSavename + "_" + postfixTotal + " = " + starsTotal);
		
		
		// Get total highscore label
		if (highScoreTotalLabel)
		{ 			
			highScoreTotalLabel.text = highScoreTotal+"";
		}
		
		
		// Update best score total label
		if (bestScoreTotalLabel)
		{		
			bestScoreTotalLabel.text = bestScoreTotal+"";
		}
	}
	
	// Update existing saved highscores (callable from level complete - load level)
	public void UpdateHighscores(int scoreVal, int starsVal)
	{	
		// Set highscore
		highScore 	= scoreVal;
		stars 		= starsVal;
		
		// Save highscores
		PlayerPrefs.SetInt(saveName + "_" + highScoreSavename, highScore);
		// bestScore is the saved one loaded in Awake, or what AddBestScore set.
		PlayerPrefs.SetInt(saveName + "_" + bestScoreSavename, bestScore);
		PlayerPrefs.SetInt(saveName + "_" + starsScoreSavename, stars);
		
		Print("UpdateHighscores - highScore: " + saveName + "_" + highScoreSavename + " = " + highScore);
		Print("UpdateHighscores - bestScore: " + saveName + "_" + bestScoreSavename + " = " + bestScore);
		Print("UpdateHighscores - stars: " + saveName + "_" + starsScoreSavename + " = " + stars);
		
		
		// Totals are the sum of every level's values, this level's new ones included.
		highScoreTotal = bestScoreTotal = starsTotal = 0;
		foreach (Highscore score in highscoreList)
		{
			if (score.levelName == currentLevelName)
			{
				score.highScore = highScore;
				score.bestScore = bestScore;
				score.stars = stars;
			}
			highScoreTotal 	+= score.highScore;
			bestScoreTotal 	+= score.bestScore;
			starsTotal 		+= score.stars;	
		}
		
		PlayerPrefs.SetInt(playerName + "_" + highScoreSavename + "_" + postfixTotal, highScoreTotal);
		PlayerPrefs.SetInt(playerName + "_" + bestScoreSavename + "_" + postfixTotal, bestScoreTotal);
		PlayerPrefs.SetInt(playerName + "_" + starsScoreSavename + "_" + postfixTotal, starsTotal);
		
		Print("UpdateHighscores - highScore TOTAL: " + playerName + "_" + highScoreSavename + "_" + postfixTotal + " = " + highScoreTotal);
		Print("UpdateHighscores - bestScore TOTAL: " + playerName + "_" + bestScoreSavename + "_" + postfixTotal + " = " + bestScoreTotal);
		Print("UpdateHighscores - stars TOTAL: " + playerName + "_" + starsScoreSavename + "_" + postfixTotal + " = " + starsTotal);
		
		PrintOut();
	}
	
	
	// Add bestScore to save based on failing
	public void AddBestScore()
	{			
		// Save bestScore
		bestScore = highScore;
		// Copies highScore, which only UpdateHighscores sets, so call that first.
		PlayerPrefs.SetInt(saveName + "_" + bestScoreSavename, bestScore);
		
		Print("AddBestScore - bestScore: " + saveName + "_" + bestScoreSavename + " = " + bestScore);
	}
	void Update () {
	
	}
	
	void Print(string text)
	{
		// Lines are buffered and logged as one entry by PrintOut.
		printText = printText + text + "\n\n";
	}
	
	void PrintOut()
	{
		print(printText);
	}
}
