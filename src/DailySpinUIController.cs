using System;
using UnityEngine;

public class DailySpinUIController : MonoBehaviour
{
    public int[] rewardList;
    public GameObject popUp;
    public GameObject parent;

    // One spin a day: the day of the last spin is kept under "LastSpinDay".
    public void checkAndSpin()
    {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
        // The stored day defaults to an empty string, which never equals today's date, so the
        // first call on a device always pays.
        if (PlayerPrefs.GetString("LastSpinDay", "") != today)
        {
            // The int overload of Random.Range excludes its upper bound, so with the menu's four
            // rewards the index runs from 0 to 3.
            int reward = rewardList[UnityEngine.Random.Range(0, rewardList.Length)];
            Constants.SetTotalCash(reward);
            PlayerPrefs.SetString("LastSpinDay", today);
            FindObjectOfType<TopBarUI>().TotalCashUI();
            popUpObj.GetComponent<PopUp>().setPopUp("CONGRATULATIONS", "You won " + reward + " cash.", "ok", "ok");
            print("Spin reward :" + reward);
        }
        else
        {
            popUpObj.GetComponent<PopUp>().setPopUp("DAILY SPIN", "Come back tomorrow.", "ok", "ok");
        }
        popUpObj.transform.SetParent(parent.transform, false);
    }
}
