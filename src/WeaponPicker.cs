/*
 * Turns a trigger zone into a hold-to-collect weapon pickup. While the FighterPlayer-tagged object
 * stays inside during the WeaponPick task, a progress bar fills. When it is full, the weapon is
 * stored in PlayerPrefs, equipped, and the level advances to its next task. Leaving the zone
 * resets progress, and picked blocks all further handling.
 */
using UnityEngine;

public class WeaponPicker : MonoBehaviour
{
    // camera set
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

	public enum Weapon
    {
        Non,
        Bat,
        Pistol,
        Rifle
    }
    public Weapon pickerWeapon;

    public StartCameraManager startCamManager;
    public GameObject weaponsObj;

    public bool picked;
    public float progressValue;

    public GameObject progressBar;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag.Equals("FighterPlayer") && !picked)
        {
            if (Singleton<GameController>.Instance.currentLevelController.GetCurrentTask().Equals(LevelController.MissionTask.WeaponPick))
            {
                // The first qualifying physics step only shows the bar; filling begins on the
                // steps after it.
                if (!progressBar.activeInHierarchy)
                {
                    progressBar.SetActive(true);
                }
                else
                {
                    // The fill is drawn before it rises by 0.01, and pickup fires once the value
                    // passes 1. That takes about a hundred physics steps, roughly two seconds at
                    // the default 0.02 fixed step.
                    progressBar.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().fillAmount = progressValue;
                    progressValue += 0.01f;
                    if (progressValue > 1 && !picked)
                    {
                        picked = true;
                        weaponsObj.SetActive(false);
                        if (progressBar.activeInHierarchy)
                        {
                            progressBar.SetActive(false);
                            progressValue = 0;
                        }
                        // Each weapon type writes its own PlayerPrefs flag and then calls
                        // UpdateWeapons. A Non picker writes no flag but still advances the task
                        // below.
                        if (pickerWeapon.Equals(Weapon.Bat))
                        {
                            PlayerPrefs.SetInt("MyBat", 1);
                            Singleton<GameController>.Instance._playerController.UpdateWeapons();
                            // For the bat, SwitchMyWeapon(0,0) runs only when the player was out
                            // of combat mode. The pistol and rifle switch to (1,1) and (2,2)
                            // whether or not the mode changed.
                            if (!Singleton<GameController>.Instance.playerController.CombatMode)
                            {
                                Singleton<GameController>.Instance._playerController.ChangePlayerMode();
                                Singleton<GameController>.Instance.playerController.SwitchMyWeapon(0,0); // simple for polish
                            }
                        }

                        else if (pickerWeapon.Equals(Weapon.Pistol))
                        {
                            PlayerPrefs.SetInt("MyPistol", 1);
                            Singleton<GameController>.Instance._playerController.UpdateWeapons();
                            if (!Singleton<GameController>.Instance.playerController.CombatMode)
                            {
                                Singleton<GameController>.Instance._playerController.ChangePlayerMode();
                            }
                            Singleton<GameController>.Instance.playerController.SwitchMyWeapon(1,1);// simple for polish
                        }
                        else if (pickerWeapon.Equals(Weapon.Rifle))
                        {
                            PlayerPrefs.SetInt("MyRifle", 1);
                            Singleton<GameController>.Instance._playerController.UpdateWeapons();
                            if (!Singleton<GameController>.Instance.playerController.CombatMode)
                            {
                                Singleton<GameController>.Instance._playerController.ChangePlayerMode();
                            }
                            Singleton<GameController>.Instance.playerController.SwitchMyWeapon(2,2);// simple for polish
                        }
                       
                        Singleton<GameController>.Instance.currentLevelController.NextTask();
                        // The picker's minimap marker is removed once the task has advanced.
                        Singleton<GameController>.Instance.currentLevelController.MiniMapMarker(this.gameObject, false);
                        weaponsObj.SetActive(false);
                    }
                }

            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag.Equals("FighterPlayer") && !picked)
        {
            if (progressBar.activeInHierarchy)
            {
                progressBar.SetActive(false);
            }
            // Leaving before completion restarts the fill from zero on the next entry.
            progressValue = 0;
        }
    }
}
