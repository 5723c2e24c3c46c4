/*
 * Singleton that holds the current vehicle, mission and level choices and the scene controller
 * references, and saves mission and level unlock progress in PlayerPrefs.
 */
using UnityEngine;

public class GameController : Singleton<GameController>
{
    public int SelectedVehicle;
    public SoundController soundController;
    [HideInInspector] public PlayerInputCtrl _playerController;
    [HideInInspector] public PlayerCtrl playerController;
    [HideInInspector] public KS_Controller myController;
    [HideInInspector] public LevelController currentLevelController;
    public bool isGameCompleted;
    public int SelectedMission = 1;
    public int SelectedLevel = 1;
    public int cameFromLevelCompleted;

	void Awake ()
	{
	}
	public void MissionUnLock()
	{
	
		if(GameController.Instance.SelectedMission==1)
			PlayerPrefs.SetInt("Mission_1", 0);
		if(GameController.Instance.SelectedMission==2)
			PlayerPrefs.SetInt("Mission_2", 0);
	}

	public int GetUnlockLevels()
	{
		// Progress is kept per mission under a key such as "2_" for mission 2, and defaults to 1
		// unlocked level.
		int res = PlayerPrefs.GetInt (SelectedMission + "_", 1);
		print ("levels unlock :" + res);
		return res;
        
	}
	public void SetUnlockLevels()
	{
		// Progress advances only when the highest unlocked level is finished. With 3 unlocked,
		// clearing level 3 stores 4, replaying level 2 changes nothing, and the count stops at 10.
		if (SelectedLevel == GetUnlockLevels ()) 
		{
			int temp = GetUnlockLevels ();

			if (temp != 10)
			{
				temp++;
			    PlayerPrefs.SetInt (SelectedMission + "_", temp);
				print ("Total Levels Unlock = " + GetUnlockLevels ());
			}
		}
	}

	public int GetMission()
	{
        int res = PlayerPrefs.GetInt("GangsterMission", 1);
        return res;
	}
	public void SetMission()
	{
        int temp = GetMission();
        temp++;

        // Wraps back to 1 once past the length of myController.gameLevels, so myController must be
        // assigned before this runs.
        if (temp > myController.gameLevels.Length) temp = 1;
        PlayerPrefs.SetInt("GangsterMission", temp);
    }
}
