/*
 * Picks the nearest free police car to the player and activates it when Danger is called. Start
 * registers this component with the game controller.
 */
using UnityEngine;

public class PoliceControlRoom : MonoBehaviour {

    public bool policeInAction;
    public GameObject player;
    public PoliceCar[] policeCars;
    public PoliceCar actionPolice;
    public int actionOnCivilianKill;
    public float distance = 2000f;

    // Use this for initialization
    void Start () {

        Singleton<GameController>.Instance.myController.policeControlRoom = this;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Danger() {
        SelectInspector();
    }
    void SelectInspector()
    {
        // distance serves as the running minimum. It starts at 2000, so only cars nearer than that
        // qualify, and it ends holding the chosen car's distance: for free cars at 500 and 300,
        // the 300 one is picked.
        distance = 2000f;
        actionPolice = null;
        foreach (PoliceCar policeCar in policeCars)
        {
            if (!policeCar.inMission)
            {
                float temp = Vector3.Distance(player.transform.position, policeCar.gameObject.transform.position);
                if (temp < distance)
                {
                    print("Ditance :" + temp);
                    actionPolice = policeCar;
                    distance = temp;
                }
                else
                {
                    print("Ditance :" + temp);
                }
            }
        }
        // If no free car is in range, nothing is activated and policeInAction keeps its previous
        // value.
        if (!actionPolice) return;
        actionPolice.gameObject.SetActive(true);
        policeInAction = true;

    }
}
