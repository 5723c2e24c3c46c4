/*
 * Runs the vehicle screen. Lock images follow the purchase flags kept in PlayerPrefs. A bought
 * vehicle can be made GameController.SelectedVehicle, and tapping an unbought one opens a PopUp
 * whose action PopUp carries out. Next and Back fade out through the Fading component beside the
 * sound controller, then switch panels.
 */
using System.Collections;
using UnityEngine;

public class VehicleSelection : MonoBehaviour
{
    public GameObject popUp;
    public GameObject parent;
    // One lock image per vehicle, shown until the vehicle is bought.
    public GameObject[] vehicleLocks;

    private UIHandler uiHandler;
    // Vehicle 0 is free; the others cost what PopUp's Vehicle_N actions charge.
    private int[] vehiclePrices = { 0, 1500, 10000, 25000, 55000 };

    void Start()
    {
        uiHandler = FindObjectOfType<UIHandler>();
        VehicleUI();
    }

    // Vehicle N is bought once "VehicleBuy_N" holds 0.
    bool IsBought(int vehicle)
    {
        // An absent key reads as 1, so a vehicle never bought stays locked: vehicle 2 with no
        // saved key gives 1 and shows its lock.
        return vehicle == 0 || PlayerPrefs.GetInt("VehicleBuy_" + vehicle, 1) == 0;
    }

    public void VehicleUI()
    {
        for (int i = 0; i < vehicleLocks.Length; i++)
        {
            // Lock index i belongs to vehicle i.
            vehicleLocks[i].SetActive(!IsBought(i));
        }
    }

    public void SelectVehicle(int vehicle)
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // A tap on a locked vehicle leaves the selection unchanged.
        if (IsBought(vehicle))
        {
            Singleton<GameController>.Instance.SelectedVehicle = vehicle;
            print("Selected Vehicle :" + vehicle);
        }
    }

    public void BuyVehicle(int vehicle)
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // An owned vehicle opens no popup.
        if (IsBought(vehicle))
        {
            return;
        }
        GameObject popUpObj = Instantiate(popUp);
        // Only compares the price with the cash; nothing is charged here: 9000 cash against
        // vehicle 2's 10000 gives the not-enough-cash popup with a store action.
        if (vehiclePrices[vehicle] <= Constants.GetTotalCash())
        {
            popUpObj.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "Vehicle_" + vehicle);
        }
        else
        {
            popUpObj.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
        }
        // With false, the popup keeps its local layout under the parent rather than its world
        // position.
        popUpObj.transform.SetParent(parent.transform, false);
    }

    public void NextBtn()
    {
        StartCoroutine(waitforSound(1));
    }

    public void BackBtn()
    {
        StartCoroutine(waitforSound(2));
    }

    /// <summary>
    /// 1 goes on to the missile screen, 2 back to mission selection.
    /// </summary>
    IEnumerator waitforSound(int id)
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // The short wait lets the click sound start before the fade.
        yield return new WaitForSeconds(0.05f);

        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0f;
        // The returned value is how long the coroutine waits before switching panels.
        float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;

        // The vehicle screen and its back button close on both paths; any id other than 1 or 2
        // opens nothing.
        uiHandler.vehicleSelectionPanel.SetActive(false);
        uiHandler.backVehicleScreenBtn.SetActive(false);
        if (id == 1)
        {
            uiHandler.missileScreenUI.SetActive(true);
            uiHandler.backMissileScreenBtn.SetActive(true);
        }
        else if (id == 2)
        {
            uiHandler.missionSelectionPanel.SetActive(true);
            uiHandler.backMissionSelectionBtn.SetActive(true);
        }
        // Asks Unity to free assets no longer referenced after the panel switch.
        Resources.UnloadUnusedAssets();
    }
}
