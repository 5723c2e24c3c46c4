/*
 * Runs a level's mission tasks in a fixed order and keeps the kill and snatch tallies that
 * complete them. On Awake it registers itself with the GameController singleton, finds the
 * Message_Popup and copies the first task's intro into startCamManager. The game reports kills and
 * snatches through the count methods. When the tally for the current task reaches the size of that
 * task's target set, or on any snatch during a snatch task, NextTask moves currentTask on, copies
 * the next intro and shows the popup. After the last task it calls SetMission on the
 * GameController and opens the level-complete screen instead. Civilian kills can also call out the
 * police control room.
 */
using UnityEngine;

/// <summary>
/// The level's mission tasks, done in order, and its kill and snatch counters.
/// </summary>
public class LevelController : MonoBehaviour
{
    /// <summary>
    /// None is what GetCurrentTask returns once currentTask has run past the array, so it means no
    /// task is left rather than being a step to put in tasks.
    /// </summary>
    public enum MissionTask { None, CarDrive, Parking, SnatchCar, WeaponPick, Rescue, CivilianKill, GangsterKill, TerroristKill }

    /// <summary>
    /// A copy of one task's intro: what the camera follows and at which offset, an object to turn
    /// on, and the popup texts; each task controller has its own nested type of the same shape, so
    /// the intro is copied field by field.
    /// </summary>
    [System.Serializable]
    public class StartCameraManager
    {
        public GameObject FollowObject;
        public Vector3 Offset;
        public GameObject ObjectToEnable;
        public string Title;
        public string Message;
        public string Hint;
    }

    [System.Serializable]
    public class MissionCarDrive
    {
        public EnterExitController carDriveController;
    }

    [System.Serializable]
    public class MissionCarParking
    {
        public CarParkingController parkingController;
    }

    [System.Serializable]
    public class MissionRescue
    {
        public CarParkingController parkingController;
    }

    [System.Serializable]
    public class MissionSnatchCar
    {
        public SnatchCarController snatchController;
    }

    [System.Serializable]
    public class MissionWeaponPick
    {
        public WeaponPicker weaponController;
    }

    [System.Serializable]
    public class MissionCivilianKill
    {
        public CivilianGamePlayController civilianController;
    }

    [System.Serializable]
    public class MissionGangsterKill
    {
        public GangsterKillController gangsterController;
    }

    [System.Serializable]
    public class MissionTerroristKill
    {
        public TerroristKillController terroristController;
    }

    /// <summary>
    /// The array order is the order the tasks must be done in; with an empty array GetCurrentTask
    /// gives None from the start, so Awake leaves startCamManager as set in the Inspector.
    /// </summary>
    public MissionTask[] tasks = new MissionTask[0];
    /// <summary>
    /// Goes up by one per finished task and stops at tasks.Length, which marks the level as done.
    /// </summary>
    public int currentTask;

    /// <summary>
    /// Only the entries for task types listed in tasks need their controllers set, since each is
    /// read only while its own task is current.
    /// </summary>
    public MissionCarDrive missionCarDrive;
    public MissionCarParking missionCarParking;
    public MissionRescue missionRescue;
    public MissionSnatchCar missionSnatchCar;
    public MissionWeaponPick missionWeaponPick;
    public MissionCivilianKill missionCivilianKill;
    public MissionGangsterKill missionGangsterKill;
    public MissionTerroristKill missionTerroristKill;

    // Intro of the current task, read by Message_Popup; kept as set here when the level has no task.
    public StartCameraManager startCamManager;

    /// <summary>
    /// Running totals for the whole level, never reset between tasks, so kills made earlier count
    /// toward a later kill task: two civilians killed while driving leave a five-walker
    /// CivilianKill task three kills from its end, but the check runs only when a new kill comes
    /// in.
    /// </summary>
    public int civilianKilled;
    public int gangsterKilled;
    public int policeManKilled;
    public int terroristKilled;
    public int snatchCarCount;

    private Message_Popup messagePopup;

    void Awake()
    {
        // Registers this level with the GameController so other scripts can report kills to it.
        Singleton<GameController>.Instance.currentLevelController = this;
        messagePopup = FindObjectOfType<Message_Popup>();
        SetStartCamera();
    }

    /// <summary>
    /// With tasks {CarDrive, Parking}, currentTask 1 gives Parking and currentTask 2 gives None.
    /// </summary>
    public MissionTask GetCurrentTask()
    {
        if (currentTask < tasks.Length)
        {
            return tasks[currentTask];
        }
        return MissionTask.None;
    }

    public void NextTask()
    {
        // Returns at once after the level is complete, so a late report can't complete it a second
        // time.
        if (currentTask >= tasks.Length)
        {
            return;
        }
        currentTask++;
        // Runs before the branch, so the step past the last task logs None.
        print("Current Task :" + GetCurrentTask());
        if (currentTask < tasks.Length)
        {
            // The intro is copied before the popup opens, because the popup reads startCamManager.
            SetStartCamera();
            if (messagePopup)
            {
                messagePopup.ShowPopUp();
            }
        }
        else
        {
            // Past the last task: the mission is recorded on the GameController and the
            // level-complete screen opens.
            Singleton<GameController>.Instance.SetMission();
            FindObjectOfType<UIManager>().GameCompleted();
        }
    }

