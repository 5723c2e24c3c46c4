/*
 * Runs the loaded "GamePlay" scene and the leaderboard end to end. PlayLevel starts the game,
 * loads the scene and closes the intro pop-up. EnterCarAt puts the player at a door trigger and
 * waits out the entry. Enemy builds a bare Gangster for counter tests. Tests rewrite the level's
 * task list and mission controllers, advance time, and assert the current task, saved PlayerPrefs,
 * counts and UI. LevelFaultTests covers parking with no driver, repeated entries into one car and
 * per-role kill stars. The alias Task stands for LevelController.MissionTask.
 */
using System;
using System.Diagnostics;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Task = LevelController.MissionTask;

public class LevelTests : GameTest
{
    /// <summary>
    /// Returns an object of the type found in the scene, or null when there is none.
    /// </summary>
    internal static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>The "GamePlay" level with its intro pop-up closed.</summary>
    internal static KS_Controller PlayLevel()
    {
        StartGame();
        Engine.LoadScene("GamePlay");
        // One second for the intro pop-up to appear. The 1.5 s after Exit covers the camera
        // switch, which the intro test sees done within 1.1 s.
        Engine.Run(1f);
        Find<Message_Popup>().Exit();
        Engine.Run(1.5f);
        return Find<KS_Controller>();
    }

    internal static void EnterCarAt(KS_Controller ks, Vector3 trigger)
    {
        ks.player.transform.position = trigger;
        // 0.2 s lets the door trigger register the player, as the enter-button check shows. Five
        // seconds covers the entry, since the car can be driven 4.6 s after EnterInCar.
        Engine.Run(0.2f);
        ks.EnterInCar();
        Engine.Run(5f);
    }

    internal static Gangster Enemy(Gangster.Role role)
    {
        // The Gangster sits on a "Body" child, with its NavMeshAgent on the "Enemy" parent. The
        // tests expect one 10-point hit to count this bare enemy as killed.
        Gangster enemy = Scenes.Make("Body", Scenes.Make("Enemy").transform).AddComponent<Gangster>();
        enemy.Agent = enemy.transform.parent.gameObject.AddComponent<NavMeshAgent>();
        enemy.characterRole = role;
        return enemy;
    }

