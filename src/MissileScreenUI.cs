/*
 * Missile-pack purchase screen. Each pack button compares one price in missilePackList with the
 * player's cash. It then opens either a confirm popup naming the pack or a not-enough-cash popup
 * pointing to the store. Back and Play both play a click and go through waitforSound. Back fades
 * the screen and swaps to the vehicle selection panel. Play stops the music, shows the loading
 * panel and starts loading the gameplay scene, and Update shows the loading progress on the
 * scrollbar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissileScreenUI : MonoBehaviour
{
	public GameObject loadingUI;

	private UIHandler uiHandler;

	public GameObject popUp;

	public GameObject parent;

	/// <summary>
	/// Prices of the three packs, indexed 0 to 2 to match the three pack buttons.
	/// </summary>
	public int[] missilePackList;

	public Scrollbar progressSlider;

	/// <summary>
	/// Set only by the play path; while it is null the progress bar is left alone.
	/// </summary>
	private AsyncOperation ap;

    private void Start()
	{
		this.uiHandler = FindObjectOfType<UIHandler>();
	}

    public void BackBtn()
    {
        base.StartCoroutine(this.waitforSound(1));
    }

    public void PlayBtn()
    {
        base.StartCoroutine(this.waitforSound(2));
    }

    public void MissilePack()
	{
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		// A price equal to the player's cash counts as affordable.
		if (this.missilePackList[0] <= Constants.GetTotalCash())
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			// The last argument names the pack from zero, so MissilePack confirms MissilePack0.
			popUpObj.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack0");
			popUpObj.transform.SetParent(parent.transform, false);
		}
		else
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			popUpObj.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
			popUpObj.transform.SetParent(parent.transform, false);
		}
	}

	public void MissilePack2()
	{
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		if (this.missilePackList[1] <= Constants.GetTotalCash())
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			popUpObj.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack1");
			popUpObj.transform.SetParent(parent.transform, false);
		}
		else
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			popUpObj.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
			popUpObj.transform.SetParent(parent.transform, false);
		}
	}

	public void MissilePack3()
	{
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
		if (this.missilePackList[2] <= Constants.GetTotalCash())
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			popUpObj.GetComponent<PopUp>().setPopUp("CONFIRMATION", "Are You Sure?", "yes", "MissilePack2");
			popUpObj.transform.SetParent(parent.transform, false);
		}
		else
		{
			GameObject popUpObj = UnityEngine.Object.Instantiate(popUp);
			popUpObj.GetComponent<PopUp>().setPopUp("NOT ENOUGH CASH", "Buy cash.", "Store", "StoreButton");
			popUpObj.transform.SetParent(parent.transform, false);
		}
	}

	private void Update()
	{
		if (this.ap != null)
		{
			// AsyncOperation.progress runs from 0 to 1, so it can be used as the scrollbar size
			// directly.
			this.progressSlider.size = this.ap.progress;
		}
	}

    private IEnumerator waitforSound(int id)
    {
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.ButtonClick();
		}
        // The short wait lets the click sound start before the screen changes.
        yield return new WaitForSeconds(0.05f);
        
        // back button click
		if (id == 1)
		{
			if (Singleton<GameController>.Instance.soundController != null)
			{
				// The fader lives on the sound controller's object. Starting at alpha 0 with
				// direction 1 fades the overlay in, and the wait lasts the returned fadeSpeed in
				// seconds. Disabling the fader afterwards stops the overlay from being drawn.
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = true;
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().alpha = 0f;
				float fadeTime = Singleton<GameController>.Instance.soundController.GetComponent<Fading>().BeginFade(1);
				yield return new WaitForSeconds(fadeTime);
				Singleton<GameController>.Instance.soundController.GetComponent<Fading>().enabled = false;
			}
			// Panels and back buttons are swapped together, so only the vehicle screen's back
			// button shows.
			this.uiHandler.missileScreenUI.SetActive(false);
			this.uiHandler.vehicleSelectionPanel.SetActive(true);
			this.uiHandler.backMissileScreenBtn.SetActive(false);
			this.uiHandler.backVehicleScreenBtn.SetActive(true);

			Resources.UnloadUnusedAssets();
		}// play button click 
		else if (id == 2)
		{
			if (Singleton<GameController>.Instance.soundController != null)
			{
				Singleton<GameController>.Instance.soundController.StopMusic();
			}
			this.loadingUI.SetActive(true);

			// Loaded by name, so GamePlayScene must be in the build's scene list; Update reads ap
			// from here on.
			this.ap = SceneManager.LoadSceneAsync("GamePlayScene");

            if (AdsManager.Instance != null)
            {
                AdsManager.Instance.OnLoading();
                AdsManager.Instance.HideBanner();
            }
			Resources.UnloadUnusedAssets();
        }
        yield break;
    }
}
