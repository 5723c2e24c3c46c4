/*
 * Exercises the vehicle and fighter gameplay end to end: static factories assemble small object
 * trees (missions, HUD, waypoint path, enemy car, fighter, grenade, ground, level), and each xUnit
 * fact builds a scene from them inside an Engine.Build callback, advances the engine with Frame or
 * Run, then asserts on the resulting objects. The GameTest base constructor resets the engine
 * before every fact, so no state carries between tests, but objects made by several Build calls in
 * one test stay together in the same world. The second class reuses the first class's factories
 * through the static import, and VehicleDamageProbe stands in for a player car that records damage
 * sent to it.
 */
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Scenes;
using static UnityEngine.Object;
using static VehicleTests;
using Controls = LevelProperties.MyTypeOfPlayer;
using Fighters = LevelProperties.EnemyFighters;
using FType = LevelProperties.EnemyFighters.EnemyType;
using Vehicles = LevelProperties.EnemyVehicles;
using VType = LevelProperties.EnemyVehicles.EnemyType;

public class VehicleTests : GameTest
{
    /// <summary>
    /// Builds one Mission whose root holds On and Off children plus `levels` Level entries, each
    /// with its own LevelGame, On and Off objects, all parented to the mission root; Mission(2)
    /// therefore adds eight children under the root.
    /// </summary>
    internal static Mission Mission(int levels)
    {
        GameObject go = Make("Mission");
        Transform t = go.transform;
        Mission m = new Mission { MissionGame = go, ActiveObjects = Make("On", t), DeactiveObjects = Make("Off", t) };
        m.Levels = new Level[levels];
        for (int i = 0; i < levels; i++)
            m.Levels[i] = new Level { LevelGame = Make("Level" + i, t), ActiveObjects = Make("On" + i, t), DeactiveObjects = Make("Off" + i, t) };
        return m;
    }

    /// <summary>
    /// Assembles the UI and input objects a level expects to find, passing `player` through as the
    /// input's player (null when omitted). Panels, pickers, tutorial steps and both control UIs
    /// start inactive, so a test can tell exactly which ones the level or handler switched on.
    /// </summary>
    internal static PlayerInputCtrl Hud(PlayerCtrl player = null)
    {
        UIManager ui = Make("Canvas").AddComponent<UIManager>();
        ui.messagePanel = Make("Message", null, false);
        ui.carPicker = Make("CarPicker", null, false);
        ui.tutorialSteps = new[] { Make("Step0", null, false), Make("Step1", null, false) };
        // Two car prefabs, Car0 and Car1, each carrying a car controller and PlayerController; the
        // selected vehicle index picks among these.
        ui.PlayerList = new[] { "Car0", "Car1" }.Select(n => Engine.Prefab(Make(n, null, true, typeof(RCCCarControllerV2), typeof(PlayerController)))).ToArray();
        PlayerInputCtrl input = Make("Input").AddComponent<PlayerInputCtrl>();
        input.MyPlayer = player;
        input.FighterUI = Make("FighterUI", null, false);
        input.VehicleUI = Make("VehicleUI", null, false);
        input.MiniMap = Make("MiniMap").AddComponent<MiniMap>();
        input.fighterCamera = Make("FighterCamera", null, true, typeof(Camera)).GetComponent<Camera>();
        input.vehicleCamera = Make("VehicleCamera", null, false).AddComponent<RCCCarCamera>();
        // The bat, pistol and rifle buttons all point to one shared object.
        input.batButton = input.pistolButton = input.rifleButton = Make("Buttons");
        return input;
    }

    /// <summary>
    /// Returns a four-point waypoint route used by both the player car and enemy cars.
    /// </summary>
    internal static RCCAIWaypointsContainer Path()
    {
        RCCAIWaypointsContainer path = Make("Path").AddComponent<RCCAIWaypointsContainer>();
        for (int i = 0; i < 4; i++)
            path.waypoints.Add(Make("Point" + i, path.transform).transform);
        // IndexOf gives each point its own index, so points sit at x = 0, 10, 20, 30 on z = 30;
        // index 2, for example, is (20, 0, 30).
        path.waypoints.ForEach(w => w.position = new Vector3(10f * path.waypoints.IndexOf(w), 0f, 30f));
        return path;
    }

