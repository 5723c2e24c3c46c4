using UnityEngine;

/// <summary>
/// Player side of the HUD: on-foot and vehicle controls, their cameras and the weapon buttons.
/// </summary>
public class PlayerInputCtrl : MonoBehaviour
{
    public PlayerCtrl MyPlayer;
    public GameObject FighterUI;
    public GameObject VehicleUI;
    public MiniMap MiniMap;
    public Camera fighterCamera;
    public RCCCarCamera vehicleCamera;
    public GameObject batButton;
    public GameObject pistolButton;
    public GameObject rifleButton;

    private UIManager uiManager;

    void Awake()
    {
        Singleton<GameController>.Instance._playerController = this;
        uiManager = FindObjectOfType<UIManager>();
    }

    void Start()
    {
        UpdateWeapons();
    }

    public void StartFighter(Transform spawnPoint)
    {
        // Turned off while moved so the CharacterController doesn't snap it back.
        MyPlayer.gameObject.SetActive(false);
        MyPlayer.transform.position = spawnPoint.position;
        MyPlayer.transform.rotation = spawnPoint.rotation;
        MyPlayer.gameObject.SetActive(true);
        VehicleUI.SetActive(false);
        FighterUI.SetActive(true);
        vehicleCamera.gameObject.SetActive(false);
        fighterCamera.gameObject.SetActive(true);
        MiniMap.setPlayer(MyPlayer.transform);
    }

    public void StartVehicle()
    {
        // The level has just spawned the player's vehicle.
        GameObject vehicle = FindObjectOfType<LevelProperties>().PlayerVehicle.Vehicle;
        RCCCarControllerV2 car = vehicle.GetComponent<RCCCarControllerV2>();
        car.canControl = true;
        if (!car.engineRunning)
        {
            car.KillOrStartEngine();
        }
        FighterUI.SetActive(false);
        VehicleUI.SetActive(true);
        fighterCamera.gameObject.SetActive(false);
        vehicleCamera.gameObject.SetActive(true);
        vehicleCamera.playerCar = vehicle.transform;
        MiniMap.setPlayer(vehicle.transform);
    }

    public Camera getFighterCamera()
    {
        return fighterCamera;
    }

    public void CarPicker(bool show)
    {
        uiManager.setCarPicker(show);
    }

    public void UpdateWeapons()
    {
        batButton.SetActive(PlayerPrefs.GetInt("MyBat", 0) == 1);
        pistolButton.SetActive(PlayerPrefs.GetInt("MyPistol", 0) == 1);
        rifleButton.SetActive(PlayerPrefs.GetInt("MyRifle", 0) == 1);
    }

    // The selected weapon is the player's ShootTypeIndex, which is also its animator shoot type.
    public void ChangePlayerMode()
    {
        MyPlayer.ChangePlayerMode(MyPlayer.ShootTypeIndex, MyPlayer.ShootTypeIndex);
    }
}