    [Fact]
    public void LeaderboardPostsOnlyWhenSignedInAndSavesEmailOnce()
    {
        StartGame();
        LeaderBoardManager board = LeaderBoardManager.Instance;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        string address = WWW.baseAddress;
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
        Console.SetOut(log);
        try
        {
            // With PLAY_GAMES_USER unset, sign-in fails, and posting a score only logs that Play
            // Services are not authenticated.
            board.Authenticate();
            board.PostScore(50, "board");
            Assert.False(board.Authenticated);
            Assert.Contains("Play Services not Authenticated", log.ToString());

            Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "Tester");
            Environment.SetEnvironmentVariable("PLAY_GAMES_EMAIL", "tester@example.com");
            // Web requests are pointed at the local loopback server, whose e-mail collector stores
            // each record it receives.
            WWW.baseAddress = StandInWebServer.Start();
            board.Authenticate();
            board.PostScore(120, "board");
            board.UnlockAchievement("first_win", 100.0);
            Assert.Equal(120, PlayGamesPlatform.Instance.Scores["board"]);
            Assert.Equal(100.0, PlayGamesPlatform.Instance.AchievementProgress["first_win"]);

            board.GetPlayerEmail();
            // The e-mail is saved by a web request that runs over later frames, so frames are
            // pumped for up to 10 wall-clock seconds.
            for (Stopwatch clock = Stopwatch.StartNew(); PlayerPrefs.GetString("EmailSaved") != "true" && clock.Elapsed.TotalSeconds < 10;) Engine.Frame();
            Assert.Equal("true", PlayerPrefs.GetString("EmailSaved"));
            StandInWebServer.EmailRecord record;
            // The list is read under its lock because the server thread adds to it.
            lock (StandInWebServer.EmailRecords) record = StandInWebServer.EmailRecords[StandInWebServer.EmailRecords.Count - 1];
            Assert.Equal("tester@example.com", record.Email);
            // The country code sent is two upper-case letters, as the server's look-up returns.
            Assert.Matches("^[A-Z]{2}$", record.CCode);

            // A second request is skipped with a log line, because EmailSaved is already "true".
            board.GetPlayerEmail();
            Assert.Contains("Email already saved", log.ToString());
        }
        finally
        {
            // Console, environment, base address and server are all put back, even when an
            // assertion fails.
            Console.SetOut(console);
            Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
            Environment.SetEnvironmentVariable("PLAY_GAMES_EMAIL", null);
            WWW.baseAddress = address;
            StandInWebServer.Stop();
        }
    }

    [Fact]
    public void GamePlayStartsTheLevelWithItsIntroPopUp()
    {
        StartGame();
        Engine.LoadScene("GamePlay");
        Engine.Run(2.5f);
        KS_Controller ks = Find<KS_Controller>();
        Message_Popup popup = Find<Message_Popup>();
        // After 2.5 s the player stands at (0,0,2), the first level object is active, and the
        // intro shows on the start camera with the gameplay UI hidden.
        Assert.Equal(new Vector3(0f, 0f, 2f), ks.player.transform.position);
        Assert.True(ks.gameLevels[0].LevelObj.activeSelf);
        Assert.Equal("DRIVE", popup.Title.text);
        Assert.Equal("\"Walk to the car and get in\"", popup.Message1.text);
        Assert.Equal("\"The enter button shows beside the driver's door\"", popup.Message2.text);
        Assert.True(popup.startManagerCamObj.activeSelf);
        Assert.False(popup.GameplayUI.activeSelf);
        GameObject marker = Scenes.Make("Marker");
        // A marker stands in for the start camera's ObjectToEnable. It stays off while the pop-up
        // shows and is switched on within 1.1 s of Exit.
        Singleton<GameController>.Instance.currentLevelController.startCamManager.ObjectToEnable = marker;
        popup.ShowPopUp();
        Assert.False(marker.activeSelf);

        popup.Exit();
        Engine.Run(1.1f);
        Assert.True(marker.activeSelf);
        Assert.True(popup.GameplayUI.activeSelf);
        Assert.True(popup.MainCameraObj.activeSelf);
        Assert.False(popup.startManagerCamObj.activeSelf);
    }

    [Fact]
    public void PlayerEntersAndLeavesTheCar()
    {
        KS_Controller ks = PlayLevel();
        AnimationEventsHandler animation = ks.player.GetComponent<AnimationEventsHandler>();
        RCCCarCamera camera = ks.mainCamera.GetComponent<RCCCarCamera>();
        // (3,0,9) is the spot the tests use for the car's door trigger. The enter button shows 0.2
        // s after the player arrives there.
        ks.player.transform.position = new Vector3(3f, 0f, 9f);
        Engine.Run(0.2f);
        Assert.True(ks.gameUiManager.enterCarButton.activeSelf);

        ks.EnterInCar();
        Engine.Run(0.6f);
        EnterExitController door = ks.enterExitController;
        // 0.6 s after EnterInCar the player is moved onto the door's enter point.
        Assert.Equal(door.enterPoint.transform.position, ks.player.transform.position);
        // The animation event is called by hand. It shrinks the player to scale 0.7, and
        // IncreasePlayerScale later brings it back to 1.
        animation.DecreasePlayerScale();
        Engine.Run(4f);
        RCCCarControllerV2 car = ks.rccController;
        Assert.True(car.canControl);
        Assert.Equal("Player", car.tag);
        // While driving, the car is tagged "Player" and the camera follows it. Leaving tags it
        // "Car" again and points the camera at the player's first child.
        Assert.Equal(car.transform, camera.playerCar);
        Assert.Equal(0.7f, ks.player.transform.localScale.x, 3);
        Assert.False(ks.player.GetComponent<PlayerCtrl>().enabled);

        ks.ExitFromCar();
        Engine.Run(0.2f);
        animation.IncreasePlayerScale();
        Engine.Run(0.5f);
        // Half a second into the growth the scale is between 0.8 and 0.9. By 4.2 s the player is
        // back to Default, unparented and controllable.
        Assert.InRange(ks.player.transform.localScale.x, 0.8f, 0.9f);
        Engine.Run(3.7f);
        Assert.Equal(EnterExitController.PlayerState.Default, door.playerState);
        Assert.True(ks.player.GetComponent<PlayerCtrl>().enabled);
        Assert.False(car.canControl);
        Assert.Equal("Car", car.tag);
        Assert.Equal(ks.player.transform.GetChild(0), camera.playerCar);
        Assert.Equal(1f, ks.player.transform.localScale.x, 3);
        Assert.Null(ks.player.transform.parent);

        // From a spot whose lerp ends a rounding off the enter point; then out again at once.
        car.transform.position = new Vector3(1.6f, 0f, 10f);
        ks.player.transform.position = new Vector3(-0.2f, 0f, 9.5f);
        ks.EnterInCar();
        Engine.Run(1f);
        Assert.Equal(EnterExitController.PlayerState.InCar, door.playerState);
        ks.ExitFromCar();
        // Leaving straight after getting in, with no animation events called, leaves the door in
        // the Exit state after 3.7 s.
        Engine.Run(3.7f);
        Assert.Equal(EnterExitController.PlayerState.Exit, door.playerState);
    }

    [Fact]
    public void DriveThenParkCompletesTheLevel()
    {
        KS_Controller ks = PlayLevel();
        LevelController level = Find<LevelController>();
        EnterCarAt(ks, new Vector3(3f, 0f, 9f));
        // Getting in completes the drive task, and the next task, Parking, is announced by the
        // pop-up.
        Assert.Equal(Task.Parking, level.GetCurrentTask());
        Assert.Equal("PARKING", Find<Message_Popup>().Title.text);

        // Two seconds of full throttle, then 17 s with no input for the parking to finish.
        Engine.SetAxis("Vertical", 1f);
        Engine.Run(2f);
        Engine.SetAxis("Vertical", 0f);
        Engine.Run(17f);
        Assert.Equal(Task.None, level.GetCurrentTask());
        // Finishing the level stores 2 in GangsterMission, and the complete screen shows a cash
        // total of "200".
        Assert.Equal(2, PlayerPrefs.GetInt("GangsterMission"));
        Assert.True(ks.gameUiManager.levelCompleteUI.activeSelf);
        Assert.Equal("200", ks.gameUiManager.levelCompleteUI.GetComponent<LevelCompleteUI>().totalCash.text);
    }

    [Fact]
    public void WeaponPickThenSnatchTasks()
    {
        StartGame();
        Engine.LoadScene("GamePlay");
        KS_Controller ks = Find<KS_Controller>();
        LevelController level = Find<LevelController>();
        GameObject picker = Scenes.Make("PistolPicker", level.transform);
        picker.transform.position = new Vector3(-5f, 0f, 2f);
        // A 2-unit trigger cube at (-5,0,2) collects the pistol when the player walks into it.
        BoxCollider zone = picker.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        zone.size = new Vector3(2f, 2f, 2f);
        WeaponPicker weapon = picker.AddComponent<WeaponPicker>();
        weapon.pickerWeapon = WeaponPicker.Weapon.Pistol;
        weapon.weaponsObj = Scenes.Make("Pistol", picker.transform);
        // The progress bar is built inactive and has an Image child named Fill.
        weapon.progressBar = Scenes.Make("Progress", picker.transform, false);
        Scenes.Make("Fill", weapon.progressBar.transform).AddComponent<Image>();
        // The snatch uses the same car as the drive mission, found two levels above its door.
        GameObject car = level.missionCarDrive.carDriveController.transform.parent.parent.gameObject;
        SnatchCarController snatch = car.AddComponent<SnatchCarController>();
        snatch.startCamManager.FollowObject = car;
        snatch.startCamManager.Title = "SNATCH";
        level.tasks = new[] { Task.WeaponPick, Task.SnatchCar };
        level.missionWeaponPick.weaponController = weapon;
        level.missionSnatchCar.snatchController = snatch;
        Engine.Run(1f);

        ks.player.transform.position = picker.transform.position;
        Engine.Run(2.5f);
        // 2.5 s in the zone stores MyPistol as 1, shows the pistol button, hides the pickup model
        // and moves on to SnatchCar.
        Assert.Equal(1, PlayerPrefs.GetInt("MyPistol"));
        Assert.True(Find<PlayerInputCtrl>().pistolButton.activeSelf);
        Assert.False(weapon.weaponsObj.activeSelf);
        Assert.Equal(Task.SnatchCar, level.GetCurrentTask());
        Assert.Equal("SNATCH", Find<Message_Popup>().Title.text);

        EnterCarAt(ks, new Vector3(3f, 0f, 9f));
        // Getting into the car counts one snatch, which ends the last task and completes the
        // level.
        Assert.Equal(1, level.snatchCarCount);
        Assert.True(ks.gameUiManager.levelCompleteUI.activeSelf);
    }

    [Fact]
    public void RescueTaskEndsWhenTheFriendIsDroppedOff()
    {
        KS_Controller ks = PlayLevel();
        LevelController level = Find<LevelController>();
        EnterExitController door = level.missionCarDrive.carDriveController;
        CarParkingController zone = level.missionCarParking.parkingController;
        // The parking zone is switched to its rescue-friend stop, and the rescue task is told to
        // use it.
        zone.stopPoint = CarParkingController.StopPoint.RescueFriend;
        level.tasks = new[] { Task.CarDrive, Task.Rescue };
        level.missionRescue.parkingController = zone;
        door.rescueGameObjects._doorAnim = door.doorAnim;
        door.rescueGameObjects._rescueEnterPoint = Scenes.Make("RescuePoint", door.transform.parent.parent);
        // The rescue entry point is 1.5 units along the car's local -x.
        door.rescueGameObjects._rescueEnterPoint.transform.localPosition = new Vector3(-1.5f, 0f, 0f);
        // Near the origin, where the friend's lerp ends a rounding off its point.
        door.transform.parent.parent.position = new Vector3(1.9f, 0f, 10f);
        GameObject friend = Scenes.Make("Friend");
        friend.transform.position = new Vector3(-5f, 0f, 40f);
        friend.AddComponent<Animator>();
        friend.AddComponent<NavMeshAgent>();
        RescueController rescue = friend.AddComponent<RescueController>();
        rescue.skinMeshRender = friend.AddComponent<SkinnedMeshRenderer>();

        // The car has been moved, so the door trigger is now reached from (0.4,0,9).
        EnterCarAt(ks, new Vector3(0.4f, 0f, 9f));
        Engine.SetAxis("Vertical", 1f);
        Engine.Run(2f);
        Engine.SetAxis("Vertical", 0f);
        Engine.Run(15f);
        // After driving into the zone, the friend walks in, rides parented to the car, "Well Done"
        // shows and the zone is switched off.
        Assert.Equal(RescueController.RescueState.InCar, rescue.rescueState);
        Assert.Equal(ks.rccController.transform, friend.transform.parent);
        Assert.Equal("Well Done", ks.gameUiManager.messageTitle.text);
        Assert.False(zone.gameObject.activeSelf);

        ks.ExitFromCar();
        Engine.Run(4.5f);
        // Leaving the car drops the friend off, unparented, which ends the rescue task and the
        // level.
        Assert.Null(friend.transform.parent);
        Assert.Equal(Task.None, level.GetCurrentTask());
        Assert.True(ks.gameUiManager.levelCompleteUI.activeSelf);
    }

    [Fact]
    public void KillTasksEndWhenTheirCountsReachTheirLists()
    {
        StartGame();
        Engine.LoadScene("GamePlay");
        LevelController level = Find<LevelController>();
        CivilianAIController[] civilians = new CivilianAIController[2];
        for (int i = 0; i < 2; i++)
        {
            // Civilians are built inactive with agents disabled, and they are switched on only
            // once the controller and its path are attached.
            GameObject go = Scenes.Make("Civilian", null, false);
            go.AddComponent<Animator>();
            go.AddComponent<NavMeshAgent>().enabled = false;
            civilians[i] = go.AddComponent<CivilianAIController>();
            civilians[i].path = go.AddComponent<PathManager>();
            go.SetActive(true);
        }
        level.tasks = new[] { Task.CivilianKill, Task.GangsterKill, Task.TerroristKill };
        level.missionCivilianKill.civilianController = Scenes.Make("Civilians").AddComponent<CivilianGamePlayController>();
        level.missionCivilianKill.civilianController.walkingScript = civilians;
        level.missionGangsterKill.gangsterController = Scenes.Make("Gangsters").AddComponent<GangsterKillController>();
        level.missionGangsterKill.gangsterController.startCamManager.FollowObject = level.gameObject;
        level.missionTerroristKill.terroristController = Scenes.Make("Terrorists").AddComponent<TerroristKillController>();
        level.missionTerroristKill.terroristController.startCamManager.FollowObject = level.gameObject;
        Engine.Run(0.1f);
        Gangster gangster = Enemy(Gangster.Role.Gangster), terrorist = Enemy(Gangster.Role.Terrorist);
        level.missionGangsterKill.gangsterController.gangsters = new[] { gangster };
        level.missionTerroristKill.terroristController.terrorists = new[] { terrorist };

        civilians[0].Damage(100f);
        // A kill task ends when its count reaches its list's length. With two civilians the first
        // kill keeps CivilianKill, while the one-element enemy lists end on a single kill.
        Assert.Equal(Task.CivilianKill, level.GetCurrentTask());
        civilians[1].Damage(100f);
        Assert.Equal(Task.GangsterKill, level.GetCurrentTask());
        gangster.Damage(10f);
        Assert.Equal(Task.TerroristKill, level.GetCurrentTask());
        terrorist.Damage(10f);
        Assert.Equal(Task.None, level.GetCurrentTask());
        Engine.Frame();
        // Total kills are 2 civilians + 1 gangster + 1 terrorist = 4.
        Assert.Equal("4", Find<LevelCompleteUI>().totalKills.text);
    }

    [Fact]
    public void CivilianKillsDispatchTheNearestIdlePoliceCar()
    {
        KS_Controller ks = PlayLevel();
        PoliceControlRoom room = Scenes.Make("PoliceControlRoom").AddComponent<PoliceControlRoom>();
        room.player = ks.player;
        // The room acts on every second civilian kill, so the first kill sends nothing and the
        // second dispatches a car.
        room.actionOnCivilianKill = 2;
        room.policeCars = new PoliceCar[3];
        float[] z = { 10f, -20f, 40f };
        for (int i = 0; i < 3; i++)
        {
            GameObject car = Scenes.Make("Police" + i, null, false);
            car.transform.position = new Vector3(0f, 0f, z[i]);
            car.AddComponent<NavMeshAgent>();
            room.policeCars[i] = car.AddComponent<PoliceCar>();
        }
        // Car 0 at z 10 is busy. From the player's start at z 2, car 1 at z -20 is about 22 away
        // and car 2 at z 40 about 38, so car 1 is the nearest idle car.
        room.policeCars[0].inMission = true;
        Engine.Frame();
        Vector3 at = ks.player.transform.position;
        ks.player.transform.position = new Vector3(0f, 0f, 3000f);
        // With the player moved 3000 units away, Danger puts no police into action.
        room.Danger();
        Assert.False(room.policeInAction);
        ks.player.transform.position = at;

        Enemy(Gangster.Role.Civilian).Damage(10f);
        Assert.False(room.policeCars[1].gameObject.activeSelf);
        Enemy(Gangster.Role.Civilian).Damage(10f);
        Assert.True(room.policeCars[1].gameObject.activeSelf);
        Assert.True(room.policeCars[1].inMission);
        Assert.False(room.policeCars[2].gameObject.activeSelf);
        Enemy(Gangster.Role.Civilian).Damage(10f);
        // The third kill sends no car, because the count has not reached the next multiple of 2.
        Assert.False(room.policeCars[2].gameObject.activeSelf);
        Engine.Run(2f);
        // Within 2 s the dispatched car closes to less than 16 units from the player.
        Assert.True(Vector3.Distance(room.policeCars[1].transform.position, ks.player.transform.position) < 16f);
    }

    [Fact]
    public void LevelCompleteGameOverAndPauseScreens()
    {
        StartGame();
        Engine.LoadScene("GamePlay");
        Engine.Frame();
        UIManager ui = Find<UIManager>();
        Enemy(Gangster.Role.Civilian).Damage(10f);
        Enemy(Gangster.Role.Gangster).Damage(10f);
        ui.TotalCashEarn = 50;
        Constants.SetTotalCash(50);
        ui.GameCompleted();
        Engine.Frame();
        LevelCompleteUI complete = ui.levelCompleteUI.GetComponent<LevelCompleteUI>();
        // One civilian and one gangster kill light star 1 but not star 2.
        Assert.True(complete.stars[1].gameObject.activeSelf);
        Assert.False(complete.stars[2].gameObject.activeSelf);
        Assert.Equal("2", complete.totalKills.text);
        // The saved cash of 50 grows to 270 on completion, and both the shown and saved scores are
        // ten times that: 2700.
        Assert.Equal("270", complete.totalCash.text);
        Assert.Equal("2700", complete.totalScore.text);
        Assert.Equal(270, Constants.GetTotalCash());
        Assert.Equal(2700, Constants.GetTotalScore());

        complete.NextLevel();
        Engine.Frame();
        Assert.Equal(2, GameController.Instance.SelectedLevel);
        // The UIManager is looked up again after NextLevel, which selects level 2.
        ui = Find<UIManager>();
        Assert.False(ui.levelCompleteUI.activeSelf);
        PauseUI pause = ui.transform.Find("Pause").GetComponent<PauseUI>();
        ui.Pause();
        // Pause freezes time with timeScale 0 and Resume sets it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.gameObject.activeSelf);
        pause.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.gameObject.activeSelf);

        GameController.Instance.cameFromLevelCompleted = 1;
        ui.GameOver();
        Engine.Frame();
        ui.gameOverUI.GetComponent<GameOverUI>().showLoadingScreen();
        Engine.Run(1.1f);
        // From game over, the loading screen goes to MainMenu within 1.1 s and clears
        // cameFromLevelCompleted.
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(0, GameController.Instance.cameFromLevelCompleted);
    }
}