    /// <summary>
    /// Builds an enemy car tagged Enemy with an AI controller, a health bar child and a disabled
    /// Destroyer; tests read Destroyer.enabled as the sign that the enemy has died.
    /// </summary>
    internal static EnemyController EnemyCar()
    {
        GameObject car = Make("EnemyCar");
        car.tag = "Enemy";
        car.AddComponent<BoxCollider>();
        car.AddComponent<RCCAICarController>();
        car.AddComponent<EnemyLocator>().healthBar = Make("HealthBar", car.transform);
        car.AddComponent<Destroyer>().enabled = false;
        EnemyController e = car.AddComponent<EnemyController>();
        // The driver object serves as both the enemy body and the hand position, and carries the
        // Animator the tests read canFire from.
        e.Enemy = e.enemyHandPos = Make("Driver", car.transform);
        e.enemyAnimator = e.Enemy.AddComponent<Animator>();
        e.rifle = Make("Rifle", e.Enemy.transform, false);
        e.rocket = Make("Rocket", e.Enemy.transform, false);
        // Launcher index 0 belongs to the rifle and index 1 to the rocket; the gun test hangs its
        // bullet prefab on index 0.
        e.weaponLauncher = new[] { e.rifle.AddComponent<WeaponLauncher>(), e.rocket.AddComponent<WeaponLauncher>() };
        e.enemyPanel = Make("Panel", car.transform, false);
        e.enemyCollider = Make("Body", car.transform, true, typeof(BoxCollider), typeof(MeshRenderer));
        e.enemyModel = Make("Model", e.Enemy.transform, true, typeof(SkinnedMeshRenderer));
        e.enemyModel.GetComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { new Material(), new Material(), new Material() };
        e.vehicleTextures = Enumerable.Range(0, 5).Select(i => (Texture)new Texture2D(1, 1)).ToArray();
        e.enemyTextures = new Texture[] { new Texture2D(1, 1) };
        return e;
    }

    /// <summary>
    /// Builds a fighter prefab whose Gangster component sits on a child named Body, so a spawned
    /// fighter's root name is read through transform.parent.
    /// </summary>
    internal static GameObject Fighter()
    {
        GameObject root = Engine.Prefab(Make("Fighter", null, true, typeof(NavMeshAgent), typeof(EnemyLocator)));
        GameObject body = Make("Body", root.transform, true, typeof(Animator));
        Gangster g = body.AddComponent<Gangster>();
        g.Gun = body.AddComponent<GunCS>();
        g.MainBody = body.transform;
        // All four limb colliders share one SphereCollider.
        g.RightHandCollider = g.LeftHandCollider = g.RightFootCollider = g.LeftFootCollider = body.AddComponent<SphereCollider>();
        g.BatCollider = body.AddComponent<CapsuleCollider>();
        return root;
    }

    /// <summary>
    /// Builds a grenade prefab with physics, a small box collider and an explosion child that stays
    /// disabled until it goes off.
    /// </summary>
    internal static GameObject Grenade()
    {
        GameObject grenade = Engine.Prefab(Make("Grenade", null, true, typeof(Rigidbody)));
        grenade.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        grenade.AddComponent<Grenade>().explosionObj = Explosion(grenade.transform);
        return grenade;
    }

    /// <summary>
    /// Detonator and DetonatorForce start disabled; tests treat an enabled Detonator as an
    /// explosion having happened.
    /// </summary>
    internal static GameObject Explosion(Transform parent)
    {
        GameObject explosion = Make("Explosion", parent);
        explosion.AddComponent<Detonator>().enabled = false;
        explosion.AddComponent<DetonatorForce>().enabled = false;
        return explosion;
    }

    /// <summary>
    /// A 400 by 400 slab one unit thick, centred half a unit down so its top face lies at y = 0.
    /// </summary>
    internal static void Ground()
    {
        BoxCollider ground = Make("Ground").AddComponent<BoxCollider>();
        ground.size = new Vector3(400f, 1f, 400f);
        ground.center = new Vector3(0f, -0.5f, 0f);
    }

