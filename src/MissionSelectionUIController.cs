/*
 * Mission and level picker. It highlights the chosen mission and lets arrow buttons step through
 * that mission's levels with wrap-around. It shows each level's target count, and swaps the next
 * button for a lock button when the shown level is past the unlocked count. Choices are written to
 * GameController's SelectedMission and SelectedLevel, and Continue or Home fade into another panel
 * through a coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionSelectionUIController : MonoBehaviour
{
    public Color[] missionhover_color;
    public GameObject[] missionLock_Img;
    public GameObject[] mission_Img;
    UIHandler uiHandler;

    [HideInInspector]
    public int ArrowCounter = 1;
    public int TotalNoOfLevel = 10;
    public Text totalLevel_txt;
    public Text Msg;
    public int totalMissions;
    /// <summary>
    /// Indexed by ArrowCounter - 1, so it needs at least TotalNoOfLevel entries.
    /// </summary>
    public int[] NoOfTargetToKill;
    public AudioClip clickClip;
    public GameObject nextBtn;
    public GameObject lockBtn;

    void Awake()
    {
    }

    void Start()
    {
        // Opens on the highest unlocked level of the current mission and selects it.
        ArrowCounter = Singleton<GameController>.Instance.GetUnlockLevels();
        Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;
        uiHandler = FindObjectOfType<UIHandler>();
        LevelUI();
        LevelUnlockUI();
        ShowPressedState(Singleton<GameController>.Instance.SelectedMission);

    }

    void InitMission()
    {
        
    }

    public void MissionUI()
    {
		
    }

    public void MissionClicked(int missionNumber)
    {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        print("Mission No : " + missionNumber);
        // Changing mission keeps ArrowCounter but switches the unlock key that GetUnlockLevels
        // reads, so the lock state is recomputed for the new mission.
        Singleton<GameController>.Instance.SelectedMission = missionNumber;
        ShowPressedState(missionNumber);
        LevelUI();
        LevelUnlockUI();
    }

    void ShowPressedState(int missionNum)
    {
        for (int i = 0; i < mission_Img.Length; i++)
        {
            // Resets every mission to the normal colour at index 0, then paints only the chosen
            // one with index 1. missionNum is 1-based.
            mission_Img[i].GetComponent<Image>().color = missionhover_color[0];
        }
        mission_Img[missionNum - 1].GetComponent<Image>().color = missionhover_color[1];
    }

    IEnumerator waitforSound(int id)
    {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }

        yield return new WaitForSeconds(0.05f);
        switch (id)
        {
            // Id 1 only unloads assets after the click, while ids 2 and 3 fade first and then
            // switch panels.
            case 1:
                Resources.UnloadUnusedAssets();
                break;
            case 2:

                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

                // Continue shows vehicle selection and swaps the back buttons, so back now leads
                // from the vehicle screen.
                uiHandler.vehicleSelectionPanel.SetActive(true);
                uiHandler.missionSelectionPanel.SetActive(false);
                uiHandler.backMissionSelectionBtn.SetActive(false);
                uiHandler.backVehicleScreenBtn.SetActive(true);
                Resources.UnloadUnusedAssets();
                break;
            case 3:

                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime1 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime1);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

                // Home returns to the main menu panel and restores the exit button in place of the
                // mission back button.
                uiHandler.mainMenuPanel.SetActive(true);
                uiHandler.missionSelectionPanel.SetActive(false);
                uiHandler.backMissionSelectionBtn.SetActive(false);
                uiHandler.backExitBtn.SetActive(true);

                Resources.UnloadUnusedAssets();
                break;
        }
    }
    

    public void LeftArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // Wraps below 1. At 1 the counter jumps to TotalNoOfLevel + 1, so the decrement lands on
        // the last level, for example 11 then 10.
        if (ArrowCounter == 1)
            ArrowCounter = TotalNoOfLevel + 1;
        ArrowCounter--;
        LevelUI();
        LevelUnlockUI();
        // SelectedLevel follows the arrows even onto a locked level, and LevelUnlockUI then hides
        // the next button.
        Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;
    }

    public void RightArrowPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // Wraps past the end. At 10 of 10 the counter becomes 0, and the increment gives 1.
        if (ArrowCounter == TotalNoOfLevel)
            ArrowCounter = 0;
        ArrowCounter++;
        LevelUI();
        LevelUnlockUI();
        Singleton<GameController>.Instance.SelectedLevel = ArrowCounter;
    }

    void LevelUnlockUI()
    {
        // For example, with 4 unlocked, levels 1 to 4 show the next button and levels 5 to 10 show
        // the lock button.
        if (ArrowCounter > Singleton<GameController>.Instance.GetUnlockLevels())
        {
            nextBtn.SetActive(false);
            lockBtn.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(true);
            lockBtn.SetActive(false);
        }
        print("total level unlock " + Singleton<GameController>.Instance.GetUnlockLevels());
        print("Arrow Counter " + ArrowCounter);
    }

    void LevelUI()
    {
        totalLevel_txt.text = ArrowCounter + "/" + TotalNoOfLevel;
        Msg.text = "Apprehend the fleeing suspects before time runs out \n Suspects: " + NoOfTargetToKill[ArrowCounter - 1];
    }

    public void homePressed()
    {
        StartCoroutine(waitforSound(3));
    }

    public void ContinuePressed()
    {
       
        StartCoroutine(waitforSound(2));
    }
}
