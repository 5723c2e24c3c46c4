/*
 * Xunit tests that drive the game's menu controllers by calling their button handlers directly.
 * They check the results through PlayerPrefs keys, active panels, top-bar cash text and the loaded
 * scene name. Most tests set any PlayerPrefs they need before StartGame, find controllers with
 * FindObjectOfType, call a handler, then advance with Engine.Run or Engine.Frame before asserting.
 * State is shared through PlayerPrefs and the GameController and AdsManager singletons. The last
 * few tests build their scenes by hand with Engine.Build and Scenes.Make instead of StartGame.
 * MenuFaultTests covers limits such as wrap-around, the unlock cap, too little cash and the
 * once-a-day spin.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    /// <summary>
    /// Presses settings and lets 1.2 seconds of engine time pass before reading the options
    /// controller, so callers see the settled panel rather than one still opening.
    /// </summary>
    static OptionsUIController OpenSettings(MainMenuUiController menu)
    {
        menu.settingPressed();
        Engine.Run(1.2f);
        return menu.SettingsUI.GetComponent<OptionsUIController>();
    }

    [Fact]
    public void MusicAndSoundSwitchesInSettings()
    {
        StartGame();
        MainMenuUiController menu = Object.FindObjectOfType<MainMenuUiController>();
        AudioSource audio = GameController.Instance.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        OptionsUIController options = OpenSettings(menu);
        // The music pref is a mute flag: 1 means off, shown with sprite index 1 and the menu
        // AudioSource stopped, and a second click restores 0 and playback.
        options.MusicClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Same(options.onOffSprite[1], options.Music.sprite);
        Assert.False(audio.isPlaying);
        options.MusicClicked();
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(audio.isPlaying);
        options.SoundClicked();
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Same(options.onOffSprite[1], options.Sound.sprite);
        // Counting clips played before closing lets the final assert show that no click sound
        // plays once sound is switched off.
        int played = audio.played.Count;
        options.BackPressed();
        menu.CrossPressed();
        Engine.Run(1.1f);
        Assert.Equal(played, audio.played.Count);
        Assert.False(menu.SettingsUI.activeSelf);
    }

    [Fact]
    public void CarControlArrowsStoreTheMode()
    {
        // Pref value 1 is the tilt mode and 0 the button mode, as the label asserts below show.
        PlayerPrefs.SetInt("WhichCarControlSelect", 1);
        StartGame();
        OptionsUIController options = OpenSettings(Object.FindObjectOfType<MainMenuUiController>());
        Assert.Equal("TILT", options.carControl_lbl.text);
        // Each arrow toggles between the two modes: 1 becomes 0 (BUTTON), then 0 becomes 1 (TILT).
        options.RightArrowClick();
        Assert.Equal(0, PlayerPrefs.GetInt("WhichCarControlSelect"));
        Assert.Equal("BUTTON", options.carControl_lbl.text);
        options.RightArrowClick();
        Assert.Equal(1, PlayerPrefs.GetInt("WhichCarControlSelect"));
        Assert.Equal("TILT", options.carControl_lbl.text);
        options.LeftArrowClick();
        Assert.Equal(0, PlayerPrefs.GetInt("WhichCarControlSelect"));
        // A second left press from mode 0 flips the label back to TILT, so left and right both
        // cycle through the same two modes.
        options.LeftArrowClick();
        Assert.Equal("TILT", options.carControl_lbl.text);
    }

    [Fact]
    public void MainMenuButtonsOpenTheirPanelsAndPlayLoadsTheLevel()
    {
        StartGame();
        MainMenuUiController menu = Object.FindObjectOfType<MainMenuUiController>();
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        TopBarUI topBar = Object.FindObjectOfType<TopBarUI>();
        menu.CrossPressed();
        Engine.Run(1.1f);
        Assert.True(menu.ExitUI.activeSelf);
        // The Exit panel's No button only closes the panel, while Yes sets the engine's quit flag.
        menu.ExitNoButton();
        Engine.Run(1.1f);
        Assert.False(menu.ExitUI.activeSelf);
        menu.ExitYesButton();
        Assert.True(Engine.quitRequested);
        menu.SpinPressed();
        Engine.Run(1.1f);
        Assert.True(ui.backSpin.activeSelf);
        menu.SpinCrossPressed();
        Assert.False(ui.backSpin.activeSelf);
        menu.ShowDailyBounousButton();
        Engine.Run(1.1f);
        Assert.True(menu.dailyBounos.activeSelf);
        menu.ExitDailyBounousButton();
        Engine.Run(1.1f);
        Assert.False(menu.dailyBounos.activeSelf);
        menu.ShowMoreGamesButton();
        Engine.Run(1.1f);
        Assert.True(menu.moreGames.activeSelf);
        // More Games is hidden by its CanvasGroup rather than by deactivating the object: after
        // exit, alpha is 0 and the group is not interactable. Reopening sets alpha back to 1 and
        // blocks raycasts.
        menu.ExitMoreGamesButton();
        Engine.Run(1.1f);
        Assert.Equal(0f, menu.moreGames.GetComponent<CanvasGroup>().alpha);
        Assert.False(menu.moreGames.GetComponent<CanvasGroup>().interactable);
        menu.ShowMoreGamesButton();
        Engine.Run(1.1f);
        Assert.Equal(1f, menu.moreGames.GetComponent<CanvasGroup>().alpha);
        Assert.True(menu.moreGames.GetComponent<CanvasGroup>().blocksRaycasts);

        // The ad result must be queued before the reward is triggered. Completed adds 100 cash,
        // taking the top bar from 0 to 100 and, after the store route below, to 200.
        AdsManager.Instance.nextRewardedVideoResult = RewardVideoResults.Completed;
        menu.ShowFreeCashButton();
        Engine.Run(1.1f);
        Assert.Equal("100", topBar.totalCash.text);
        topBar.StoreBtnPressed();
        menu.FreeCashPressed();
        Engine.Frame();
        Object.FindObjectOfType<PopUp>().PopUpAction();
        Assert.Equal("200", topBar.totalCash.text);

        // The level is set to 5 only to show that Play loads the gameplay scene with SelectedLevel
        // back at 1.
        GameController.Instance.SelectedLevel = 5;
        menu.Play();
        bool loadingShown = false;
        // Steps at most 100 frames while the main menu is still loaded, recording whether the
        // loading panel was active on the last frame before the scene switched.
        for (int i = 0; i < 100 && Application.loadedLevelName == "MainMenu"; i++)
        {
            loadingShown = menu.loadingUI.activeSelf;
            Engine.Frame();
        }
        Assert.True(loadingShown);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Assert.Equal(1, GameController.Instance.SelectedLevel);
    }

    [Fact]
    public void CompletingALevelUnlocksTheNextInMissionSelection()
    {
        StartGame();
        Object.FindObjectOfType<MainMenuUiController>().Play();
        Engine.Run(1.5f);
        // Finishing level 1 raises the unlock count stored under key "1_" from 1 to 2.
        Object.FindObjectOfType<UIManager>().GameCompleted();
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("1_"));
        Object.FindObjectOfType<LevelCompleteUI>().showLoadingScreen();
        Engine.Run(1.1f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        // Returning from a completed level opens mission selection directly, with the main menu
        // and back-exit button hidden and level 2 preselected, shown as "2/10".
        Assert.False(ui.mainMenuPanel.activeSelf);
        Assert.False(ui.backExitBtn.activeSelf);
        MissionSelectionUIController missions = ui.missionSelectionPanel.GetComponent<MissionSelectionUIController>();
        Assert.True(ui.missionSelectionPanel.activeSelf);
        Assert.Equal("2/10", missions.totalLevel_txt.text);
        Assert.True(missions.nextBtn.activeSelf);
        Assert.Equal(2, GameController.Instance.SelectedLevel);
        missions.ContinuePressed();
        Engine.Run(1f);
        Assert.True(ui.vehicleSelectionPanel.activeSelf);
        Assert.False(ui.missionSelectionPanel.activeSelf);
    }

    [Fact]
    public void BuyingAVehicleUnlocksItForSelection()
    {
        // 2000 starting cash minus the vehicle's price leaves 500 below, so vehicle 1 costs 1500.
        PlayerPrefs.SetInt("TotalCash", 2000);
        StartGame();
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        ui.vehicleSelectionPanel.SetActive(true);
        Engine.Frame();
        VehicleSelection vehicles = ui.vehicleSelectionPanel.GetComponent<VehicleSelection>();
        Assert.True(vehicles.vehicleLocks[1].activeSelf);
        // Selecting a locked vehicle is ignored, so SelectedVehicle stays at its default 0.
        vehicles.SelectVehicle(1);
        Assert.Equal(0, GameController.Instance.SelectedVehicle);
        // BuyVehicle only opens a CONFIRMATION popup, and the purchase happens in PopUpAction.
        // After that, VehicleBuy_1 reads 0, the lock is hidden and selection works.
        vehicles.BuyVehicle(1);
        Engine.Frame();
        PopUp popUp = Object.FindObjectOfType<PopUp>();
        Assert.Equal("CONFIRMATION", popUp.title.text);
        popUp.PopUpAction();
        Assert.Equal(0, PlayerPrefs.GetInt("VehicleBuy_1"));
        Assert.Equal("500", Object.FindObjectOfType<TopBarUI>().totalCash.text);
        Assert.False(vehicles.vehicleLocks[1].activeSelf);
        vehicles.SelectVehicle(1);
        Assert.Equal(1, GameController.Instance.SelectedVehicle);
        vehicles.NextBtn();
        Engine.Run(1f);
        Assert.True(ui.missileScreenUI.activeSelf);
        Assert.False(ui.vehicleSelectionPanel.activeSelf);
    }

    [Fact]
    public void BuyingMissilesThenPlayLoadsThePursuit()
    {
        // Missile pack 2 takes cash from 6000 to 1000, so it costs 5000. The missile count goes
        // from the default 3 (see MenuFaultTests) to 13, adding 10.
        PlayerPrefs.SetInt("TotalCash", 6000);
        StartGame();
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        ui.missileScreenUI.SetActive(true);
        Engine.Frame();
        MissileScreenUI missiles = ui.missileScreenUI.GetComponent<MissileScreenUI>();
        missiles.MissilePack2();
        Engine.Frame();
        Object.FindObjectOfType<PopUp>().PopUpAction();
        Assert.Equal(1000, Constants.GetTotalCash());
        Assert.Equal(13, Constants.GetTotalMissile());
        Assert.Equal("1000", Object.FindObjectOfType<TopBarUI>().totalCash.text);
        missiles.PlayBtn();
        // 0.06 seconds is enough for the loading panel to show, and one more frame finishes the
        // switch to GamePlayScene.
        Engine.Run(0.06f);
        Assert.True(missiles.loadingUI.activeSelf);
        Engine.Frame();
        Assert.Equal("GamePlayScene", Application.loadedLevelName);
    }

    [Fact]
    public void SpinPopUpCreditsADailyReward()
    {
        StartGame();
        MainMenuUiController menu = Object.FindObjectOfType<MainMenuUiController>();
        menu.SpinPressed();
        Engine.Run(1.1f);
        // The spin popup is made from the menu's popup prefab with the "playSpin" action, and
        // running that action performs the spin.
        PopUp spin = Object.Instantiate(menu.popUp).GetComponent<PopUp>();
        spin.setPopUp("DAILY SPIN", "Spin the wheel", "spin", "playSpin");
        Engine.Frame();
        spin.PopUpAction();
        int cash = Constants.GetTotalCash();
        // The credited cash must be one of the spin controller's listed rewards. The day is stored
        // as yyyy-MM-dd under LastSpinDay, which gates later spins.
        Assert.Contains(cash, Object.FindObjectOfType<DailySpinUIController>().rewardList);
        Assert.Equal(cash.ToString(), Object.FindObjectOfType<TopBarUI>().totalCash.text);
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("LastSpinDay"));
        Engine.Run(0.3f);
        PopUp won = Object.FindObjectOfType<PopUp>();
        Assert.Equal("CONGRATULATIONS", won.title.text);
        won.PopUpAction();
        Engine.Run(0.3f);
        Assert.Null(Object.FindObjectOfType<PopUp>());

        PopUp video = Object.Instantiate(menu.popUp).GetComponent<PopUp>();
        video.setPopUp("FREE CASH", "Watch a video", "watch", "watch_video");
        Engine.Frame();
        // The first press runs with whatever ad result is already queued, and only the press after
        // queueing Completed is expected to add cash. The total rises by exactly 100, once.
        video.PopUpAction();
        AdsManager.Instance.nextRewardedVideoResult = RewardVideoResults.Completed;
        video.PopUpAction();
        Assert.Equal(cash + 100, Constants.GetTotalCash());
        Assert.Equal((cash + 100).ToString(), Object.FindObjectOfType<TopBarUI>().totalCash.text);
        Engine.Run(0.3f);
        // Unity's overloaded == reports a destroyed object as null, so this checks the popup
        // removed itself within 0.3 seconds.
        Assert.True(video == null);
    }

    [Fact]
    public void PolicyPopUpStoresConsentOnlyForYes()
    {
        // Two popups are built by hand, each with its own AudioSource and clip. One frame is
        // enough for the first to play its open sound exactly once.
        GenericPopUp[] popUps = new GenericPopUp[2];
        Engine.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject go = Scenes.Make("PolicyPopUp", null, true, typeof(AudioSource));
                popUps[i] = go.AddComponent<GenericPopUp>();
                popUps[i].title = Scenes.Make("Title", go.transform).AddComponent<Text>();
                popUps[i].msg = Scenes.Make("Message", go.transform).AddComponent<Text>();
                popUps[i].buttonText = Scenes.Make("ButtonText", go.transform).AddComponent<Text>();
                popUps[i].popupSound = new AudioClip();
            }
        });
        Engine.Frame();
        Assert.Single(popUps[0].GetComponent<AudioSource>().played);
        // Only the "PolicyYes" action stores consent, as float 1 under PolicyAgreed. The plain
        // "ok" action leaves the key absent.
        popUps[0].setPopUp("PRIVACY POLICY", "Do you agree?", "OK", "ok");
        popUps[0].PopUpAction();
        Assert.False(PlayerPrefs.HasKey("PolicyAgreed"));
        popUps[1].setPopUp("PRIVACY POLICY", "Do you agree?", "YES", "PolicyYes");
        popUps[1].PopUpAction();
        Assert.Equal(1f, PlayerPrefs.GetFloat("PolicyAgreed"));
        Engine.Frame();
        // Both popups destroy themselves after their action, whichever action it was.
        Assert.True(popUps[0] == null && popUps[1] == null);
    }

    [Fact]
    public void LevelScreenLocksStagesAndPlayLoadsTheLevel()
    {
        Engine.RegisterScene("PlayScene", () => { });
        // An unlock count of 2 should open stages 0 and 1 and lock stage 2. The lock objects start
        // active only for stage 0, so the controller must both hide and show locks.
        PlayerPrefs.SetInt("1_", 2);
        LevelUIController levels = null;
        Engine.Build(() =>
        {
            levels = Scenes.Make("LevelSelection").AddComponent<LevelUIController>();
            levels.loadingPanel = Scenes.Make("Loading", levels.transform, false);
            levels.stagesArray = new GameObject[3];
            for (int i = 0; i < 3; i++)
                levels.stagesArray[i] = Scenes.Make("Lock", Scenes.Make("Stage" + i, levels.transform, true, typeof(Button)).transform, i == 0);
        });
        Engine.Frame();
        Assert.False(levels.stagesArray[0].activeSelf);
        Assert.True(levels.stagesArray[0].transform.parent.GetComponent<Button>().interactable);
        Assert.False(levels.stagesArray[1].activeSelf);
        Assert.True(levels.stagesArray[1].transform.parent.GetComponent<Button>().interactable);
        Assert.True(levels.stagesArray[2].activeSelf);
        Assert.False(levels.stagesArray[2].transform.parent.GetComponent<Button>().interactable);
        levels.Play();
        Assert.True(levels.loadingPanel.activeSelf);
        // The loading panel is shown at once by Play, and the scene change to PlayScene follows
        // within 0.12 seconds.
        Engine.Run(0.12f);
        Assert.Equal("PlayScene", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingScreensLoadTheirSceneAndFollowIt()
    {
        Engine.RegisterScene("MainMenu", () => { });
        Engine.RegisterScene("GamePlayScene", () => { });
        Loadings startUp = null;
        Engine.Build(() =>
        {
            startUp = Scenes.Make("StartUpLoader").AddComponent<Loadings>();
            startUp.bar = Scenes.Make("Bar", startUp.transform).AddComponent<Image>();
            startUp.bar.fillAmount = 0f;
            // With isStart set, the loader loads MainMenu by itself within 0.06 seconds and fills
            // its bar to 1. DontDestroyOnLoad keeps it alive across the load.
            startUp.isStart = true;
            Object.DontDestroyOnLoad(startUp.gameObject);
        });
        Engine.Run(0.06f);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(1f, startUp.bar.fillAmount);
        Assert.True(startUp != null);

        LaodingScene screen = null;
        Engine.Build(() =>
        {
            screen = Scenes.Make("LoadingScreen").AddComponent<LaodingScene>();
            screen.LoadingBar = Scenes.Make("Bar", screen.transform).AddComponent<Image>();
            screen.LoadingBar.fillAmount = 0f;
            // With OnStart set, the screen loads LoadSceneName within one frame, fills its bar and
            // leaves isAddShowing false.
            screen.OnStart = true;
            screen.LoadSceneName = "GamePlayScene";
            Object.DontDestroyOnLoad(screen.gameObject);
        });
        Engine.Frame();
        Assert.Equal("GamePlayScene", Application.loadedLevelName);
        Assert.Equal(1f, screen.LoadingBar.fillAmount);
        Assert.False(screen.isAddShowing);

        Loadings loader = null;
        Engine.Build(() =>
        {
            loader = Scenes.Make("Loader").AddComponent<Loadings>();
            loader.bar = Scenes.Make("Bar", loader.transform).AddComponent<Image>();
            Object.DontDestroyOnLoad(loader.gameObject);
        });
        // Loading through levelName ends with this loader destroyed despite DontDestroyOnLoad,
        // while the start-up loader from above is still alive.
        loader.levelName("MainMenu");
        Engine.Frame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.True(loader == null);
        Assert.True(startUp != null);
    }
}

public class MenuFaultTests : GameTest
{
    [Fact]
    public void UnlockCountsOnlyFromTheHighestLevelAndStopsAtTen()
    {
        StartGame();
        GameController game = GameController.Instance;
        // Key "<mission>_" holds the unlock count. SetUnlockLevels raises it only when the
        // selected level equals the count: level 2 with count 3 leaves 3, and level 3 gives 4.
        PlayerPrefs.SetInt("1_", 3);
        game.SelectedLevel = 2;
        game.SetUnlockLevels();
        Assert.Equal(3, game.GetUnlockLevels());
        game.SelectedLevel = 3;
        game.SetUnlockLevels();
        Assert.Equal(4, game.GetUnlockLevels());
        // At 10 the count stays 10 even for level 10, so ten is the ceiling.
        PlayerPrefs.SetInt("1_", 10);
        game.SelectedLevel = 10;
        game.SetUnlockLevels();
        Assert.Equal(10, game.GetUnlockLevels());
        // Mission 2 uses its own key "2_", where finishing level 1 gives 2.
        game.SelectedMission = 2;
        game.SelectedLevel = 1;
        game.SetUnlockLevels();
        Assert.Equal(2, PlayerPrefs.GetInt("2_"));
    }

    [Fact]
    public void LevelArrowsWrapAroundAndLockPastTheUnlocked()
    {
        StartGame();
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        ui.missionSelectionPanel.SetActive(true);
        Engine.Frame();
        MissionSelectionUIController missions = ui.missionSelectionPanel.GetComponent<MissionSelectionUIController>();
        // Left from level 1 wraps to 10. Level 10 is past the unlocked count, so its lock shows
        // and Next hides. Its message ends with "Suspects: 6".
        missions.LeftArrowPressed();
        Assert.Equal("10/10", missions.totalLevel_txt.text);
        Assert.EndsWith("Suspects: 6", missions.Msg.text);
        Assert.True(missions.lockBtn.activeSelf);
        Assert.False(missions.nextBtn.activeSelf);
        Assert.Equal(10, GameController.Instance.SelectedLevel);
        // Right from level 10 wraps back to 1, which is always unlocked.
        missions.RightArrowPressed();
        Assert.Equal("1/10", missions.totalLevel_txt.text);
        Assert.True(missions.nextBtn.activeSelf);
        Assert.Equal(1, GameController.Instance.SelectedLevel);
    }

    [Fact]
    public void NotEnoughCashOpensTheStoreAndChargesNothing()
    {
        // 1500 cash is below the missile pack's price and vehicle 2's, but exactly vehicle 1's
        // price, so both the refusal and the confirmation paths can be checked with one balance.
        PlayerPrefs.SetInt("TotalCash", 1500);
        StartGame();
        UIHandler ui = Object.FindObjectOfType<UIHandler>();
        ui.missileScreenUI.SetActive(true);
        ui.vehicleSelectionPanel.SetActive(true);
        Engine.Frame();
        ui.missileScreenUI.GetComponent<MissileScreenUI>().MissilePack();
        Engine.Frame();
        PopUp popUp = Object.FindObjectOfType<PopUp>();
        Assert.Equal("NOT ENOUGH CASH", popUp.title.text);
        Assert.True(popUp.videobtn.activeSelf);
        // The NOT ENOUGH CASH popup also offers a video button, and its action opens the store
        // without charging cash or adding missiles.
        popUp.PopUpAction();
        Assert.True(Object.FindObjectOfType<TopBarUI>().storeUI.activeSelf);
        Assert.Equal(1500, Constants.GetTotalCash());
        Assert.Equal(3, Constants.GetTotalMissile());
        Engine.Run(0.3f);

        VehicleSelection vehicles = ui.vehicleSelectionPanel.GetComponent<VehicleSelection>();
        vehicles.BuyVehicle(2);
        Engine.Frame();
        popUp = Object.FindObjectOfType<PopUp>();
        Assert.Equal("NOT ENOUGH CASH", popUp.title.text);
        popUp.PopUpAction();
        Engine.Run(0.3f);
        Assert.False(PlayerPrefs.HasKey("VehicleBuy_2"));
        Assert.True(vehicles.vehicleLocks[2].activeSelf);
        // Vehicle 1 at exactly 1500 gets a confirmation instead, and nothing is charged until that
        // popup is confirmed.
        vehicles.BuyVehicle(1);
        Engine.Frame();
        Assert.Equal("CONFIRMATION", Object.FindObjectOfType<PopUp>().title.text);
        Assert.Equal(1500, Constants.GetTotalCash());
    }

    [Fact]
    public void DailySpinOnlyOnceADay()
    {
        StartGame();
        DailySpinUIController spin = Object.FindObjectOfType<UIHandler>().backSpin.GetComponent<DailySpinUIController>();
        // checkAndSpin credits cash as soon as it is called. The balance is read after the first
        // spin so the repeat can be compared against it.
        spin.checkAndSpin();
        int cash = Constants.GetTotalCash();
        Engine.Frame();
        Object.FindObjectOfType<PopUp>().PopUpAction();
        Engine.Run(0.3f);
        spin.checkAndSpin();
        Engine.Frame();
        Assert.Equal("Come back tomorrow.", Object.FindObjectOfType<PopUp>().msg.text);
        Assert.Equal(cash, Constants.GetTotalCash());
        // Moving LastSpinDay back one day in the same yyyy-MM-dd format allows the next spin,
        // which adds cash again.
        PlayerPrefs.SetString("LastSpinDay", DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        spin.checkAndSpin();
        Assert.True(Constants.GetTotalCash() > cash);
    }

    [Fact]
    public void StoredMusicOffKeepsTheMenuQuiet()
    {
        // Music stored as 1 (off) before start keeps the menu AudioSource silent. The options
        // panel then shows music off and sound on (sprite index 0).
        PlayerPrefs.SetInt("music", 1);
        StartGame();
        Assert.False(GameController.Instance.GetComponent<AudioSource>().isPlaying);
        MainMenuUiController menu = Object.FindObjectOfType<MainMenuUiController>();
        menu.settingPressed();
        Engine.Run(1.2f);
        OptionsUIController options = menu.SettingsUI.GetComponent<OptionsUIController>();
        Assert.Same(options.onOffSprite[1], options.Music.sprite);
        Assert.Same(options.onOffSprite[0], options.Sound.sprite);
    }
}