    /// <summary>
    /// Turns `go` into a playable level with the given starting controls, an enemy car prefab and a
    /// fighter prefab; callers fill in enemy lists and spawn points afterwards.
    /// </summary>
    internal static LevelProperties Level(GameObject go, Controls controls)
    {
        go.AddComponent<NavMeshAgent>();
        LevelProperties level = go.AddComponent<LevelProperties>();
        level.StartingControls = controls;
        level.Vehicle_Enemy_Prefab = Engine.Prefab(EnemyCar().gameObject);
        level.Fighter_Enemy_Prefab = Fighter();
        return level;
    }

    /// <summary>
    /// Expects the handler to open the selected level of the default mission, place the chosen car
    /// on the path and spawn vehicles one frame before fighters.
    /// </summary>
    [Fact]
    public void MissionHandlerStartsSelectedVehicleLevel()
    {
        GameController game = Singleton<GameController>.Instance;
        game.SelectedLevel = 2;
        game.SelectedVehicle = 1;
        // Marks the tutorial as finished so the handler opens the selected level instead of the
        // tutorial level.
        PlayerPrefs.SetString("MyTutorial", "Done");
        MissionHandler handler = null;
        LevelProperties level = null;
        RCCAIWaypointsContainer path = null;
        PlayerInputCtrl input = null;
        Engine.Build(() =>
        {
            input = Hud();
            handler = Make("Missions").AddComponent<MissionHandler>();
            handler.Missions = new[] { Mission(2), Mission(1) };
            // The level object starts inactive, so the assertions below confirm the handler itself
            // switches it on.
            handler.Missions[0].Levels[1].LevelGame.SetActive(false);
            level = Level(handler.Missions[0].Levels[1].LevelGame, Controls.Vehicle);
            path = Path();
            level.PlayerVehicle.Name = "MyCar";
            level.VehicleEnemies = new[] { new Vehicles { Name = "Van", EnemyVehicleType = VType.EnemyWithGun, spwaningIndex = 2, path = path } };
            level.FighterEnemies = new[] { new Fighters { Name = "Thug", EnemyFighterType = FType.Pistol, Count = 1 } };
        });

        Mission[] m = handler.Missions;
        // Expects SelectedLevel 2 to open Levels[1], one-based, while Levels[0] and the whole
        // second mission stay off.
        Assert.True(m[0].MissionGame.activeSelf && m[0].Levels[1].LevelGame.activeSelf && m[0].Levels[1].ActiveObjects.activeSelf);
        Assert.False(m[0].Levels[1].DeactiveObjects.activeSelf || m[0].Levels[0].LevelGame.activeSelf || m[1].MissionGame.activeSelf || m[1].ActiveObjects.activeSelf);
        RCCCarControllerV2 car = FindObjectOfType<RCCCarControllerV2>();
        Assert.Equal("MyCar", car.name);
        // The player car is expected at waypoint 0 of the path, (0, 0, 30).
        Assert.Equal(path.waypoints[0].position, car.transform.position);
        Assert.True(car.canControl && car.engineRunning && input.VehicleUI.activeSelf && FindObjectOfType<UIManager>().carPicker.activeSelf);
        Assert.Equal(car.transform, input.vehicleCamera.playerCar);

        // One frame later the vehicle enemy appears at its spawning index, waypoint 2 at (20, 0,
        // 30), and its AI starts from that same waypoint.
        Engine.Frame();
        EnemyController enemy = FindObjectOfType<EnemyController>();
        Assert.Equal("Van", enemy.name);
        Assert.Equal(path.waypoints[2].position, enemy.transform.position);
        RCCAICarController ai = enemy.GetComponent<RCCAICarController>();
        Assert.True(ai.waypointsContainer == path && ai.currentWaypoint == 2 && enemy.rifle.activeSelf);
        Assert.Equal(EnemyController.EnemyType.EnemyWithGun, enemy.selectedType);
        // No fighter exists yet; fighters only appear on the following frame.
        Assert.Null(FindObjectOfType<Gangster>());

        Engine.Frame();
        Gangster fighter = FindObjectOfType<Gangster>();
        Assert.Equal("Thug", fighter.transform.parent.name);
        Assert.Equal(Gangster.Weapon.Pistol, fighter.GansgterWeapon);
        // The fighter must land within spawnRadius of the level's position.
        Assert.True(Vector3.Distance(fighter.transform.position, level.transform.position) <= level.spawnRadius);
    }

