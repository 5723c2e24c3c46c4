/*
 * Sets up a gameplay scene from the choices held by GameController. Awake reads the level's enemy
 * counts and spawns the first wave at the mission's waypoint. Start finds the UIManager, places
 * the chosen vehicle, and applies the mission's skybox, light colour and environment texture. Each
 * wave is every enemy of one type, taken in order A through E, and the level ends once all five
 * counts are used up. Mission arrays are indexed by SelectedMission-1 and level arrays by
 * SelectedLevel-1, so mission 1 and level 1 both map to index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSceneController : MonoBehaviour
{
	/// <summary>
	/// Indexed by level number minus one, like TotalTimeToCompleteLevel and MP.
	/// </summary>
	public int[] TotalNoOfEnemiesInEachLevel;

	public int[] TotalTimeToCompleteLevel;

	private List<Transform> WayPointList;

	public RCCAIWaypointsContainer rccWayPointContainer;

	private RCCAICarController rccAICarController;

	public GameObject EnemyPrefab;

    /// <summary>
    /// One entry per level, holding that level's enemy count per type and how many are still to
    /// spawn.
    /// </summary>
    public GameSceneController.MissionProgression[] MP;

	private GameObject enemyObj;

	/// <summary>
	/// Set to the size of the wave just spawned; GenerateEnemy spawns nothing while it is nonzero,
	/// so it must return to 0 before another wave.
	/// </summary>
	public int enemyWaveCount;

	[HideInInspector]
	public UIManager uiManager;

	private int levelNo;

    public Material[] skyboxList;
    public Texture[] Env_Textures;
	public Light directionalLight;
	public Color32[] lightList;
    public Transform[] MissionWisePlayerPosition;
	/// <summary>
	/// Waypoint index where each mission's first enemy spawns.
	/// </summary>
	public int[] MissionWiseEnemyPosition;
	public Material Environment;
	private void Awake()
	{
		this.levelNo = 0;

		// Waypoints are read in Awake because EnemyInstantiate places enemies on them straight
		// away.
		this.WayPointList = this.rccWayPointContainer.waypoints;

		// Counts are loaded before the first wave so that GenerateEnemy sees them.
		this.SetEnemyValue();

		this.GenerateEnemy(EnemySpowningPoint());
		
	}
	private void Start()
	{
		// Found before PlayerInitialize, which takes the vehicle prefab from its PlayerList.
		this.uiManager = UnityEngine.Object.FindObjectOfType<UIManager>();
		this.PlayerInitialize();
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.PlayIngameMusic();
		}
		SetEnvironment();

		Environment.mainTexture= Env_Textures[Singleton<GameController>.Instance.SelectedMission-1]; 
	}
	private int EnemySpowningPoint()
	{
		int wayPointIndex =MissionWiseEnemyPosition[Singleton<GameController>.Instance.SelectedMission-1];
		return wayPointIndex;
	}
 

	/// <summary>
	/// Clones the selected vehicle from UIManager.PlayerList and gives it the position and angles
	/// of the mission's spawn point.
	/// </summary>
	public void PlayerInitialize()
	{
		int vehicleId = Singleton<GameController>.Instance.SelectedVehicle;

		Transform spawnPoint = MissionWisePlayerPosition[Singleton<GameController>.Instance.SelectedMission-1];
		GameObject vehicle = UnityEngine.Object.Instantiate(this.uiManager.PlayerList[vehicleId].gameObject);
		vehicle.transform.position = spawnPoint.position;
		vehicle.transform.localEulerAngles = spawnPoint.localEulerAngles;
	}

	public int GetTotalTargetTokill()
	{
		return this.TotalNoOfEnemiesInEachLevel[this.levelNo];
	}

	public int GetTotalTimeTokill()
	{
		return this.TotalTimeToCompleteLevel[this.levelNo];
	}

	/// <summary>
	/// The Set methods add, so this copies each Inspector count into its remaining counter; calling
	/// it twice would double the counts.
	/// </summary>
	private void SetEnemyValue()
	{
		this.levelNo = Singleton<GameController>.Instance.SelectedLevel - 1;
		this.MP[this.levelNo].SetA(this.MP[this.levelNo].A);
		this.MP[this.levelNo].SetB(this.MP[this.levelNo].B);
		this.MP[this.levelNo].SetC(this.MP[this.levelNo].C);
		this.MP[this.levelNo].SetD(this.MP[this.levelNo].D);
		this.MP[this.levelNo].SetE(this.MP[this.levelNo].E);
	}

	/// <summary>
	/// Spawns only the first type with a nonzero remainder, then subtracts the number spawned. With
	/// A at 3 and B at 2, the first call spawns three A enemies and leaves A at 0, and the next
	/// call spawns the two B. When every remainder is 0 it shows the ending message, marks the game
	/// complete and calls LevelCompleted after 5 s.
	/// </summary>
	public void GenerateEnemy(int wayPointIndex)
	{
		if (this.enemyWaveCount != 0)
		{
			return;
		}
		int enemyCount = 0;
		if (this.MP[this.levelNo].GetA() != 0)
		{
			enemyCount = this.MP[this.levelNo].GetA();
			int spawned = this.EnemyInstantiate(enemyCount, wayPointIndex, "A");
			this.MP[this.levelNo].SetA(-spawned);
			this.enemyWaveCount = spawned;
		}
		else if (this.MP[this.levelNo].GetB() != 0)
		{
			enemyCount = this.MP[this.levelNo].GetB();
			int spawned = this.EnemyInstantiate(enemyCount, wayPointIndex, "B");
			this.MP[this.levelNo].SetB(-spawned);
			this.enemyWaveCount = spawned;
		}
		else if (this.MP[this.levelNo].GetC() != 0)
		{
			enemyCount = this.MP[this.levelNo].GetC();
			int spawned = this.EnemyInstantiate(enemyCount, wayPointIndex, "C");
			this.MP[this.levelNo].SetC(-spawned);
			this.enemyWaveCount = spawned;
		}
		else if (this.MP[this.levelNo].GetD() != 0)
		{
			enemyCount = this.MP[this.levelNo].GetD();
			int spawned = this.EnemyInstantiate(enemyCount, wayPointIndex, "D");
			this.MP[this.levelNo].SetD(-spawned);
			this.enemyWaveCount = spawned;
		}
		else if (this.MP[this.levelNo].GetE() != 0)
		{
			enemyCount = this.MP[this.levelNo].GetE();
			int spawned = this.EnemyInstantiate(enemyCount, wayPointIndex, "E");
			this.MP[this.levelNo].SetE(-spawned);
			this.enemyWaveCount = spawned;
		}
		else
		{
			this.uiManager.EndingMsg("All Suspects are Apprehended!", "Check this is not allowed"); 
			Singleton<GameController>.Instance.isGameCompleted = true;
			base.Invoke("LevelCompleted", 5f);
		}
	}

    private void LevelCompleted()
    {
        this.uiManager.GameCompleted();
    }

    /// <summary>
    /// Each enemy is placed two waypoints past the one before it. With the prefab's currentWaypoint
    /// c and wayPointIndex 5, enemies go to waypoints c+5, c+7 and c+9. The AI then heads for
    /// waypoint 5+2i, and the waypoint list must reach the highest index used.
    /// </summary>
    private int EnemyInstantiate(int numEnemy, int wayPointIndex, string wave)
	{
		int spawned = 0;
		
		for (int i = 0; i < numEnemy; i++)
		{
			this.enemyObj = UnityEngine.Object.Instantiate(this.EnemyPrefab, Vector3.zero, Quaternion.identity);
			this.rccAICarController = this.enemyObj.GetComponent<RCCAICarController>();

			this.enemyObj.transform.position = this.WayPointList[this.rccAICarController.currentWaypoint + i + wayPointIndex+i].position;
			this.enemyObj.transform.localEulerAngles = this.WayPointList[this.rccAICarController.currentWaypoint + i + wayPointIndex+i].localEulerAngles;
			this.rccAICarController.currentWaypoint = wayPointIndex + i + i;
			// The letter sets the new enemy's type and kill reward.
			this.enemyObj.GetComponent<EnemyController>().SetBehavior(wave);

			spawned++;
		}
		return spawned;
	}

    private void SetEnvironment()
    {
        // Index 0 holds the skybox and light colour for mission 1.
        RenderSettings.skybox = skyboxList[Singleton<GameController>.Instance.SelectedMission-1];
		directionalLight.color = lightList[Singleton<GameController>.Instance.SelectedMission-1];
    }

	/// <summary>
	/// A to E are counts per enemy type set in the Inspector, and the private counters track how
	/// many are still to spawn. Each Set adds its argument rather than replacing the value, and
	/// each Get returns the running total.
	/// </summary>
	[Serializable]
	public class MissionProgression
	{
		public int A;
		public int B;
		public int C;

		public int D;
		public int E;

		private int a_val;

		private int b_val;

		private int c_val;

		private int d_val;

		private int e_val;

		public void SetA(int val)
		{
			this.a_val += val;
		}

		public int GetA()
		{
			return this.a_val;
		}

		public void SetB(int val)
		{
			this.b_val += val;
		}

		public int GetB()
		{
			return this.b_val;
		}

		public void SetC(int val)
		{
			this.c_val += val;
		}

		public int GetC()
		{
			return this.c_val;
		}

		public void SetD(int val)
		{
			this.d_val += val;
		}

		public int GetD()
		{
			return this.d_val;
		}

		public void SetE(int val)
		{
			this.e_val += val;
		}

		public int GetE()
		{
			return this.e_val;
		}
	}
}