public class LevelFaultTests : GameTest
{
    [Fact]
    public void ParkingCountsOnlyForTheDrivenCarStoppedInTheZoneOnItsTask()
    {
        KS_Controller ks = LevelTests.PlayLevel();
        LevelController level = LevelTests.Find<LevelController>();
        CarParkingController zone = level.missionCarParking.parkingController;
        Transform car = level.missionCarDrive.carDriveController.transform.parent.parent;
        // The car is put on the zone before the player gets in, so its door trigger is at
        // (3,0,39).
        car.position = zone.transform.position;
        ks.player.transform.position = new Vector3(3f, 0f, 39f);
        Engine.Run(0.2f);
        ks.EnterInCar();
        Engine.Run(4f);
        // During the entry the zone's progress stays 0. Once the player is in control it rises,
        // with Parking as the task.
        Assert.Equal(0f, zone.progressValue);
        Engine.Run(2f);
        Assert.Equal(Task.Parking, level.GetCurrentTask());
        Assert.True(zone.progressValue > 0f);

        car.position = new Vector3(4f, 0f, 60f);
        Engine.Run(0.1f);
        // Driving out of the zone to (4,0,60) resets the progress to 0.
        Assert.Equal(0f, zone.progressValue);
        ks.ExitFromCar();
        Engine.Run(4.5f);
        Assert.Equal(Task.Parking, level.GetCurrentTask());
        car.position = zone.transform.position;
        Engine.Run(1f);
        // A car in the zone with no driver builds no progress, and the task stays Parking.
        Assert.Equal(0f, zone.progressValue);

        LevelTests.EnterCarAt(ks, new Vector3(3f, 0f, 39f));
        Engine.Run(5f);
        // Back in control while in the zone, the parking completes: the task ends, parking is
        // cleared and GangsterMission is 2.
        Assert.Equal(Task.None, level.GetCurrentTask());
        Assert.False(zone.parking);
        Assert.Equal(2, PlayerPrefs.GetInt("GangsterMission"));
    }

