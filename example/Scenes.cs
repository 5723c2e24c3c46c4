// The host's part: the scenes the scripts load by name, built from the game's own classes as the
// engine's scene files would hold them. Art is blank placeholders.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>Registers the scenes, creates the persistent objects, loads the main menu and runs
    /// its first frame.</summary>
    public static void Start()
    {
        // Scene names here are the ones the scripts pass to LoadScene.
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GamePlay", GamePlay);
        Engine.RegisterScene("GamePlayScene", GamePlayScene);
        // The persistent objects exist before the first scene, so menu components that look them
        // up find them.
        Engine.Build(Persistent);
        Engine.LoadScene("MainMenu");
        // The menu's first frame has played before the first script line is read.
        Engine.Frame();
    }

    static void Persistent()
    {
        GameObject go = new GameObject("GameController");
        GameController controller = go.AddComponent<GameController>();
        // The AudioSource goes on before SoundController, so it is already on the object when
        // SoundController's Awake runs during AddComponent.
        go.AddComponent<AudioSource>();
        SoundController sound = go.AddComponent<SoundController>();
        sound.mainMenuMusic = Clip("MainMenuMusic");
        sound.ingameMusic = Clip("IngameMusic");
        sound.buttonClickSound = Clip("ButtonClick");
        sound.cashCollectSound = Clip("CashCollect");
        sound.voiceSound = Clip("Voice");
        sound.punchSound = Clip("Punch");
        sound.kickSound = Clip("Kick");
        sound.jumpCrackSound = Clip("JumpCrack");
        sound.crackEffectSound = Clip("CrackEffect");
        controller.soundController = sound;
        go.AddComponent<Fading>().fadeOutTexture = new Texture2D(1, 1);
        // Only the GameController object is kept across scene loads here.
        Object.DontDestroyOnLoad(go);
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("LeaderBoardManager").AddComponent<LeaderBoardManager>();
    }

    // ---- main menu ----

    static void MainMenu()
    {
        Transform canvas = Make("Canvas").transform;
        // One popup prefab is shared by the menu, vehicle selection, missile screen and daily
        // spin; the daily spin instantiates a copy of it each time.
        GameObject popUp = PopUpPrefab("PopUp", "");
        UIHandler ui = canvas.gameObject.AddComponent<UIHandler>();
        // Only the main menu panel and the exit button start active; every other screen is hidden
        // until opened.
        ui.mainMenuPanel = Make("MainMenuPanel", canvas);
        ui.missionSelectionPanel = Make("MissionSelectionPanel", canvas, false);
        ui.vehicleSelectionPanel = Make("VehicleSelectionPanel", canvas, false);
        ui.missileScreenUI = Make("MissileScreen", canvas, false);
        ui.backSpin = Make("DailySpin", canvas, false);
        ui.backExitBtn = Make("BackExitButton", canvas);
        ui.backMissionSelectionBtn = Make("BackMissionSelectionButton", canvas, false);
        ui.backVehicleScreenBtn = Make("BackVehicleScreenButton", canvas, false);
        ui.backMissileScreenBtn = Make("BackMissileScreenButton", canvas, false);

        // The store object is shared: TopBarUI and MainMenuUiController hold the same instance.
        GameObject store = Make("Store", canvas, false);
        TopBarUI topBar = Make("TopBar", canvas).AddComponent<TopBarUI>();
        topBar.totalCash = Label("TotalCash", topBar.transform);
        topBar.storeUI = store;

        MainMenuUiController menu = canvas.gameObject.AddComponent<MainMenuUiController>();
        menu.ExitUI = Make("ExitUI", canvas, false);
        menu.SettingsUI = Make("Settings", canvas, false);
        menu.StoreUI = store;
        menu.popUp = popUp;
        menu.freeCashUI = PopUpPrefab("FreeCash", "FreeCashOk");
        // The exit button is the same object UIHandler holds as backExitBtn.
        menu.exitBtn = ui.backExitBtn;
        menu.loadingUI = Make("Loading", canvas, false);
        // The progress bar is itself active but stays hidden while its Loading parent is inactive.
        menu.progressBar = Make("ProgressBar", menu.loadingUI.transform).AddComponent<Image>();
        menu.dailyBounos = Make("DailyBonus", canvas, false);
        menu.moreGames = Make("MoreGames", canvas, false);
        menu.moreGames.AddComponent<CanvasGroup>();

        OptionsUIController options = menu.SettingsUI.AddComponent<OptionsUIController>();
        // Index 0 is the "On" sprite and index 1 the "Off" sprite.
        options.onOffSprite = new[] { new Sprite { name = "On" }, new Sprite { name = "Off" } };
        options.Music = Make("Music", options.transform).AddComponent<Image>();
        options.Sound = Make("Sound", options.transform).AddComponent<Image>();
        options.carControl_lbl = Label("CarControl", options.transform);

        MissionSelectionUIController missions = ui.missionSelectionPanel.AddComponent<MissionSelectionUIController>();
        missions.missionhover_color = new[] { Color.gray, Color.white };
        // Two missions, each with an image and a hidden lock in the same order; totalMissions
        // below matches this length.
        missions.mission_Img = new[] { Make("Mission1", missions.transform), Make("Mission2", missions.transform) };
        foreach (GameObject m in missions.mission_Img) m.AddComponent<Image>();
        missions.missionLock_Img = new[] { Make("Mission1Lock", missions.transform, false), Make("Mission2Lock", missions.transform, false) };
        missions.totalMissions = 2;
        missions.totalLevel_txt = Label("Level", missions.transform);
        missions.Msg = Label("Message", missions.transform);
        // Ten entries, as many as the ten levels KS_Controller gets in GamePlay.
        missions.NoOfTargetToKill = new[] { 1, 2, 2, 3, 3, 4, 4, 5, 5, 6 };
        missions.nextBtn = Make("NextButton", missions.transform);
        missions.lockBtn = Make("LockButton", missions.transform, false);

        VehicleSelection vehicles = ui.vehicleSelectionPanel.AddComponent<VehicleSelection>();
        vehicles.popUp = popUp;
        vehicles.parent = canvas.gameObject;
        // Five locks, all shown at start; five is also the number of player cars in GamePlayScene.
        vehicles.vehicleLocks = new GameObject[5];
        for (int i = 0; i < 5; i++) vehicles.vehicleLocks[i] = Make("Vehicle" + i + "Lock", vehicles.transform);

        MissileScreenUI missiles = ui.missileScreenUI.AddComponent<MissileScreenUI>();
        missiles.loadingUI = menu.loadingUI;
        missiles.popUp = popUp;
        missiles.parent = canvas.gameObject;
        missiles.missilePackList = new[] { 2000, 5000, 9000 };
        missiles.progressSlider = Make("Progress", missiles.transform).AddComponent<Scrollbar>();

        DailySpinUIController spin = ui.backSpin.AddComponent<DailySpinUIController>();
        // Four rewards; the daily spin picks one of them with equal chance.
        spin.rewardList = new[] { 100, 200, 300, 500 };
        spin.popUp = popUp;
        spin.parent = canvas.gameObject;
    }

    static GameObject PopUpPrefab(string name, string action)
    {
        GameObject go = Engine.Prefab(Make(name));
        PopUp popUp = go.AddComponent<PopUp>();
        popUp.title = Label("Title", go.transform);
        popUp.msg = Label("Message", go.transform);
        popUp.buttonText = Label("ButtonText", go.transform);
        // The video button starts hidden.
        popUp.videobtn = Make("VideoButton", go.transform, false);
        popUp.action = action;
        return go;
    }

    // ---- a city level: the player on foot, a car to enter and a place to park it ----

    static void GamePlay()
    {
        Transform canvas = Make("Canvas").transform;
        UIManager ui = Hud(canvas);
        // Hud builds GameplayUI but returns only the UIManager, so the panel is reached as the
        // exit button's parent.
        GameObject gameplayUI = ui.exitButton.transform.parent.gameObject;
        Make("MobileButtons", canvas).AddComponent<RCCMobileButtons>();

        GameObject mainCamera = Make("Main Camera");
        // The MainCamera tag is what Camera.main looks for.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        RCCCarCamera follow = mainCamera.AddComponent<RCCCarCamera>();
        GameObject introCamera = Make("IntroCamera", null, false);
        introCamera.AddComponent<Camera>();

        PlayerCtrl player = Player();
        // The same main camera serves as the fighter camera and, through RCCCarCamera on it, as
        // the vehicle camera.
        PlayerInputCtrl input = PlayerInput(canvas, gameplayUI, player, mainCamera.GetComponent<Camera>(), follow);

        // Level1 starts inactive, so LevelController's Awake does not run at AddComponent. It runs
        // only when the level is activated, after the tasks and mission controllers below are set;
        // in an active level, Awake would see an empty task list.
        GameObject level = Make("Level1", null, false);
        // The car stands 8 units ahead of the player start (z 10 against z 2); the parking zone is
        // 30 units past the car (z 40).
        EnterExitController car = TrafficCar(level.transform, new Vector3(4f, 0f, 10f));
        CarParkingController parking = ParkingZone(level.transform, new Vector3(4f, 0f, 40f));
        LevelController levelController = level.AddComponent<LevelController>();
        // Tasks run in this order: get into the car, then park it.
        levelController.tasks = new[] { LevelController.MissionTask.CarDrive, LevelController.MissionTask.Parking };
        levelController.missionCarDrive.carDriveController = car;
        levelController.missionCarParking.parkingController = parking;

        KS_Controller ks = Make("LevelManager").AddComponent<KS_Controller>();
        GameObject start = Make("PlayerStart", level.transform);
        start.transform.position = new Vector3(0f, 0f, 2f);
        // The ten levels of a mission all play this one level.
        ks.gameLevels = new KS_Controller.GameLevel[10];
        // Level names run "1" to "10"; every level shares the one level object and player start.
        for (int i = 0; i < 10; i++) ks.gameLevels[i] = new KS_Controller.GameLevel { levelN0 = (i + 1).ToString(), LevelObj = level, playerPos = start };
        ks.player = player.gameObject;
        ks.mainCamera = mainCamera;
        ks.gameUiManager = ui;

        GameObject popupObject = Make("MessagePopup", canvas, true, typeof(RectTransform));
        Message_Popup popup = popupObject.AddComponent<Message_Popup>();
        popup.POPUP = Make("Panel", popupObject.transform, true, typeof(RectTransform));
        popup.POPUP.AddComponent<Image>();
        // The tween is disabled so the popup does not move until it is enabled.
        popup.POPUP.AddComponent<TweenPosition>().enabled = false;
        popup.Title = Label("Title", popup.POPUP.transform);
        popup.Message1 = Label("Message", popup.POPUP.transform);
        popup.Message2 = Label("Hint", popup.POPUP.transform);
        popup.Img = Make("Image", popup.POPUP.transform).AddComponent<Image>();
        popup.MainCameraObj = mainCamera;
        popup.startManagerCamObj = introCamera;
        popup.GameplayUI = gameplayUI;
        popup.StartCameraUI = Make("StartCameraUI", canvas, false);
    }

    /// <summary>The gameplay HUD with its end-of-level and pause screens.</summary>
    static UIManager Hud(Transform canvas)
    {
        UIManager ui = canvas.gameObject.AddComponent<UIManager>();
        GameObject gameplayUI = Make("GameplayUI", canvas);
        ui.exitButton = Make("ExitButton", gameplayUI.transform).AddComponent<Button>();
        // Hidden child of the exit button.
        Make("ExitInProgress", ui.exitButton.transform, false);
        ui.enterCarButton = Make("EnterCarButton", gameplayUI.transform, false);
        ui.carPicker = Make("CarPicker", gameplayUI.transform, false);
        ui.messagePanel = Make("MessagePanel", canvas, false);
        ui.messageTitle = Label("Title", ui.messagePanel.transform);
        ui.messageText = Label("Text", ui.messagePanel.transform);
        ui.pickupMoneyText = Label("PickupMoney", gameplayUI.transform);
        ui.collectedCashText = Label("CollectedCash", gameplayUI.transform);

        ui.levelCompleteUI = Make("LevelComplete", canvas, false);
        ui.levelCompleteUI.AddComponent<AudioSource>();
        LevelCompleteUI complete = ui.levelCompleteUI.AddComponent<LevelCompleteUI>();
        complete.ref_loading = Make("Loading", complete.transform, false);
        complete.totalKills = Label("Kills", complete.transform);
        complete.totalCash = Label("Cash", complete.transform);
        complete.totalScore = Label("Score", complete.transform);
        // Five stars, all hidden at start.
        complete.stars = new Image[5];
        for (int i = 0; i < 5; i++) complete.stars[i] = Make("Star" + i, complete.transform, false).AddComponent<Image>();

        ui.gameOverUI = Make("GameOver", canvas, false);
        ui.gameOverUI.AddComponent<AudioSource>();
        ui.gameOverUI.AddComponent<GameOverUI>().ref_loading = Make("Loading", ui.gameOverUI.transform, false);
        ui.pauseUI = Make("Pause", canvas, false);
        ui.pauseUI.AddComponent<PauseUI>();
        return ui;
    }

    static PlayerInputCtrl PlayerInput(Transform canvas, GameObject gameplayUI, PlayerCtrl player, Camera camera, RCCCarCamera follow)
    {
        PlayerInputCtrl input = Make("PlayerInput", canvas).AddComponent<PlayerInputCtrl>();
        input.MyPlayer = player;
        input.FighterUI = Make("FighterUI", gameplayUI.transform);
        input.VehicleUI = Make("VehicleUI", gameplayUI.transform, false);
        // The minimap sits at the scene root, not under the canvas.
        input.MiniMap = Make("MiniMap").AddComponent<MiniMap>();
        input.fighterCamera = camera;
        input.vehicleCamera = follow;
        // Weapon buttons start hidden.
        input.batButton = Make("BatButton", input.FighterUI.transform, false);
        input.pistolButton = Make("PistolButton", input.FighterUI.transform, false);
        input.rifleButton = Make("RifleButton", input.FighterUI.transform, false);
        return input;
    }

    /// <summary>The player on foot: hands, feet and bat strike through colliders, guns fire bullets.</summary>
    public static PlayerCtrl Player()
    {
        GameObject go = Make("Player");
        go.tag = "FighterPlayer";
        go.layer = 10;
        Make("HitPoint", go.transform).transform.localPosition = new Vector3(0f, 1f, 0f);
        go.AddComponent<Animator>();
        go.AddComponent<CharacterController>();
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AudioSource>();
        go.AddComponent<AnimationEventsHandler>();
        go.AddComponent<KickRayManager>();
        GunCS gun = go.AddComponent<GunCS>();
        PlayerCtrl player = go.AddComponent<PlayerCtrl>();
        player.gun = gun;
        player.healthBar = Make("HealthBar", go.transform).AddComponent<Image>();
        // One hit effect prefab is shared by all five limbs.
        GameObject effect = Engine.Prefab(Make("HitEffect"));
        player.RightHandCollider = Limb<SphereCollider>(go, "RightHand", effect);
        player.LeftHandCollider = Limb<SphereCollider>(go, "LeftHand", effect);
        player.RightFootCollider = Limb<SphereCollider>(go, "RightFoot", effect);
        player.LeftFootCollider = Limb<SphereCollider>(go, "LeftFoot", effect);
        player.BatCollider = Limb<CapsuleCollider>(go, "Bat", effect);
        player.cracks.jumpCrack = Engine.Prefab(Make("JumpCrack"));
        player.cracks.crackParticle = Engine.Prefab(Make("CrackParticle"));
        player.cracks.radius = 5f;
        // A mask of -1 has every bit set, so the blast reaches all layers.
        player.cracks.blastMask = -1;
        player.cracks.force = new[] { 5f, 3f };
        GameObject body = Make("Body", go.transform);
        body.AddComponent<SkinnedMeshRenderer>();
        player.playerBodyMesh = new[] { body };

        // The bullet prefab has no gravity and a 0.1 radius collider; it is shared by the pistol
        // and the rifle.
        GameObject bullet = Engine.Prefab(Make("Bullet"));
        bullet.tag = "PBullet";
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<BulletCS>();
        string[] names = { "Bat", "Pistol", "Rifle" };
        gun.Weapons = new GunCS.MyWeaponSystem[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject weapon = Make(names[i] + "Weapon", go.transform, false);
            GameObject muzzle = Make("Muzzle", weapon.transform);
            muzzle.transform.localPosition = new Vector3(0f, 1.2f, 0.6f);
            // Each weapon starts with 20 of 40 rounds and fires at most every 0.2 s.
            gun.Weapons[i] = new GunCS.MyWeaponSystem { _Name = names[i], Weapon = weapon, _ShootInterval = 0.2f, _BulletCapacity = 40, _BulletCount = 20 };
            // Index 0 is the bat: it gets no bullet, shot particles or shot sound; only Pistol and
            // Rifle fire. The sounds are named "PistolShot" and "RifleShot".
            if (i > 0)
            {
                gun.Weapons[i]._BulletPrefab = bullet.GetComponent<BulletCS>();
                gun.Weapons[i]._ShotParticles = muzzle.AddComponent<ParticleSystem>();
                gun.Weapons[i]._ShotSound = Clip(names[i] + "Shot");
            }
        }
        return player;
    }

    static T Limb<T>(GameObject player, string name, GameObject effect) where T : Collider
    {
        GameObject limb = Make(name, player.transform);
        // All limbs sit at the same local point, 1 up and 0.5 forward.
        limb.transform.localPosition = new Vector3(0f, 1f, 0.5f);
        DamageEffectManager damage = limb.AddComponent<DamageEffectManager>();
        damage.Effect = effect;
        damage.HitSounds = new[] { Clip("Hit") };
        return limb.AddComponent<T>();
    }

    /// <summary>A parked traffic car the player can get into: the enter trigger sits two levels
    /// below the car, as KS_Controller expects.</summary>
    public static EnterExitController TrafficCar(Transform parent, Vector3 position)
    {
        GameObject car = Make("Car", parent);
        car.tag = "Car";
        car.transform.position = position;
        car.AddComponent<Rigidbody>().mass = 1500f;
        BoxCollider box = car.AddComponent<BoxCollider>();
        box.size = new Vector3(2f, 1.5f, 4f);
        // A center at half of the 1.5 height puts the box's bottom at the car's origin.
        box.center = new Vector3(0f, 0.75f, 0f);
        MeshCollider mesh = car.AddComponent<MeshCollider>();
        // The box collider is the live one; both colliders are handed to CarAIController.
        mesh.enabled = false;
        RCCCarControllerV2 rcc = car.AddComponent<RCCCarControllerV2>();
        // The car cannot be driven and its controller does not run until something enables it.
        rcc.canControl = false;
        rcc.enabled = false;
        // The agent is off, but the obstacle is active, so the parked car still blocks navigation.
        car.AddComponent<NavMeshAgent>().enabled = false;
        car.AddComponent<NavMeshObstacle>();
        Animator door = car.AddComponent<Animator>();
        CarAIController ai = car.AddComponent<CarAIController>();
        ai.carComponents.boxCollider = box;
        ai.carComponents.meshCollider = mesh;
        ai.carComponents.CarWheels = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject wheel = Make("Wheel" + i, car.transform);
            // Even indices are on the left (x -1), and indices 0 and 1 are at the front (z 1.3);
            // e.g. wheel 3 is at (1, 0.4, -1.3).
            wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -1f : 1f, 0.4f, i < 2 ? 1.3f : -1.3f);
            wheel.AddComponent<WheelCollider>().enabled = false;
            wheel.AddComponent<RCCWheelCollider>().enabled = false;
            ai.carComponents.CarWheels[i] = wheel;
            GameObject rim = Make("Rim", wheel.transform);
            rim.AddComponent<BoxCollider>();
            TweenRotation spin = rim.AddComponent<TweenRotation>();
            spin.to = new Vector3(360f, 0f, 0f);
            spin.enabled = false;
            // Relies on wheelRotation already having at least four slots; this loop fills them and
            // does not create the array.
            ai.carComponents.wheelRotation[i] = spin;
        }
        GameObject body = Make("Body", car.transform);
        GameObject enterPoint = Make("EnterPoint", car.transform);
        // The enter point and the trigger are both 1.5 to the car's left, beside the driver's
        // door.
        enterPoint.transform.localPosition = new Vector3(-1.5f, 0f, 0f);
        GameObject trigger = Make("EnterTrigger", Make("Doors", car.transform).transform);
        trigger.transform.localPosition = new Vector3(-1.5f, 0f, 0f);
        BoxCollider zone = trigger.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        zone.size = new Vector3(2f, 2f, 3f);
        // A center at half the 2 height makes the trigger start at ground level.
        zone.center = new Vector3(0f, 1f, 0f);
        EnterExitController enter = trigger.AddComponent<EnterExitController>();
        enter.doorAnim = door;
        enter.enterPoint = enterPoint;
        enter.carBody = body;
        enter.startCamManager.FollowObject = car;
        // The intro camera looks from 5 up and 8 behind the car.
        enter.startCamManager.Offset = new Vector3(0f, 5f, -8f);
        enter.startCamManager.Title = "DRIVE";
        enter.startCamManager.Message = "Walk to the car and get in";
        enter.startCamManager.Hint = "The enter button shows beside the driver's door";
        return enter;
    }

    public static CarParkingController ParkingZone(Transform parent, Vector3 position)
    {
        GameObject zone = Make("ParkingZone", parent);
        zone.transform.position = position;
        BoxCollider box = zone.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(8f, 4f, 8f);
        CarParkingController parking = zone.AddComponent<CarParkingController>();
        parking.stopPoint = CarParkingController.StopPoint.CarParking;
        parking.parkingProgress = Make("ParkingProgress", zone.transform, false);
        Make("Fill", parking.parkingProgress.transform).AddComponent<Image>();
        // LevelController.MiniMapMarker finds this child by the name "MiniMapMarker".
        Make("MiniMapMarker", zone.transform);
        parking.startCamManager.FollowObject = zone;
        parking.startCamManager.Offset = new Vector3(0f, 10f, -10f);
        parking.startCamManager.Title = "PARKING";
        parking.startCamManager.Message = "Drive to the parking place and stop in it";
        parking.startCamManager.Hint = "Hold still until the bar is full";
        return parking;
    }

    // ---- a pursuit level: enemy cars come in waves along a waypoint loop ----

    static void GamePlayScene()
    {
        Transform canvas = Make("Canvas").transform;
        UIManager ui = Hud(canvas);
        ui.PlayerList = new GameObject[5];
        // Five player car prefabs; the count matches the five vehicle locks in the main menu.
        for (int i = 0; i < 5; i++) ui.PlayerList[i] = PlayerVehicle("PlayerCar" + i);
        // This level is active and has no tasks, so LevelController's Awake runs here and its
        // current task is None.
        Make("Level").AddComponent<LevelController>();

        GameObject mainCamera = Make("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();

        RCCAIWaypointsContainer waypoints = Make("Waypoints").AddComponent<RCCAIWaypointsContainer>();
        // Twelve points, 30° apart, on a circle of radius 50; e.g. waypoint 0 is at (0, 0, 50) and
        // waypoint 3 at (50, 0, 0).
        for (int i = 0; i < 12; i++)
        {
            float angle = i * 30f * Mathf.Deg2Rad;
            GameObject point = Make("Waypoint" + i, waypoints.transform);
            point.transform.position = new Vector3(50f * Mathf.Sin(angle), 0f, 50f * Mathf.Cos(angle));
            // Adding 90° turns each point along the circle toward the next waypoint, e.g. waypoint
            // 0 faces +x.
            point.transform.rotation = Quaternion.Euler(0f, i * 30f + 90f, 0f);
            waypoints.waypoints.Add(point.transform);
        }

        GameSceneController scene = Make("GameSceneController").AddComponent<GameSceneController>();
        // Each per-level array has ten entries: 2 enemies and 120 seconds for every level.
        scene.TotalNoOfEnemiesInEachLevel = new[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };
        scene.TotalTimeToCompleteLevel = new[] { 120, 120, 120, 120, 120, 120, 120, 120, 120, 120 };
        scene.MP = new GameSceneController.MissionProgression[10];
        for (int i = 0; i < 10; i++) scene.MP[i] = new GameSceneController.MissionProgression { A = 1, B = 1 };
        scene.rccWayPointContainer = waypoints;
        scene.EnemyPrefab = EnemyCar();
        scene.skyboxList = new[] { new Material { name = "Day" }, new Material { name = "Night" } };
        scene.Env_Textures = new Texture[] { new Texture2D(1, 1) { name = "City" }, new Texture2D(1, 1) { name = "Desert" } };
        scene.directionalLight = Make("Sun").AddComponent<Light>();
        scene.lightList = new[] { new Color32(255, 244, 214, 255), new Color32(120, 130, 200, 255) };
        scene.MissionWisePlayerPosition = new[] { Make("PlayerStart1").transform, Make("PlayerStart2").transform };
        // The second mission start is at (0, 0, -50), the same spot as waypoint 6.
        scene.MissionWisePlayerPosition[1].position = new Vector3(0f, 0f, -50f);
        scene.MissionWiseEnemyPosition = new[] { 0, 2 };
        scene.Environment = new Material { name = "Environment" };
    }

    static GameObject PlayerVehicle(string name)
    {
        GameObject car = Engine.Prefab(Make(name));
        car.tag = "Player";
        car.AddComponent<Rigidbody>().mass = 1500f;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
        RCCCarControllerV2 rcc = car.AddComponent<RCCCarControllerV2>();
        rcc.engineRunning = true;
        car.AddComponent<PlayerController>();
        return car;
    }

    static GameObject EnemyCar()
    {
        GameObject car = Engine.Prefab(Make("EnemyCar"));
        car.tag = "Enemy";
        car.AddComponent<Rigidbody>().mass = 1500f;
        car.AddComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 4f);
        car.AddComponent<RCCAICarController>();
        EnemyLocator locator = car.AddComponent<EnemyLocator>();
        locator.healthBar = Make("HealthBar", car.transform);
        locator.barFill = Make("Fill", locator.healthBar.transform).AddComponent<Image>();
        Destroyer destroyer = car.AddComponent<Destroyer>();
        // The destroyer starts disabled.
        destroyer.enabled = false;
        destroyer.explosion = Engine.Prefab(Make("Explosion"));
        EnemyController enemy = car.AddComponent<EnemyController>();
        enemy.destroyer = destroyer;
        enemy.currentHealth = 3;
        enemy.Enemy = Make("Driver", car.transform);
        enemy.enemyAnimator = enemy.Enemy.AddComponent<Animator>();
        enemy.enemyHandPos = Make("Hand", enemy.Enemy.transform);
        enemy.rifle = Make("Rifle", enemy.Enemy.transform, false);
        enemy.rocket = Make("Rocket", enemy.Enemy.transform, false);
        // Launcher order is rifle first, then rocket.
        enemy.weaponLauncher = new[] { enemy.rifle.AddComponent<WeaponLauncher>(), enemy.rocket.AddComponent<WeaponLauncher>() };
        enemy.enemyPanel = Make("EnemyPanel", car.transform, false);
        enemy.enemyCollider = Make("Body", car.transform);
        enemy.enemyCollider.AddComponent<BoxCollider>();
        enemy.enemyCollider.AddComponent<MeshRenderer>();
        enemy.enemyModel = Make("Model", enemy.Enemy.transform);
        // Three material slots on the enemy model.
        enemy.enemyModel.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material(), new Material() };
        enemy.vehicleTextures = new Texture[5];
        for (int i = 0; i < 5; i++) enemy.vehicleTextures[i] = new Texture2D(1, 1) { name = "Vehicle" + i };
        enemy.enemyTextures = new Texture[] { new Texture2D(1, 1) { name = "Enemy" } };
        return car;
    }

    // ---- helpers ----

    public static GameObject Make(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        // Components passed in are created with the object; Make("MessagePopup") uses this to get
        // a RectTransform.
        GameObject go = new GameObject(name, components);
        // worldPositionStays false keeps the new child's local position and rotation at their
        // defaults.
        if (parent != null) go.transform.SetParent(parent, false);
        // The active state is set after parenting; an inactive parent still hides an active child.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent) { return Make(name, parent).AddComponent<Text>(); }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
