/*
 * Builds small scenes out of helper factories inside Engine.Build, then advances simulated time
 * with Engine.Frame and Engine.Run and asserts on health, kill counters, AI states, positions, UI
 * text and the audio clips that were played. Hud, Body, Path, Walker, Thug, Traffic and Gift put
 * together the HUD, tagged bodies, waypoint paths, civilians, gangsters, AI traffic and money
 * pickups. Note turns a stream of NavMeshAgent destinations into the order of waypoints visited.
 * CombatFaultTests reuses the internal factories for edge cases: damage after death, kills counted
 * once, an empty gun and repeated pauses. Most tests call StartGame before building.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test builds its own objects, so the positions and counts it asserts depend only on what it
/// places.
/// </summary>
public class CombatTests : GameTest
{
    /// <summary>
    /// Returns the LevelController whose kill counters the tests read.
    /// </summary>
    internal static LevelController Hud()
    {
        UIManager ui = Scenes.Make("Canvas").AddComponent<UIManager>();
        // The message and game-over panels are made with false, which is how the tests make
        // objects that start inactive. The fault tests check that game over switches its panel on.
        ui.messagePanel = Scenes.Make("Message", ui.transform, false);
        ui.gameOverUI = Scenes.Make("GameOver", ui.transform, false);
        ui.pickupMoneyText = Scenes.Make("PickupMoney", ui.transform).AddComponent<Text>();
        ui.collectedCashText = Scenes.Make("CollectedCash", ui.transform).AddComponent<Text>();
        return Scenes.Make("Level").AddComponent<LevelController>();
    }

    /// <summary>
    /// Makes a tagged body at a position, with optional extra components, and a box collider
    /// standing on the ground.
    /// </summary>
    static GameObject Body(string name, string tag, Transform parent, Vector3 at, params System.Type[] types)
    {
        GameObject go = Scenes.Make(name, parent, true, types);
        go.tag = tag;
        go.transform.position = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        // A centre one unit up and a height of 2 make the box span y 0 to 2, so it rests at the
        // object's feet rather than half below the ground.
        box.center = Vector3.up;
        box.size = new Vector3(1f, 2f, 1f);
        return go;
    }

    /// <summary>
    /// Makes one child Transform per point, in the order given, and hands them to the PathManager
    /// as its waypoints.
    /// </summary>
    internal static PathManager Path(params Vector3[] points)
    {
        PathManager path = Scenes.Make("Path").AddComponent<PathManager>();
        path.waypoints = points.Select(p => { Transform t = Scenes.Make("Point", path.transform).transform; t.position = p; return t; }).ToArray();
        return path;
    }

    internal static CivilianAIController Walker(params Vector3[] points)
    {
        // The civilian stands on its first waypoint, which is also part of its own path.
        CivilianAIController civ = Body("Civilian", "Civilian", null, points[0], typeof(Animator), typeof(NavMeshAgent), typeof(Rigidbody)).AddComponent<CivilianAIController>();
        civ.path = Path(points);
        return civ;
    }

    /// <summary>
    /// Splits the gangster over two objects. The NavMeshAgent sits on the "Thug" parent and the
    /// Gangster on the "Gangster" child, so vanishing is checked on transform.parent.
    /// </summary>
    internal static Gangster Thug(Vector3 at, Gangster.Role role, string type)
    {
        Transform parent = Scenes.Make("Thug", null, true, typeof(NavMeshAgent)).transform;
        parent.position = at;
        GameObject go = Body("Gangster", "Enemy", parent, at, typeof(Animator), typeof(Rigidbody), typeof(GunCS));
        Gangster g = go.AddComponent<Gangster>();
        g.characterRole = role;
        g.isStart = true;
        g._type = type;
        g.totalHealth = 100f;
        g.MainBody = go.transform;
        g.Gun = go.GetComponent<GunCS>();
        g.Gun.projectileOrigin = Scenes.Make("Muzzle", go.transform).transform;
        // Three weapon slots, all made inactive. The patrol test expects the role's type to switch
        // on one of them (Pistol slot 1, Rifle slot 2).
        g.Gun.Weapons = new GunCS.MyWeaponSystem[3];
        for (int i = 0; i < 3; i++) g.Gun.Weapons[i] = new GunCS.MyWeaponSystem { Weapon = Scenes.Make("Weapon" + i, go.transform, false) };
        // All four limb colliders are one shared SphereCollider, so any melee limb check finds the
        // same collider.
        g.RightHandCollider = g.LeftHandCollider = g.RightFootCollider = g.LeftFootCollider = Scenes.Make("Limb", go.transform).AddComponent<SphereCollider>();
        g.BatCollider = Scenes.Make("Bat", go.transform).AddComponent<CapsuleCollider>();
        return g;
    }

    internal static CarAIController Traffic(params Vector3[] points)
    {
        EnterExitController door = Scenes.TrafficCar(null, points[0]);
        // Its enter trigger needs a KS_Controller level; traffic here is AI only.
        door.transform.parent.gameObject.SetActive(false);
        // The CarAIController sits two levels above the door, on the car's root.
        CarAIController ai = door.transform.parent.parent.GetComponent<CarAIController>();
        ai.isAICar = true;
        ai.path = Path(points);
        return ai;
    }

    /// <summary>
    /// Builds a "MoneyGift" root whose child holds a trigger and the MoneyPack. The crack test
    /// expects the root to be renamed "MoneyGift +amount".
    /// </summary>
    static GameObject Gift()
    {
        GameObject gift = Scenes.Make("MoneyGift");
        GameObject stack = Scenes.Make("MoneyStack", gift.transform);
        stack.AddComponent<BoxCollider>().isTrigger = true;
        stack.AddComponent<MoneyPack>();
        return gift;
    }

    /// <summary>
    /// Adds a destination only when it differs from the last one recorded, so per-frame samples
    /// collapse to the order of waypoints. For example b,b,c,c,a gives [b,c,a].
    /// </summary>
    static void Note(List<Vector3> seen, NavMeshAgent agent)
    {
        if (seen.Count == 0 || seen[seen.Count - 1] != agent.destination) seen.Add(agent.destination);
    }

    [Fact]
    public void PunchesAndPistolBulletsHurtTheGangsterInFront()
    {
        StartGame();
        PlayerCtrl player = null;
        Gangster thug = null, far = null;
        // The far thug sits at z -2.9, the same line the player is later moved to, so turning 90
        // degrees to face +x points the shot straight at it.
        Engine.Build(() => { Hud(); player = Scenes.Player(); thug = Thug(new Vector3(0f, 0f, 1.1f), Gangster.Role.Gangster, "Normal"); far = Thug(new Vector3(15f, 0f, -2.9f), Gangster.Role.Gangster, "Normal"); });
        Engine.Run(0.5f);
        player.punch(true);
        player.PunchRightEventActive();
        Engine.Frame();
        player.PunchRightEventDisable();
        // One punch takes 20 off the 100 health set by Thug, and the hit alerts the gangster.
        Assert.Equal(80f, thug.totalHealth);
        Assert.True(thug.Alerted);
        Assert.Contains(Singleton<GameController>.Instance.GetComponent<AudioSource>().played, c => c.name == "Punch");
        Assert.Contains(player.GetComponent<AudioSource>().played, c => c.name == "Hit");
        player.transform.position = new Vector3(0f, 0f, -2.9f);
        // Slot 1 is the pistol. Each pistol bullet takes 10, so the thug drops from 80 to 70 and
        // the far one from 100 to 90.
        player.SwitchMyWeapon(1, 1);
        player.shoot(true);
        Engine.Frame();
        player.shoot(false);
        Engine.Run(0.5f);
        Assert.Equal(70f, thug.totalHealth);
        player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        player.shoot(true);
        Engine.Frame();
        player.shoot(false);
        Engine.Run(0.5f);
        Assert.Equal(90f, far.totalHealth);
        // Half a second after each shot no bullet objects are left in the scene.
        Assert.Empty(Object.FindObjectsOfType<BulletCS>());
    }

    [Fact]
    public void KickThrowsTheCarAheadAndJumpCrackKillsCiviliansInRadius()
    {
        StartGame();
        PlayerCtrl player = null;
        GameObject car = null;
        CivilianAIController near = null, far = null;
        Engine.Build(() =>
        {
            Hud();
            player = Scenes.Player();
            // A -90 degree yaw faces -x, so the car at x -2.2 is ahead of the player and the
            // civilians at x 3 and x 9 are behind.
            player.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
            car = Body("Car", "Car", null, new Vector3(-2.2f, 0f, 0f), typeof(Rigidbody), typeof(RCCCarControllerV2), typeof(NavMeshAgent));
            near = Walker(new Vector3(3f, 0f, 0f));
            far = Walker(new Vector3(9f, 0f, 0f));
        });
        Engine.Frame();
        player.GetComponent<KickRayManager>().SetKickActive();
        Engine.Run(0.5f);
        Assert.False(car.GetComponent<RCCCarControllerV2>().enabled);
        // The kick disables the car's own controller and throws it on to somewhere between x -8
        // and x -4.
        Assert.InRange(car.transform.position.x, -8f, -4f);
        player.ShowJumpCrack();
        // The crack kills the civilian 3 units away but not the one 9 units away, and the level
        // counts that one kill.
        Assert.True(near.isDead);
        Assert.False(far.isDead);
        Assert.Equal(1, Singleton<GameController>.Instance.currentLevelController.civilianKilled);
    }

    [Fact]
    public void AiCarLoopsItsWaypointsAndAHitStopsItForTwentyToThirtySeconds()
    {
        Vector3 a = new Vector3(20f, 0f, 0f), b = new Vector3(20f, 0f, 12f), c = new Vector3(32f, 0f, 12f);
        CarAIController car = null;
        Engine.Build(() => car = Traffic(a, b, c));
        List<Vector3> seen = new List<Vector3>();
        // 300 frames give time to walk the loop a to b to c and back to b.
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            Note(seen, car.GetComponent<NavMeshAgent>());
        }
        // The car starts on a, so its first destination is b, and after c it wraps to a, showing
        // the loop.
        Assert.Equal(new[] { b, c, a, b }, seen.Take(4));
        // An Enemy-tagged body at the car's own position for one frame counts as the hit.
        GameObject enemy = Body("Enemy", "Enemy", null, car.transform.position);
        Engine.Frame();
        Object.Destroy(enemy);
        Vector3 stopped = car.transform.position;
        // Still in place at 19.9 s, driving again by 30.1 s (19.9 + 10.2), and moving after 0.5 s
        // more. The resume comes 20 to 30 s after the hit.
        Engine.Run(19.9f);
        Assert.Equal(stopped, car.transform.position);
        Engine.Run(10.2f);
        Assert.Equal(CarAIController.CarControl.AiDriving, car.carControl);
        Engine.Run(0.5f);
        Assert.NotEqual(stopped, car.transform.position);
    }

    [Fact]
    public void DetectionZonePausesAiCarsAndStopsCiviliansEnteringIt()
    {
        CarAIController car = null;
        CivilianAIController civ = null;
        Engine.Build(() =>
        {
            BoxCollider zone = Scenes.Make("Detection", null, true, typeof(Detection)).AddComponent<BoxCollider>();
            zone.isTrigger = true;
            // A 10 by 4 by 2 zone centred at z 8 covers x -5 to 5 and z 7 to 9, across both lanes.
            zone.size = new Vector3(10f, 4f, 2f);
            zone.transform.position = new Vector3(0f, 0f, 8f);
            // The car at x 2.5 and the walker at x -2 both head along +z into the zone.
            car = Traffic(new Vector3(2.5f, 0f, 0f), new Vector3(2.5f, 0f, 30f));
            civ = Walker(new Vector3(-2f, 0f, 0f), new Vector3(-2f, 0f, 30f));
        });
        Engine.Run(3f);
        Assert.Equal(CarAIController.CarControl.Non, car.carControl);
        Assert.True(civ.isStop);
        Vector3 carAt = car.transform.position, civAt = civ.transform.position;
        Engine.Run(1f);
        Assert.Equal(carAt, car.transform.position);
        Assert.Equal(civAt, civ.transform.position);
        // Both stopped before z 8, at the zone's near half. Car and walker stay put for a further
        // second.
        Assert.True(carAt.z < 8f && civAt.z < 8f);
    }

    [Fact]
    public void HoMoveCarLoopsItsPathAndShiftKeysStopAndStartIt()
    {
        CarAIManager car = null, parked = null;
        Engine.Build(() =>
        {
            // This car is not marked isAICar and has no path, so the shift keys must leave it as
            // it is.
            parked = Body("Parked", "Car", null, new Vector3(20f, 0f, 0f), typeof(RCCCarControllerV2), typeof(Rigidbody)).AddComponent<CarAIManager>();
            GameObject go = Body("Car", "Car", null, Vector3.zero, typeof(RCCCarControllerV2), typeof(MeshCollider));
            car = go.AddComponent<CarAIManager>();
            car.isAICar = true;
            car.pathManger = Path(Vector3.zero, new Vector3(0f, 0f, 10f), new Vector3(10f, 0f, 10f));
            car.carComponents.boxCollider = go.GetComponent<BoxCollider>();
            car.carComponents.meshCollider = go.GetComponent<MeshCollider>();
            // An empty wheel array means the car is run with no wheel tweens.
            car.carComponents.wheelRotation = new TweenRotation[0];
        });
        Engine.Run(8f);
        // 40 units at 5 a second round the 34.1-unit loop: back on its first side.
        Assert.Equal(0f, car.transform.position.x, 3);
        Assert.InRange(car.transform.position.z, 5f, 6.5f);
        // RightShift stops the AI car and sets it to Non. LeftShift sets it back to AiDriving and
        // it moves on.
        Engine.HoldKey(KeyCode.RightShift, true);
        Engine.Frame();
        Vector3 stopped = car.transform.position;
        Engine.Run(1f);
        Assert.Equal(stopped, car.transform.position);
        Assert.Equal(CarAIManager.CarControl.Non, car.carControl);
        Engine.HoldKey(KeyCode.LeftShift, true);
        Engine.Run(1f);
        Assert.Equal(CarAIManager.CarControl.AiDriving, car.carControl);
        Assert.NotEqual(stopped, car.transform.position);
        Assert.Equal(CarAIManager.CarControl.Non, parked.carControl);
        Assert.True(parked.GetComponent<RCCCarControllerV2>().enabled);

        // Taken over while paused: the resume timer leaves it be; back on AI, it hits a car never started.
        car.PauseCar();
        car.carControl = CarAIManager.CarControl.PlayerDriving;
        // 31 s is past the longest resume delay, yet the car stays with the player.
        Engine.Run(31f);
        Assert.Equal(CarAIManager.CarControl.PlayerDriving, car.carControl);
        car.StartAICar();
        // The parked car is put at (5,0,10), on the path's second leg from (0,0,10) to (10,0,10),
        // in the resumed car's way.
        parked.transform.position = new Vector3(5f, 0f, 10f);
        // Console output is captured for 7 s to assert that no exception text is logged, and is
        // always restored in finally.
        TextWriter console = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try { Engine.Run(7f); } finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void CiviliansWalkTheirPathBothWaysAndAPunchStopsOneUntilItWalksOn()
    {
        StartGame();
        Vector3 a = new Vector3(10f, 0f, 0f), b = new Vector3(10f, 0f, 6f), c = new Vector3(16f, 0f, 6f);
        PlayerCtrl player = null;
        CivilianAIController front = null, back = null;
        Engine.Build(() =>
        {
            Hud();
            player = Scenes.Player();
            front = Walker(a, b, c);
            back = Walker(a, b, c);
            // BackPath walks the same waypoints in reverse.
            back.followPath = CivilianAIController.Path.BackPath;
        });
        List<Vector3> forward = new List<Vector3>(), backward = new List<Vector3>();
        for (int i = 0; i < 300; i++)
        {
            Engine.Frame();
            Note(forward, front.GetComponent<NavMeshAgent>());
            Note(backward, back.GetComponent<NavMeshAgent>());
        }
        // Walking forward, the first destination is the start point a itself, and after c it wraps
        // to a. Going back it runs c, b, a, then c.
        Assert.Equal(new[] { a, b, c, a }, forward.Take(4));
        Assert.Equal(new[] { c, b, a, c }, backward.Take(4));
        // The player is put 0.8 units behind the walker on z, within punch reach.
        player.transform.position = front.transform.position + new Vector3(0f, 0f, -0.8f);
        player.PunchRightEventActive();
        Engine.Frame();
        player.PunchRightEventDisable();
        Assert.True(front.isStop);
        // The punch takes 20 (100 to 80) and stops the walker. It stays still through 9.9 s and is
        // walking again by 20.4 s.
        Assert.Equal(80f, front.totalHealth);
        Vector3 stopped = front.transform.position;
        Engine.Run(9.9f);
        Assert.Equal(stopped, front.transform.position);
        Engine.Run(10.5f);
        Assert.NotEqual(stopped, front.transform.position);
    }

    [Fact]
    public void GangstersPatrolArmedAndAlertedOnesRunAtThePlayer()
    {
        StartGame();
        PlayerCtrl player = null;
        Gangster gangster = null, terrorist = null;
        GangsterKillController gangsters = null;
        TerroristKillController terrorists = null;
        Engine.Build(() =>
        {
            Hud();
            player = Scenes.Player();
            gangster = Thug(new Vector3(0f, 0f, 20f), Gangster.Role.Gangster, "Pistol");
            terrorist = Thug(new Vector3(20f, 0f, 0f), Gangster.Role.Terrorist, "Rifle");
            gangsters = Scenes.Make("Gangsters").AddComponent<GangsterKillController>();
            gangsters.gangsters = new[] { gangster };
            terrorists = Scenes.Make("Terrorists").AddComponent<TerroristKillController>();
            terrorists.terrorists = new[] { terrorist };
        });
        Engine.Frame();
        // A "Pistol" gangster shows only weapon slot 1 and a "Rifle" terrorist only slot 2.
        Assert.Equal(new[] { false, true, false }, gangster.Gun.Weapons.Select(w => w.Weapon.activeSelf));
        Assert.Equal(new[] { false, false, true }, terrorist.Gun.Weapons.Select(w => w.Weapon.activeSelf));
        Engine.Run(7f);
        Assert.NotEqual(new Vector3(0f, 0f, 20f), gangster.transform.position);
        // Distances are taken from the world origin. Once alerted, each must close in by more than
        // 5 units within 2 s.
        float gangsterAway = gangster.transform.position.magnitude, terroristAway = terrorist.transform.position.magnitude;
        gangsters.AlertGangsters();
        terrorists.AlertOtherTerrorist();
        Engine.Run(2f);
        Assert.True(gangster.transform.position.magnitude < gangsterAway - 5f);
        Assert.True(terrorist.transform.position.magnitude < terroristAway - 5f);
        // A target 15 to 30 units off that keeps moving stays the destination.
        for (int i = 0; i < 30; i++)
        {
            player.transform.position = gangster.transform.position + new Vector3(20f + i * 0.1f, 0f, 0f);
            Engine.Frame();
            // The chased destination is the player's first child, not the player's root, and it is
            // refreshed every frame while the target moves.
            Assert.Equal(player.transform.GetChild(0).position, gangster.Agent.destination);
        }
    }

    [Fact]
    public void CrackedGangstersDieCountedByRoleDropCashAndVanishAfterThreeSeconds()
    {
        StartGame();
        PlayerCtrl player = null;
        Gangster gangster = null, terrorist = null;
        LevelController level = null;
        Engine.Build(() =>
        {
            level = Hud();
            player = Scenes.Player();
            // At 3 units from the player, the gangster and the terrorist are both inside the
            // crack's radius.
            gangster = Thug(new Vector3(0f, 0f, 3f), Gangster.Role.Gangster, "Normal");
            gangster.MoneyPack = Engine.Prefab(Gift());
            terrorist = Thug(new Vector3(3f, 0f, 0f), Gangster.Role.Terrorist, "Normal");
        });
        Engine.Frame();
        player.ShowJumpCrack();
        Assert.Equal(1, level.gangsterKilled);
        Assert.Equal(1, level.terroristKilled);
        Assert.Equal(0, level.policeManKilled);
        MoneyPack cash = Object.FindObjectOfType<MoneyPack>();
        // The dropped cash is 50 to 199, and the gift's root name carries the amount.
        Assert.InRange(cash.SpecificCarCash, 50, 199);
        Assert.Equal("MoneyGift +" + cash.SpecificCarCash, cash.transform.root.name);
        // The bodies vanish between 2.9 and 3.1 s after death, and it is the parent "Thug" object
        // that is switched off.
        Engine.Run(2.9f);
        Assert.True(gangster.transform.parent.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(gangster.transform.parent.gameObject.activeSelf);
        Assert.False(terrorist.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void WalkingIntoMoneyCreditsTheCashAndRemovesThePickup()
    {
        StartGame();
        PlayerCtrl player = null;
        GameObject gift = null;
        Engine.Build(() =>
        {
            Hud();
            player = Scenes.Player();
            gift = Gift();
            gift.transform.position = new Vector3(0f, 0f, 5f);
            gift.GetComponentInChildren<MoneyPack>().SpecificCarCash = 150;
        });
        UIManager ui = Object.FindObjectOfType<UIManager>();
        // Cash already earned is set straight on the UI. The saved total from Constants then holds
        // only the 150 picked up, while the UI shows 100 + 150 = 250.
        ui.TotalCashEarn = 100;
        Engine.Frame();
        player.transform.position = new Vector3(0f, 0f, 5f);
        Engine.Frame();
        Assert.Equal("+150", ui.pickupMoneyText.text);
        Assert.Equal(250, ui.TotalCashEarn);
        Assert.Equal("250", ui.collectedCashText.text);
        Assert.Equal(150, Constants.GetTotalCash());
        Assert.Contains(Singleton<GameController>.Instance.GetComponent<AudioSource>().played, c => c.name == "CashCollect");
        // Unity's bool conversion is false for a destroyed object, so this checks that the pickup
        // was removed.
        Assert.False(gift);
    }
}

/// <summary>
/// Edge cases for damage, kill counting, firing and pausing, using the internal factories of
/// CombatTests.
/// </summary>
public class CombatFaultTests : GameTest
{
    [Fact]
    public void PlayerDiesAtZeroAndIgnoresDamageAfterDeath()
    {
        StartGame();
        PlayerCtrl player = null;
        Engine.Build(() => { CombatTests.Hud(); player = Scenes.Player(); });
        Engine.Frame();
        GameObject gameOver = Object.FindObjectOfType<UIManager>().gameOverUI;
        // 100 damage empties the bar and shows game over. After the panel is hidden by hand,
        // another 50 keeps health at 0 and does not show it again.
        player.Damage(100f);
        Assert.Equal(0f, player.healthBar.fillAmount);
        Assert.True(player.isDead);
        Assert.True(gameOver.activeSelf);
        gameOver.SetActive(false);
        player.Damage(50f);
        Assert.Equal(0f, player.totalHealth);
        Assert.False(gameOver.activeSelf);
    }

    [Fact]
    public void GangsterDiesAtZeroAndIsCountedOnce()
    {
        StartGame();
        LevelController level = null;
        Gangster thug = null;
        Engine.Build(() => { level = CombatTests.Hud(); Scenes.Player(); thug = CombatTests.Thug(new Vector3(0f, 0f, 10f), Gangster.Role.Gangster, "Normal"); });
        Engine.Frame();
        // 60 damage alerts without killing. A further 40 reaches exactly 0 and counts the kill,
        // and a later 50 neither counts again nor takes health below 0.
        thug.Damage(60f);
        Assert.Equal(0, level.gangsterKilled);
        Assert.True(thug.Alerted);
        thug.Damage(40f);
        Assert.Equal(1, level.gangsterKilled);
        thug.Damage(50f);
        Assert.Equal(1, level.gangsterKilled);
        Assert.Equal(0f, thug.totalHealth);
    }

    [Fact]
    public void PedestriansDieAtExactlyZeroAndAreCountedOnce()
    {
        StartGame();
        LevelController level = null;
        CivilianAIController civ = null;
        WalkingEnemyController walker = null;
        Engine.Build(() =>
        {
            level = CombatTests.Hud();
            civ = CombatTests.Walker(Vector3.zero);
            walker = Scenes.Make("Walker", null, true, typeof(Animator), typeof(hoMove)).AddComponent<WalkingEnemyController>();
            walker.characterRole = WalkingEnemyController.Role.Gangster;
        });
        Engine.Frame();
        // Exactly 100 damage kills both the civilian and the walking enemy. A further 20 changes
        // no counter, and the civilian is deactivated by 4.1 s.
        civ.Damage(100f);
        walker.Damage(100f);
        Assert.Equal(1, level.civilianKilled);
        Assert.Equal(1, level.gangsterKilled);
        civ.Damage(20f);
        walker.Damage(20f);
        Assert.Equal(1, level.civilianKilled);
        Assert.Equal(1, level.gangsterKilled);
        Engine.Run(4.1f);
        Assert.False(civ.gameObject.activeSelf);
    }

    [Fact]
    public void GunFiresOncePerIntervalAndClicksWhenEmpty()
    {
        StartGame();
        PlayerCtrl player = null;
        Engine.Build(() =>
        {
            CombatTests.Hud();
            player = Scenes.Player();
            // Three pistol rounds, with a named empty sound so that its clicks can be counted.
            player.gun.Weapons[1]._BulletCount = 3;
            player.gun.Weapons[1]._EmptySound = new AudioClip { name = "Empty" };
        });
        Engine.Frame();
        List<AudioClip> played = player.GetComponent<AudioSource>().played;
        player.SwitchMyWeapon(1, 1);
        player.shoot(true);
        // Holding fire for 2 s gives exactly 3 shots and then 6 or 7 empty clicks.
        Engine.Run(2f);
        Assert.Equal(3, played.Count(c => c.name == "PistolShot"));
        Assert.InRange(played.Count(c => c.name == "Empty"), 6, 7);
        // Two Reload calls in a row still leave the gun firing: 4 to 6 more shots in the next
        // second.
        player.gun.Reload();
        player.gun.Reload();
        Engine.Run(1f);
        Assert.InRange(played.Count(c => c.name == "PistolShot"), 7, 9);
    }

    [Fact]
    public void AHitWhilePausedStartsNoSecondResumeTimer()
    {
        CarAIController car = null;
        Engine.Build(() => car = CombatTests.Traffic(Vector3.zero, new Vector3(0f, 0f, 40f)));
        Engine.Frame();
        // The second hit comes 5 s into the pause. The loop then waits up to 1500 frames for the
        // single resume.
        car.PauseCar();
        Engine.Run(5f);
        car.PauseCar();
        for (int i = 0; i < 1500 && car.carControl != CarAIController.CarControl.AiDriving; i++) Engine.Frame();
        Assert.Equal(CarAIController.CarControl.AiDriving, car.carControl);
        // A fresh pause must last 15 s, so no timer left over from the earlier second hit resumes
        // the car early.
        car.PauseCar();
        Engine.Run(15f);
        Assert.Equal(CarAIController.CarControl.Non, car.carControl);

        // Taken by the player during the pause; once the AI is restarted, hits pause it again.
        car.carControl = CarAIController.CarControl.PlayerDriving;
        // 15 + 16 = 31 s after the pause, past any resume delay, the player-driven car must not be
        // taken back.
        Engine.Run(16f);
        car.carControl = CarAIController.CarControl.Non;
        car.StartAICar();
        car.PauseCar();
        Assert.Equal(CarAIController.CarControl.Non, car.carControl);
    }

    [Fact]
    public void HittingAFriendsAlertCivilianAlertsEveryoneOnlyOnce()
    {
        StartGame();
        PlayerCtrl player = null;
        CivilianAIController friend = null, walker = null;
        Gangster attacker = null;
        Engine.Build(() =>
        {
            LevelController level = CombatTests.Hud();
            player = Scenes.Player();
            // At z 1.1 the friend is within reach of the player's punch.
            friend = CombatTests.Walker(new Vector3(0f, 0f, 1.1f));
            friend.alert = CivilianAIController.Alert.FriendsAlert;
            walker = CombatTests.Walker(new Vector3(10f, 0f, 0f), new Vector3(10f, 0f, 30f));
            attacker = CombatTests.Thug(new Vector3(-10f, 0f, 10f), Gangster.Role.Gangster, "Normal");
            CivilianGamePlayController civilians = Scenes.Make("Civilians").AddComponent<CivilianGamePlayController>();
            civilians.walkingScript = new[] { friend, walker };
            civilians.attackerScript = new[] { attacker };
            level.missionCivilianKill.civilianController = civilians;
        });
        Engine.Frame();
        player.PunchRightEventActive();
        Engine.Frame();
        player.PunchRightEventDisable();
        // Hitting the FriendsAlert civilian stops the other walker and alerts the attacker. The
        // walker moves again after 20.5 s.
        Assert.True(walker.isStop);
        Assert.True(attacker.Alerted);
        Engine.Run(20.5f);
        Assert.False(walker.isStop);
        player.PunchRightEventActive();
        Engine.Frame();
        // Two 20-point punches leave the friend at 60, but this second hit does not stop the
        // walker again.
        Assert.Equal(60f, friend.totalHealth);
        Assert.False(walker.isStop);
    }
}