    /// <summary>
    /// With no tutorial flag stored after the reset, the handler is expected to open the tutorial
    /// level and record the flag as "None".
    /// </summary>
    [Fact]
    public void FirstRunOpensTutorialFighterLevel()
    {
        MissionHandler handler = null;
        LevelProperties level = null;
        PlayerInputCtrl input = null;
        Engine.Build(() =>
        {
            input = Hud(Player());
            handler = Make("Missions").AddComponent<MissionHandler>();
            handler.TutorialLevel = Make("Tutorial", null, false);
            level = Level(handler.TutorialLevel, Controls.Fighter);
            level.spawnPointForPlayerFighter = Make("Spawn").transform;
            level.spawnPointForPlayerFighter.position = new Vector3(5f, 0f, 8f);
            level.FighterEnemies = new[] { new Fighters { EnemyFighterType = FType.Bat, Count = 1 } };
        });

        Assert.Equal("None", PlayerPrefs.GetString("MyTutorial"));
        GameObject[] steps = FindObjectOfType<UIManager>().tutorialSteps;
        // Only the first tutorial step is shown, and the level is flagged as the tutorial.
        Assert.True(steps[0].activeSelf && !steps[1].activeSelf && handler.TutorialLevel.activeSelf && level.isTutorialLevel);
        // The player is moved onto the fighter spawn point set during the build.
        Assert.Equal(new Vector3(5f, 0f, 8f), input.MyPlayer.transform.position);
        Assert.True(input.FighterUI.activeSelf && !input.VehicleUI.activeSelf);

        Engine.Run(0.04f);
        Gangster fighter = FindObjectOfType<Gangster>();
        Assert.Equal(Gangster.Weapon.Bat, fighter.GansgterWeapon);
        // After 0.04 seconds the bat fighter exists and has already been alerted.
        Assert.True(fighter.Alerted);
    }

    /// <summary>
    /// A gun enemy at the origin must find a player 40 units ahead, start firing on a fixed delay,
    /// shoot along +z and die cleanly.
    /// </summary>
    [Fact]
    public void GunEnemyFiresAtPlayerInRangeAndDies()
    {
        StartGame();
        EnemyController enemy = null;
        GameObject player = null;
        Engine.Build(() =>
        {
            player = Make("PlayerCar", null, true, typeof(PlayerController));
            player.transform.position = new Vector3(0f, 0f, 40f);
            enemy = EnemyCar();
            // Gives the rifle launcher a bullet prefab, so its clones can be found by name.
            enemy.weaponLauncher[0].Missile = Engine.Prefab(Make("Bullet", null, true, typeof(Rigidbody)));
        });
        enemy.setBehaviour("EnemyWithGun");

        Engine.Run(1f);
        // Within one second the enemy has picked up the player.
        Assert.Equal(player, enemy.Player);
        Engine.Run(1f);
        // At two seconds canFire is still off, and it switches on only on the next frame, which
        // pins the firing delay to that boundary.
        Assert.False(enemy.enemyAnimator.GetBool("canFire"));
        Engine.Frame();
        Assert.True(enemy.enemyAnimator.GetBool("canFire"));
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Engine.Run(0.4f);
        // About 0.4 seconds after canFire turns on, a bullet exists moving toward the player
        // faster than 20 units per second.
        Assert.True(GameObject.Find("Bullet(Clone)").GetComponent<Rigidbody>().velocity.z > 20f);

        enemy.TakeDamage(100);
        Assert.True(enemy.GetComponent<Destroyer>().enabled);
        // Death is expected to play a clip named Voice on the GameController's audio source.
        Assert.Equal("Voice", Singleton<GameController>.Instance.GetComponent<AudioSource>().played.Last().name);
        Engine.Frame();
        // The health bar is gone one frame after death.
        Assert.Null(GameObject.Find("HealthBar"));
    }