    [Fact]
    public void DriveCountsOnceAndEachCarIsSnatchedOnce()
    {
        KS_Controller ks = LevelTests.PlayLevel();
        LevelController level = LevelTests.Find<LevelController>();
        // A second traffic car at (-6,0,10), whose door trigger the loop reaches from (-7,0,9).
        Scenes.TrafficCar(level.transform, new Vector3(-6f, 0f, 10f));
        level.tasks = new[] { Task.CarDrive, Task.SnatchCar, Task.SnatchCar };
        level.missionSnatchCar.snatchController = level.gameObject.AddComponent<SnatchCarController>();
        level.missionSnatchCar.snatchController.startCamManager.FollowObject = level.gameObject;
        Vector3[] doors = { new Vector3(3f, 0f, 9f), new Vector3(3f, 0f, 9f), new Vector3(3f, 0f, 9f), new Vector3(-7f, 0f, 9f) };
        // The first entry completes CarDrive (task 1, no snatch). The second counts a snatch (task
        // 2). A third entry into the same car counts nothing. The other car then makes 2 snatches
        // and ends the level at task 3.
        int[] counts = { 0, 1, 1, 2 }, tasks = { 1, 2, 2, 3 };
        for (int i = 0; i < doors.Length; i++)
        {
            LevelTests.EnterCarAt(ks, doors[i]);
            Assert.Equal(counts[i], level.snatchCarCount);
            Assert.Equal(tasks[i], level.currentTask);
            ks.ExitFromCar();
            Engine.Run(4.5f);
        }
        Assert.True(ks.gameUiManager.levelCompleteUI.activeSelf);
    }

    [Fact]
    public void TerroristAndPoliceKillsCountInTheirOwnStars()
    {
        LevelTests.PlayLevel();
        LevelController level = LevelTests.Find<LevelController>();
        LevelTests.Enemy(Gangster.Role.Terrorist).Damage(10f);
        LevelTests.Enemy(Gangster.Role.PoliceMan).Damage(10f);
        // Terrorist and policeman kills go into their own counters, and together they light star 1
        // but not star 2, with 2 total kills.
        Assert.Equal(1, level.terroristKilled);
        Assert.Equal(1, level.policeManKilled);
        LevelTests.Find<UIManager>().GameCompleted();
        Engine.Frame();
        LevelCompleteUI complete = LevelTests.Find<LevelCompleteUI>();
        Assert.True(complete.stars[1].gameObject.activeSelf);
        Assert.False(complete.stars[2].gameObject.activeSelf);
        Assert.Equal("2", complete.totalKills.text);
    }
}
