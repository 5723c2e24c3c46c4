/*
 * Chooses at startup whether to run the tutorial or a mission level, and turns the matching scene
 * objects on and off. The choice is based on the stored "MyTutorial" preference. A mission's
 * levels each have a root object plus an object group to show and one to hide. Mission and level
 * numbers come from GameController, which counts from 1, unless Test is set or no GameController
 * exists, in which case the inspector values are used.
 */
using UnityEngine;

[System.Serializable]
public class Mission
{
   
    public string Name;
    public GameObject MissionGame;
    public GameObject ActiveObjects;
    public GameObject DeactiveObjects;
    
    public Level[] Levels;

}

[System.Serializable]
public class Level
{
    public string Name;
    public GameObject LevelGame;
    public GameObject ActiveObjects;
    public GameObject DeactiveObjects;
    
}
public class MissionHandler : MonoBehaviour {
    public bool Test = false;
    [Header("\tGame Progression")]
    public int MissionNo;
    public int LevelNo;
    public Mission[] Missions;
    public bool Tutorial=false;
    public GameObject TutorialLevel;
    void Awake () {
        // On the first launch the key is missing: it is created as "None" and the tutorial runs.
        if(!PlayerPrefs.HasKey("MyTutorial")) {
            PlayerPrefs.SetString("MyTutorial", "None");
            Tutorial = true;
        }

        // "Done" turns the tutorial off even if the inspector enabled it; any other stored value
        // keeps the inspector setting.
        if(PlayerPrefs.GetString("MyTutorial")=="Done")
            Tutorial = false;

        if (Tutorial) {
            ActiveTutorial();
        }
        else {
            if(Singleton<GameController>.Instance && !Test) {
                // GameController counts from 1, so mission 2 becomes index 1.
                MissionNo = Singleton<GameController>.Instance.SelectedMission-1;
                LevelNo = Singleton<GameController>.Instance.SelectedLevel-1;
            }
            ActivatMission(MissionNo, LevelNo);
        }
    }

    void ActiveTutorial() {
        UIManager manager = FindObjectOfType<UIManager>();
        manager.openTutorialStep(0);
        // setTutorial must come before SetActive so that the level's Awake already sees the
        // tutorial flag.
        TutorialLevel.GetComponent<LevelProperties>().setTutorial(true);
        TutorialLevel.SetActive(true);
    }

    /// <summary>
    /// In the selected mission, only level lvl is shown. DeactiveObjects is switched off for every
    /// level of that mission either way. Other missions are hidden along with their groups, but
    /// their levels are left as they were.
    /// </summary>
    void ActivatMission(int msn, int lvl)
    {
        print("Mission NO : " + MissionNo + " Level NO: " + LevelNo);
        for (int i = 0; i < Missions.Length; i++)
        {
            if(i == msn)
            {
                for (int j = 0; j < Missions[i].Levels.Length; j++)
                {
                   
                    if(j == lvl)
                    {
                        // The mission root is turned on only when lvl matches one of its levels.
                        Missions[i].MissionGame.SetActive(true);
                         Missions[i].Levels[j].LevelGame.SetActive(true);
                          Missions[i].Levels[j].ActiveObjects.SetActive(true);
                          Missions[i].Levels[j].DeactiveObjects.SetActive(false);
                    }
                    else
                    {
                        Missions[i].Levels[j].LevelGame.SetActive(false);
                         Missions[i].Levels[j].ActiveObjects.SetActive(false);
                          Missions[i].Levels[j].DeactiveObjects.SetActive(false);
                    }
                }
            }
            else
            {
                  Missions[i].MissionGame.SetActive(false);
                Missions[i].ActiveObjects.SetActive(false);
                Missions[i].DeactiveObjects.SetActive(false);
            }
        }
    }

    void Update() {
    }
}