    /// <summary>
    /// A mine under the player car must damage, disable and spin it at once, and a grenade enemy
    /// must throw a grenade that later explodes and disappears.
    /// </summary>
    [Fact]
    public void GrenadeAndMineExplode()
    {
        EnemyController enemy = null;
        GameObject player = null, mine = null;
        Engine.Build(() =>
        {
            Ground();
            player = Make("PlayerCar", null, true, typeof(Rigidbody), typeof(BoxCollider), typeof(PlayerController), typeof(RCCCarControllerV2), typeof(VehicleDamageProbe));
            player.tag = "Player";
            player.GetComponent<Rigidbody>().mass = 1f;
            player.transform.position = new Vector3(0f, 0f, 20f);
            mine = Make("Mine", null, true, typeof(BoxCollider));
            mine.transform.position = player.transform.position;
            // The mine's collider is a trigger placed on the car, so it fires on the first frame.
            mine.GetComponent<BoxCollider>().isTrigger = true;
            mine.AddComponent<Mine>().explosionObj = Explosion(mine.transform);
            enemy = EnemyCar();
            enemy.grenadePrefab = Grenade();
        });
        enemy.setBehaviour("EnemyWithGrenade");

        Engine.Frame();
        // The probe expects exactly 10 damage from one mine.
        Assert.Equal(10f, player.GetComponent<VehicleDamageProbe>().damage);
        Assert.False(player.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(player.GetComponent<Rigidbody>().angularVelocity.y > 0f);
        Assert.True(GameObject.Find("Explosion").GetComponent<Detonator>().enabled);
        Assert.Null(GameObject.Find("Mine"));

        // By 6.2 seconds a grenade is in flight toward +z, where the player sits.
        Engine.Run(6.2f);
        Rigidbody grenade = FindObjectOfType<Grenade>().GetComponent<Rigidbody>();
        Assert.True(grenade.velocity.z > 0f);
        Engine.Run(1f);
        Assert.Null(FindObjectOfType<Grenade>());
        // Exactly one enabled Detonator remains at the root of the hierarchy once the grenade is
        // gone.
        Assert.Single(FindObjectsOfType<Detonator>(), d => d.enabled && d.transform.parent == null);
    }

    /// <summary>
    /// Plays the real gameplay scene for mission 2: two waves of one enemy each, then a
    /// level-complete screen after a delay of about five seconds.
    /// </summary>
    [Fact]
    public void PursuitWavesEndInLevelComplete()
    {
        StartGame();
        Singleton<GameController>.Instance.SelectedMission = 2;
        Engine.LoadScene("GamePlayScene");
        Engine.Frame();
        GameSceneController scene = FindObjectOfType<GameSceneController>();
        // The scene is expected to place the player at (0, 0, -50).
        Assert.Equal(new Vector3(0f, 0f, -50f), FindObjectOfType<PlayerController>().transform.position);
        EnemyController first = FindObjectOfType<EnemyController>();
        Assert.True(Vector3.Distance(scene.rccWayPointContainer.waypoints[2].position, first.transform.position) < 1f);

        // Three damage is enough to kill these enemies; the next wave appears one frame later.
        first.TakeDamage(3);
        Engine.Frame();
        EnemyController second = FindObjectsOfType<EnemyController>().Last();
        Assert.NotEqual(first, second);
        second.TakeDamage(3);
        GameObject complete = FindObjectOfType<UIManager>().levelCompleteUI;
        // The screen must still be hidden at 4.9 seconds and shown by 5.1 seconds after the last
        // kill.
        Engine.Run(4.9f);
        Assert.False(complete.activeSelf);
        Engine.Run(0.2f);
        Assert.True(complete.activeSelf);
        // Total cash after two kills is expected to read 500.
        Assert.Equal("500", complete.GetComponent<LevelCompleteUI>().totalCash.text);
    }

    /// <summary>
    /// Holding the left mouse button with Mouse X at 1 must yaw the camera 5 degrees in one frame;
    /// the scroll wheel then shortens the distance, and a wall between camera and target pulls the
    /// camera in.
    /// </summary>
    [Fact]
    public void CameraOrbitsZoomsAndPullsIn()
    {
        CameraCustomControls cam = null;
        Engine.Build(() =>
        {
            cam = Make("Camera").AddComponent<CameraCustomControls>();
            cam.transform.position = new Vector3(0f, 0f, -10f);
            cam.target = Make("Target").transform;
        });
        Engine.HoldKey(KeyCode.Mouse0, true);
        Engine.SetAxis("Mouse X", 1f);
        Engine.Frame();
        Assert.Equal(5f, cam.transform.eulerAngles.y, 3);
        Assert.Equal(11f, cam.distance, 3);

        Engine.HoldKey(KeyCode.Mouse0, false);
        Engine.SetAxis("Mouse ScrollWheel", 1f);
        Engine.Frame();
        // One scroll step takes the distance from 11 down to 7.
        Assert.Equal(7f, cam.distance, 3);

        Engine.SetAxis("Mouse ScrollWheel", 0f);
        // A wall centred at z = -3 sits between the camera and the target at the origin.
        BoxCollider wall = Make("Wall").AddComponent<BoxCollider>();
        wall.size = new Vector3(10f, 10f, 1f);
        wall.transform.position = new Vector3(0f, 0f, -3f);
        Engine.Frame();
        Assert.Equal(2.5f, cam.distance, 2);
    }

    /// <summary>
    /// Checks four small effects over timed runs: a slider turning to face its target, a fade, a
    /// helicopter rotation reset and a self-destroying object.
    /// </summary>
    [Fact]
    public void EffectsFaceTurnFadeAndExpire()
    {
        FollowSlider slider = null;
        Heli heli = null;
        Fading fading = null;
        GameObject spark = null;
        Engine.Build(() =>
        {
            slider = Make("Slider").AddComponent<FollowSlider>();
            slider.target = Make("Target").transform;
            slider.target.position = new Vector3(10f, 0f, 10f);
            heli = Make("Heli").AddComponent<Heli>();
            heli.transform.localRotation = Quaternion.Euler(10f, 20f, 30f);
            fading = Make("Fade").AddComponent<Fading>();
            spark = Make("Spark");
            spark.AddComponent<DestroyGameObject>().time = 1f;
        });
        Engine.Run(0.5f);
        // A target at (10, 0, 10) seen from the origin gives a yaw of atan2(10, 10) = 45 degrees.
        Assert.Equal(45f, slider.transform.eulerAngles.y, 3);
        Assert.Equal(0.6f, fading.alpha, 3);
        Assert.Equal(0.8f, fading.BeginFade(1));
        Engine.Run(0.2f);
        // Alpha moves at 0.8 per second here: 0.6 plus 0.8 times 0.2 gives 0.76.
        Assert.Equal(0.76f, fading.alpha, 3);
        heli.SetRotaion();
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, heli.transform.localRotation), 3);
        Engine.Run(0.2f);
        // At 0.9 seconds the spark with a one-second lifetime still exists, and by 1.1 seconds it
        // is gone.
        Assert.True(spark);
        Engine.Run(0.2f);
        Assert.False(spark);
    }

    /// <summary>
    /// One tap at (640, 360): the button is pressed for one frame and released on the next.
    /// </summary>
    static void Tap()
    {
        Engine.SetMouse(new Vector3(640f, 360f, 0f));
        Engine.HoldKey(KeyCode.Mouse0, true);
        Engine.Frame();
        Engine.HoldKey(KeyCode.Mouse0, false);
        Engine.Frame();
    }

    /// <summary>
    /// Cube a sits on layer 8 in front of the main camera and cube b on layer 9 in front of a
    /// second camera at x = 20; each tap must colour the picked cube red and turn the other blue.
    /// </summary>
    [Fact]
    public void TapPicksCubesThroughLayersAndCameras()
    {
        GameObject a = null, b = null;
        MultiCameraUI cameras = null;
        MultiLayerUI layers = null;
        Engine.Build(() =>
        {
            GameObject main = Make("Main Camera", null, true, typeof(Camera));
            main.tag = "MainCamera";
            main.transform.position = new Vector3(0f, 0f, -10f);
            EasyTouch touch = Make("EasyTouch").AddComponent<EasyTouch>();
            touch.touchCameras.Add(new EasyTouch.ECamera { camera = main.GetComponent<Camera>() });
            Make("CubeSelect").AddComponent<CubeSelect>();
            a = Make("Cube", null, true, typeof(BoxCollider), typeof(MeshRenderer));
            a.layer = 8;
            b = Make("Cube", null, true, typeof(BoxCollider), typeof(MeshRenderer));
            b.layer = 9;
            b.transform.position = new Vector3(20f, 0f, 0f);
            GameObject ui = Make("UI");
            layers = ui.AddComponent<MultiLayerUI>();
            cameras = ui.AddComponent<MultiCameraUI>();
            cameras.cam2 = Make("Camera2", null, true, typeof(Camera)).GetComponent<Camera>();
            cameras.cam2.transform.position = new Vector3(20f, 0f, -10f);
        });
        // The blue the tests expect a cube that is not picked to turn.
        Color blue = new Color(60 / 255f, 143 / 255f, 201 / 255f, 1f);
        Color Of(GameObject cube) => cube.GetComponent<Renderer>().material.color;
        Tap();
        Assert.Equal(Color.red, Of(a));

        // With Layer1(false) and the second camera added, the tap picks b through the second
        // camera.
        layers.Layer1(false);
        cameras.AddCamera2(true);
        Tap();
        Assert.Equal(new[] { blue, Color.red }, new[] { Of(a), Of(b) });

        layers.Layer1(true);
        Tap();
        Assert.Equal(new[] { Color.red, blue }, new[] { Of(a), Of(b) });

        cameras.AddCamera2(false);
        layers.Layer1(false);
        // With the second camera removed and Layer1(false) again, nothing is picked, so the
        // colours from the previous tap stay.
        Tap();
        Assert.Equal(new[] { Color.red, blue }, new[] { Of(a), Of(b) });
    }
}

