/*
 * Level selection screen. It reads how many levels of the selected mission are unlocked and
 * enables that many stage buttons. Play and Back go through a short coroutine that plays a click
 * before loading a scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelUIController : MonoBehaviour {

	public GameObject[] stagesArray;
	public GameObject loadingPanel;
    public GameObject StoreUI;

   

    int unlockedLevels = 1;
	
    void Start()
    {
        // Must be read before InstantiateStages starts, since its loop compares each index against
        // this count.
        unlockedLevels = Singleton<GameController>.Instance.GetUnlockLevels();
        StartCoroutine(InstantiateStages());
        print("uk : Level Selection");
    }
	void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			
			Application.LoadLevel("MissionSelection");
            Resources.UnloadUnusedAssets();
        }
	}

    IEnumerator InstantiateStages()
    {
        Debug.Log("unlocked stages "+unlockedLevels);
        for (int i = 0; i < stagesArray.Length; i++)
        {
            // A 0-based index is compared against a 1-based count. With 3 unlocked, stages 0 to 2
            // hide their overlay object and make the parent Button clickable, and the rest show it
            // and are disabled.
            if (i < unlockedLevels)
            {
                 stagesArray[i].SetActive(false);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = true;
            }
            else
            {
                stagesArray[i].SetActive(true);
                stagesArray[i].transform.parent.GetComponent<Button>().interactable = false;
            }
        }
        yield return new WaitForSeconds(0.2f);
    }

	public void Play()
	{
        // Hides the banner by SendMessage to the object tagged Admob, if one exists.
        GameObject admob = GameObject.FindGameObjectWithTag("Admob");
        if (admob != null)
        {
            admob.SendMessage("HideBanner");
        }
        // The loading panel shows at once, while the scene load waits 0.08 seconds inside the
        // coroutine.
        StartCoroutine(waitforSound(2));
        loadingPanel.SetActive(true);
    }

    IEnumerator waitforSound(int id)
    {
        if (Constants.isSoundOn() && Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }

        yield return new WaitForSeconds(0.08f);
        // Ids map to scenes: 1 is MissionSelection, 2 is PlayScene and 3 is MainMenu. Any other id
        // only plays the click.
        switch (id)
        {
            case 1:
                
                Application.LoadLevel("MissionSelection");
                Resources.UnloadUnusedAssets();
                break;
            case 2:
                
                Application.LoadLevel("PlayScene");
                Resources.UnloadUnusedAssets();
                break;
            case 3:
                
               
                Application.LoadLevel("MainMenu");
                Resources.UnloadUnusedAssets();
                break;
        }
    }

    

    public void BackClicked()
    {
        StartCoroutine(waitforSound(1));
    }
}