    // Copies the current task's intro from its controller.
    void SetStartCamera()
    {
        // For None no case matches, so startCamManager keeps the last intro; Rescue reads its
        // intro from a CarParkingController, as Parking does.
        switch (GetCurrentTask())
        {
            case MissionTask.CarDrive:
                EnterExitController.StartCameraManager drive = missionCarDrive.carDriveController.startCamManager;
                SetStartCamera(drive.FollowObject, drive.Offset, drive.ObjectToEnable, drive.Title, drive.Message, drive.Hint);
                break;
            case MissionTask.Parking:
                CarParkingController.StartCameraManager parking = missionCarParking.parkingController.startCamManager;
                SetStartCamera(parking.FollowObject, parking.Offset, parking.ObjectToEnable, parking.Title, parking.Message, parking.Hint);
                break;
            case MissionTask.Rescue:
                CarParkingController.StartCameraManager rescue = missionRescue.parkingController.startCamManager;
                SetStartCamera(rescue.FollowObject, rescue.Offset, rescue.ObjectToEnable, rescue.Title, rescue.Message, rescue.Hint);
                break;
            case MissionTask.SnatchCar:
                SnatchCarController.StartCameraManager snatch = missionSnatchCar.snatchController.startCamManager;
                SetStartCamera(snatch.FollowObject, snatch.Offset, snatch.ObjectToEnable, snatch.Title, snatch.Message, snatch.Hint);
                break;
            case MissionTask.WeaponPick:
                WeaponPicker.StartCameraManager weapon = missionWeaponPick.weaponController.startCamManager;
                SetStartCamera(weapon.FollowObject, weapon.Offset, weapon.ObjectToEnable, weapon.Title, weapon.Message, weapon.Hint);
                break;
            case MissionTask.CivilianKill:
                CivilianGamePlayController.StartCameraManager civilian = missionCivilianKill.civilianController.startCamManager;
                SetStartCamera(civilian.FollowObject, civilian.Offset, civilian.ObjectToEnable, civilian.Title, civilian.Message, civilian.Hint);
                break;
            case MissionTask.GangsterKill:
                GangsterKillController.StartCameraManager gangster = missionGangsterKill.gangsterController.startCamManager;
                SetStartCamera(gangster.FollowObject, gangster.Offset, gangster.ObjectToEnable, gangster.Title, gangster.Message, gangster.Hint);
                break;
            case MissionTask.TerroristKill:
                TerroristKillController.StartCameraManager terrorist = missionTerroristKill.terroristController.startCamManager;
                SetStartCamera(terrorist.FollowObject, terrorist.Offset, terrorist.ObjectToEnable, terrorist.Title, terrorist.Message, terrorist.Hint);
                break;
        }
    }

    void SetStartCamera(GameObject followObject, Vector3 offset, GameObject objectToEnable, string title, string message, string hint)
    {
        // A new object is built rather than the old one edited, so anything still holding the
        // previous intro keeps it unchanged.
        startCamManager = new StartCameraManager();
        startCamManager.FollowObject = followObject;
        startCamManager.Offset = offset;
        startCamManager.ObjectToEnable = objectToEnable;
        startCamManager.Title = title;
        startCamManager.Message = message;
        startCamManager.Hint = hint;
    }

    public void MiniMapMarker(GameObject target, bool show)
    {
        // Transform.Find with a plain name searches direct children only; a target without such a
        // child is left as it is.
        Transform marker = target.transform.Find("MiniMapMarker");
        if (marker)
        {
            marker.gameObject.SetActive(show);
        }
    }

    public void CivilianKillCount()
    {
        civilianKilled++;
        // The police are called once, when the kills reach the control room's limit.
        KS_Controller myController = Singleton<GameController>.Instance.myController;
        if (myController && myController.policeControlRoom && !myController.policeControlRoom.policeInAction
            && civilianKilled >= myController.policeControlRoom.actionOnCivilianKill)
        {
            myController.policeControlRoom.Danger();
        }
        // The task ends once kills reach the number of walkers the civilian controller holds: with
        // 4 walkers, the fourth civilian killed in the level ends it; the marker is hidden after
        // NextTask has already loaded the next intro.
        if (GetCurrentTask().Equals(MissionTask.CivilianKill) && civilianKilled >= missionCivilianKill.civilianController.walkingScript.Length)
        {
            NextTask();
            MiniMapMarker(missionCivilianKill.civilianController.gameObject, false);
        }
    }

    public void GangsterKillCount()
    {
        gangsterKilled++;
        // Same rule as civilians, measured against the length of the gangsters array.
        if (GetCurrentTask().Equals(MissionTask.GangsterKill) && gangsterKilled >= missionGangsterKill.gangsterController.gangsters.Length)
        {
            NextTask();
            MiniMapMarker(missionGangsterKill.gangsterController.gameObject, false);
        }
    }

    /// <summary>
    /// Only counted; no task ends on police kills.
    /// </summary>
    public void PoliceManKillCount()
    {
        policeManKilled++;
    }

    public void TerroristKillCount()
    {
        terroristKilled++;
        // Same rule as civilians, measured against the length of the terrorists array.
        if (GetCurrentTask().Equals(MissionTask.TerroristKill) && terroristKilled >= missionTerroristKill.terroristController.terrorists.Length)
        {
            NextTask();
            MiniMapMarker(missionTerroristKill.terroristController.gameObject, false);
        }
    }

    public void SnatchCarCount()
    {
        snatchCarCount++;
        // A single snatch ends a snatch task; during any other task it is only counted.
        if (GetCurrentTask().Equals(MissionTask.SnatchCar))
        {
            NextTask();
            MiniMapMarker(missionSnatchCar.snatchController.gameObject, false);
        }
    }
}
