/*
 * Main menu screen controller. Most buttons first stop any pending waitforSound coroutine and then
 * start it by name with a numeric id, so a quick second press cancels the first before its panel
 * change. The coroutine plays a click, waits, and fades using the Fading component on the shared
 * sound controller. It then opens or closes a panel or starts the gameplay scene load. Update
 * copies that load's progress into a fill bar, and Start can jump straight to mission selection
 * when returning from a completed level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MainMenuUiController : MonoBehaviour
{

    public GameObject ExitUI;
    public GameObject SettingsUI;
    public GameObject StoreUI;
    public GameObject popUp;
    public GameObject freeCashUI;
    /// <summary>
    /// Found in Start. Holds the main menu, mission selection and spin panel references used here.
    /// </summary>
    UIHandler uiHandler;
    public GameObject exitBtn;
    public GameObject loadingUI;
    public Image progressBar;
    /// <summary>
    /// Null until the play path starts loading GamePlay. Update polls it while it is non-null.
    /// </summary>
    AsyncOperation ap;
    public GameObject dailyBounos;
    public GameObject moreGames;

    void Start()
    {
        // Looked up before the cameFromLevelCompleted branch below, which needs its panels.
        uiHandler = FindObjectOfType<UIHandler>();
        // The banner is shown on entry, and the play path hides it again before loading GamePlay.
        AdsManager.Instance.ShowBanner();
        // Requires soundController to be assigned on GameController before this scene starts.
        Singleton<GameController>.Instance.soundController.PlayMainMenuMusic();


        // A value of 1 skips the main menu panel, opens mission selection directly and hides the
        // exit button.
        if (Singleton<GameController>.Instance.cameFromLevelCompleted == 1)
        {
            uiHandler.mainMenuPanel.SetActive(false);
            uiHandler.missionSelectionPanel.SetActive(true);
            exitBtn.SetActive(false);
        }
    }

    void Update()
    {
        if (ap != null)
        {
            // fillAmount follows AsyncOperation.progress, a value from 0 to 1.
            progressBar.fillAmount = ap.progress;
        }
    }
    public void Play()
    {
        // StopCoroutine with a string stops only coroutines started with a string, which is why
        // both calls use the name form.
        StopCoroutine("waitforSound");

        // Id 0 is the play path in waitforSound.
        StartCoroutine("waitforSound", 0);
    }

    public void FreeCashPressed()
    {
        // Parented with worldPositionStays false, so the instance keeps its prefab's local layout
        // under StoreUI.
        GameObject freeCash = Instantiate(freeCashUI);
        freeCash.transform.SetParent(StoreUI.gameObject.transform, false);
    }

    public void settingPressed()
    {
        StopCoroutine("waitforSound");
        // Id 8 opens settings, and SettingBackButon sends 10 to close them.
        StartCoroutine("waitforSound", 8);
    }

    public void CrossPressed()
    {
        StopCoroutine("waitforSound");

        // Id 7 opens the exit confirmation, and ExitNoButton sends 11 to close it.
        StartCoroutine("waitforSound", 7);
    }

    public void SpinCrossPressed()
    {
        // Closes the spin panel at once, without the fade and delay used by the coroutine paths.
        uiHandler.backSpin.SetActive(false);
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnHomeButton();
        }
    }

    public void SpinPressed()
    {
        StopCoroutine("waitforSound");

        // Id 1 opens the spin panel after the fade.
        StartCoroutine("waitforSound", 1);
    }

    public void SettingBackButon()
    {
        StopCoroutine("waitforSound");

        StartCoroutine("waitforSound", 10);
    }

    public void ExitYesButton()
    {
        // Quits at once, with no click or fade.
        Application.Quit();
    }

    public void ExitNoButton()
    {
        StopCoroutine("waitforSound");

        StartCoroutine("waitforSound", 11);
    }

    public void ShowDailyBounousButton()
    {
        StopCoroutine("waitforSound");

        // Ids 12 and 13 open and close the daily bonus panel.
        StartCoroutine("waitforSound", 12);
    }

    public void ExitDailyBounousButton()
    {
        StopCoroutine("waitforSound");

        StartCoroutine("waitforSound", 13);
    }

    public void ShowFreeCashButton()
    {
        StopCoroutine("waitforSound");

        // Id 14 starts the free cash video instead of opening a panel.
        StartCoroutine("waitforSound", 14);
    }

    public void ShowMoreGamesButton()
    {
        StopCoroutine("waitforSound");

        // Ids 15 and 16 open and close the more games panel.
        StartCoroutine("waitforSound", 15);
    }

    public void ExitMoreGamesButton()
    {
        StopCoroutine("waitforSound");

        StartCoroutine("waitforSound", 16);
    }


    public void ShareButton()
    {
    }

    /// <summary>
    /// Shared handler for the menu buttons. Each id plays the click and waits 0.2 seconds. Every id
    /// with a case then runs the same fade: enable Fading, reset alpha to 0, wait the time
    /// BeginFade(1) returns, and disable it again before changing the UI. Ids without a case, such
    /// as 2 or 9, stop after the delay.
    /// </summary>
    IEnumerator waitforSound(int id)
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }

        yield return new WaitForSeconds(0.2f);
        switch (id)
        {
            case 0:
                // The level to play comes from the saved GangsterMission counter, not from the
                // level picker.
                Singleton<GameController>.Instance.SelectedLevel = Singleton<GameController>.Instance.GetMission();
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime0 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime0);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

                loadingUI.SetActive(true);
                // Stored in ap so Update can drive the progress bar while the scene loads.
                ap = SceneManager.LoadSceneAsync("GamePlay");
                // The ad calls run only when an AdsManager instance exists, and the scene load has
                // already started by then.
                if (AdsManager.Instance != null)
                {
                    AdsManager.Instance.OnHomeButton();
                    AdsManager.Instance.HideBanner();
                }
                break;
            case 1:

                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime2 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime2);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;



                // Shows the spin panel, which SpinCrossPressed hides again.
                uiHandler.backSpin.SetActive(true);


                break;

            case 7:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime3 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime3);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;


                ExitUI.SetActive(true);
                if (AdsManager.Instance != null)
                {
                    // Ad hooks run after the panel is shown, and only when an AdsManager exists.
                    AdsManager.Instance.OnExitScreen();
                }
                break;
            case 8:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime4 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime4);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

                SettingsUI.SetActive(true);
                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnSettingsScreen();
                }
                break;
            case 10:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime10 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime10);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                // Ids 10 to 16 play a second click after the fade, on top of the one at the start.
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }
                SettingsUI.SetActive(false);

                break;
            case 11:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime11 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime11);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }
                ExitUI.SetActive(false);
                break;
            case 12:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime12 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime12);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }
                dailyBounos.SetActive(true);
                break;
            case 13:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime13 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime13);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }
                dailyBounos.SetActive(false);
                break;
            case 14:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime14 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime14);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }
                // Looks up the scene's TopBarUI at this moment and asks it to play a video.
                FindObjectOfType<TopBarUI>().WatchVideo();
                break;
            case 15:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime15 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime15);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }


                // The panel is made visible both by activating it and by restoring its
                // CanvasGroup, since id 16 hides it only through the CanvasGroup.
                moreGames.SetActive(true);
                CanvasGroup cg = moreGames.GetComponent<CanvasGroup>();
                // If there is no CanvasGroup, the panel is only activated.
                if (cg)
                {
                    cg.alpha = 1;
                    cg.interactable = true;
                    cg.blocksRaycasts = true;
                }

                if (AdsManager.Instance)
                {
                    AdsManager.Instance.OnMoreGames();
                }

                break;
            case 16:
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0.0f;
                float fadeTime16 = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
                yield return new WaitForSeconds(fadeTime16);
                Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
                if (Singleton<GameController>.Instance.soundController != null)
                {
                    Singleton<GameController>.Instance.soundController.ButtonClick();
                }

                // The panel stays active. Zero alpha with interactable and blocksRaycasts turned
                // off makes it invisible and lets clicks pass through to the menu underneath.
                CanvasGroup cg2 = moreGames.GetComponent<CanvasGroup>();
                if (cg2)
                {
                    cg2.alpha = 0;
                    cg2.interactable = false;
                    cg2.blocksRaycasts = false;

                }


                // An interstitial is requested each time the more games panel closes.
                AdsManager.Instance.ShowChartBoost_Interstitial();
                break;
        }
    }
}