/// <summary>
/// Checks wave order, out-of-range mission picks, spawn order with tutorial hold-back, and enemies
/// that must not fire, explode or play their death clip twice.
/// </summary>
public class VehicleFaultTests : GameTest
{
    [Fact]
    public void WavesComeInOrderAToEOnlyAfterTheWaveDies()
    {
        StartGame();
        Engine.LoadScene("GamePlayScene");
        Engine.Frame();
        GameSceneController scene = FindObjectOfType<GameSceneController>();
        // Wave C is given two enemies and waves D and E one each; the expected list shows two
        // missile enemies in a row.
        scene.MP[0].SetC(2);
        scene.MP[0].SetD(1);
        scene.MP[0].SetE(1);
        var waves = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 5; i++)
        {
            scene.GenerateEnemy(0);
            // Only enemies whose Destroyer is still disabled are live; ToArray takes a snapshot
            // before TakeDamage changes that state.
            foreach (EnemyController enemy in FindObjectsOfType<EnemyController>().Where(e => !e.destroyer.enabled).ToArray())
            {
                waves.Add(enemy.selectedType + " " + enemy.destroyer.CashPrice);
                enemy.TakeDamage(3);
            }
            Engine.Frame();
        }
        // Waves arrive A to E with cash rising by 100 per type: 100 + 200 + 300 + 300 + 400 + 500
        // = 1800.
        Assert.Equal(new[] { "EnemyWithCar 100", "EnemyWithGun 200", "EnemyWithMissile 300", "EnemyWithMissile 300", "EnemyWithGrenade 400", "EnemyWithMine 500" }, waves);
        Assert.Equal(1800, FindObjectOfType<UIManager>().TotalCashEarn);
        Assert.True(Singleton<GameController>.Instance.isGameCompleted);
    }

    [Fact]
    public void MissionHandlerOutOfRangeLeavesLevelsOff()
    {
        PlayerPrefs.SetString("MyTutorial", "Done");
        GameController game = Singleton<GameController>.Instance;
        // Each pair of mission and level is checked against two missions of two levels; none of
        // the three may switch on any level or the second mission's root.
        foreach (int[] pick in new[] { new[] { 3, 1 }, new[] { 1, 3 }, new[] { 0, 1 } })
        {
            game.SelectedMission = pick[0];
            game.SelectedLevel = pick[1];
            Mission[] missions = null;
            Engine.Build(() => missions = Handler().Missions);
            Assert.DoesNotContain(missions.SelectMany(m => m.Levels), l => l.LevelGame.activeInHierarchy || l.ActiveObjects.activeInHierarchy);
            Assert.False(missions[1].MissionGame.activeSelf);
        }
        // In Test mode MissionNo 1 must open the first level of the second mission and leave the
        // first mission's root off.
        Engine.Build(() =>
        {
            MissionHandler handler = Handler();
            handler.Test = true;
            handler.MissionNo = 1;
        });
        Mission[] tested = FindObjectOfType<MissionHandler>().Missions;
        Assert.True(tested[1].Levels[0].LevelGame.activeInHierarchy);
        Assert.False(tested[0].MissionGame.activeSelf);
    }

    /// <summary>
    /// A handler holding two missions of two levels each.
    /// </summary>
    static MissionHandler Handler()
    {
        MissionHandler handler = Make("Missions").AddComponent<MissionHandler>();
        handler.Missions = new[] { Mission(2), Mission(2) };
        return handler;
    }

    [Fact]
    public void LevelSpawnsVehiclesBeforeFightersAndTutorialHoldsFighters()
    {
        LevelProperties level = null;
        Engine.Build(() =>
        {
            Hud(Player());
            level = Level(Make("Level"), Controls.Vehicle);
            level.isTutorialLevel = true;
            RCCAIWaypointsContainer path = Path();
            level.VehicleEnemies = new[] { VType.EnemyWithMine, VType.EnemyWithCar }.Select(t => new Vehicles { EnemyVehicleType = t, path = path }).ToArray();
            level.FighterEnemies = new[] { new Fighters { EnemyFighterType = FType.Bat }, new Fighters { EnemyFighterType = FType.Normal, Count = 2 }, new Fighters { EnemyFighterType = FType.Rifle, Count = 1 } };
        });
        // The Bat entry sets no Count and spawns nothing, so the total is 2 vehicles + 2 + 1
        // fighters = 5.
        Assert.Equal(5, level.getTotalEnemies());
        Engine.Run(1f);
        Assert.Equal(new[] { EnemyController.EnemyType.EnemyWithMine, EnemyController.EnemyType.EnemyWithCar }, FindObjectsOfType<EnemyController>().Select(e => e.selectedType));
        Assert.Empty(FindObjectsOfType<Gangster>());
        level.spawnFightersNow();
        Engine.Run(1f);
        Assert.Equal(new[] { Gangster.Weapon.Normal, Gangster.Weapon.Normal, Gangster.Weapon.Rifle }, FindObjectsOfType<Gangster>().Select(g => g.GansgterWeapon));
    }

    [Fact]
    public void EnemiesHoldFireAndGrenadesSpareEnemies()
    {
        StartGame();
        EnemyController car = null;
        GameObject grenade = null, player = null;
        Engine.Build(() =>
        {
            car = EnemyCar();
            Ground();
            // The player starts inactive and is switched on after 1.5 seconds, so the enemy has to
            // find it late.
            player = Make("PlayerCar", null, false, typeof(PlayerController));
            player.transform.position = new Vector3(0f, 0f, 5f);
            grenade = Grenade();
        });
        car.setBehaviour("EnemyWithCar");
        // The grenade is dropped two units above the ground near the car.
        Instantiate(grenade, new Vector3(3f, 2f, 0f), Quaternion.identity);
        Engine.Run(1.5f);
        player.SetActive(true);
        Engine.Run(4.5f);
        Assert.Equal(car.Player, player);
        Assert.False(car.enemyAnimator.GetBool("canFire"));
        Assert.NotNull(FindObjectOfType<Grenade>());
        Assert.False(GameObject.Find("Explosion").GetComponent<Detonator>().enabled);

        car.TakeDamage(100);
        car.TakeDamage(100);
        Assert.Single(Singleton<GameController>.Instance.GetComponent<AudioSource>().played, c => c.name == "Voice");
    }
}

/// <summary>
/// Acts as a player car that adds up every TakeDamage amount it receives, so tests can read the
/// total.
/// </summary>
public class VehicleDamageProbe : MonoBehaviour
{
    public float damage;
    void TakeDamage(float amount) { damage += amount; }
}
