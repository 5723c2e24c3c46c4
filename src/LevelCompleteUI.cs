/*
 * Level-complete screen. On start it restores time and shows stars, kills, cash and score from the
 * level's counters. It saves cash and score through Constants, then unlocks the next level or,
 * after level 10, the next mission. NextLevel moves on by reloading the scene, and the loading
 * button returns home after a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleteUI : BaseUI
{
	public GameObject ref_loading;

	private UIManager uiManager;

	public Text totalKills;

	public Text totalCash;

	public Text totalScore;

	/// <summary>
	/// Starts from the Inspector value, and showStar adds to it.
	/// </summary>
	public int totalStars;

    public int kills;

    public int cash;

    public int score;

	public Image[] stars;

	// Calculate total stars
	private void showStar()
	{
		// One star for each of the five counters above zero, so up to five stars are added; stars
		// needs an image for every star counted.
		if (Singleton<GameController>.Instance.currentLevelController.civilianKilled > 0)
		{
			this.totalStars++;
		}
		if (Singleton<GameController>.Instance.currentLevelController.gangsterKilled > 0)
		{
			this.totalStars++;
		}
		if (Singleton<GameController>.Instance.currentLevelController.policeManKilled > 0)
		{
			this.totalStars++;
		}
		if (Singleton<GameController>.Instance.currentLevelController.terroristKilled > 0)
		{
			this.totalStars++;
		}
		if (Singleton<GameController>.Instance.currentLevelController.snatchCarCount > 0)
		{
			this.totalStars++;
		}
		for (int i = 0; i < this.totalStars; i++)
		{
			this.stars[i].gameObject.SetActive(true);
		}
	}

	// Calculate total Kills, Cash and Scored
	private void Kills_Cash_Score()
	{
		// Kills add up four kill counters; car snatches count toward stars only.
		this.kills = Singleton<GameController>.Instance.currentLevelController.civilianKilled + Singleton<GameController>.Instance.currentLevelController.gangsterKilled + Singleton<GameController>.Instance.currentLevelController.policeManKilled + Singleton<GameController>.Instance.currentLevelController.terroristKilled; 
		
		this.totalKills.text = this.kills.ToString();

		// Total Cash Earned
		this.cash = kills * 10 + this.uiManager.TotalCashEarn+200;    
		// For example, 3 kills and 150 picked up give 30 + 150 + 200 = 380 cash and a score of
		// 3800, and only 230 goes to SetTotalCash.
		this.totalCash.text = this.cash.ToString();

		// Calculate Total Score
		this.score = this.cash*10;
		this.totalScore.text = this.score.ToString();

		// Pickups were credited as they were collected.
		Constants.SetTotalCash(this.cash - this.uiManager.TotalCashEarn);
		Constants.SetTotalScore(this.score);
	}

	// Show stars, cash and score
	public void ShowAwards()
	{
		this.showStar();
		this.Kills_Cash_Score();
	}

	private void Start()
	{
		// Time may still be stopped from a pause, so it is set back to normal first.
		Time.timeScale = 1f;
		this.uiManager = FindObjectOfType<UIManager>();
		this.ShowAwards();
		// Unlocking happens when this screen opens, whether or not the player presses Next.
		this.SetUnlockMissionAndLevel();

		if (!Constants.isMusicOn())
		{
			base.GetComponent<AudioSource>().Stop();
		}
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.StopMusic();
		}
	}

	public void showLoadingScreen()
	{
		Time.timeScale = 1f;
        ref_loading.SetActive(true);
        base.Invoke("goToHome", 1f);
	}

	private void goToHome()
	{
		base.Home();
	}

	/// <summary>
	/// Adds newScore to the total stored under player_score, starting from 0 when the key is
	/// absent.
	/// </summary>
	private void SetPlayerScore(int newScore)
	{
		int playerScore = PlayerPrefs.GetInt("player_score", 0);
		PlayerPrefs.SetInt("player_score", playerScore + newScore);
	}

	private void Update()
	{
	}

	// Start the next level
	public void NextLevel()
	{   
		if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
        // The level only advances when the MyTutorial preference is not None; the ad call below
        // runs either way.
        if (PlayerPrefs.GetString("MyTutorial") != "None")
        {   
            // Below level 10 the level number goes up and the current scene reloads with it; at
            // level 10 the next mission is unlocked instead.
            if (Singleton<GameController>.Instance.SelectedLevel < 10)
            {
                Singleton<GameController>.Instance.SelectedLevel++;

                Time.timeScale = 1f;
                Application.LoadLevel(Application.loadedLevel);

            }
            else
            {
                Time.timeScale = 1f;
                Singleton<GameController>.Instance.MissionUnLock();
            }
        }

		if (AdsManager.Instance != null)
		{
			AdsManager.Instance.OnHomeButton();
		}
	}

	// Manage level of locking to reach next mission
	private void SetUnlockMissionAndLevel()
	{
		if (Singleton<GameController>.Instance.SelectedLevel < 10)
		{
			Singleton<GameController>.Instance.SetUnlockLevels();
		}
		else
		{
			Singleton<GameController>.Instance.MissionUnLock();
		}
	}
}
