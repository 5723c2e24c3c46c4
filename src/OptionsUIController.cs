/*
 * Options panel that toggles the music and sound flags stored through Constants and picks a car
 * control mode, BUTTON or TILT, saved under WhichCarControlSelect. The sprites follow the flags,
 * with index 0 showing on and index 1 showing off.
 */
using UnityEngine;


using UnityEngine.UI;

public class OptionsUIController : MonoBehaviour {



    public Sprite[] onOffSprite;
    public Image Music, Sound;
    
    public Text carControl_lbl;
    /// <summary>
    /// Control mode index: 0 is BUTTON and 1 is TILT. Loaded in Start from PlayerPrefs.
    /// </summary>
    int counter;



    void Awake()
    {
      
    }

    void Start()
    {
        setBtns ();
        InitCarControlLbl();
    }

    public void LeftArrowClick()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // With two modes, both arrows simply flip between 0 and 1.
        if (counter == 0)
        {
            counter = 1;
        }
        else
        {
         counter--;  
        }
        print("LEFT ARROW CLICK "+counter);
        ShowControlName(counter);
    }

    public void RightArrowClick()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        if (counter == 1)
        {
            counter =0;
        }
        else
        {
            counter++;
        }
        print("RIGHT ARROW CLICK " + counter);
        ShowControlName(counter);
    }

    void ShowControlName(int count)
    {
        // Each display also saves the choice, so arrow clicks are stored at once.
        PlayerPrefs.SetInt("WhichCarControlSelect", count);
        switch(count)
        {
            case 0: carControl_lbl.text = "BUTTON"; break;
            case 1: carControl_lbl.text = "TILT"; break;   
        }
    }

    void InitCarControlLbl()
    {
        int preSelected = PlayerPrefs.GetInt("WhichCarControlSelect", 0);
        counter = preSelected;
        ShowControlName(preSelected);
    }

    
	
	void setBtns () 
	{
        // A missing key is written as 0, which Constants reads as on, so the first launch starts
        // with music enabled.
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
            Music.sprite = onOffSprite[0];
        }
        else if (!Constants.isMusicOn())
        {
            Music.sprite = onOffSprite[1];
        }
        else
        {
            Music.sprite = onOffSprite[0];
        }
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 0);
            Sound.sprite = onOffSprite[0];
        }
        else if (!Constants.isSoundOn())
        {
            Sound.sprite = onOffSprite[1];
        }
        else
        {
            Sound.sprite = onOffSprite[0];
        }
    }
    public void MusicClicked()
    {
        // Turning music off stores 1 and stops playback. Turning it on stores 0 and restarts the
        // main menu track.
        if (Constants.isMusicOn())
        {
            Music.sprite = onOffSprite[1];
            Constants.setMusic(1);
            if (Singleton<GameController>.Instance.soundController != null)
            {
                Singleton<GameController>.Instance.soundController.StopMusic();
            }
        }
        else
        {
            Music.sprite = onOffSprite[0];
            Constants.setMusic(0);
            if (Singleton<GameController>.Instance.soundController != null)
            {
                Singleton<GameController>.Instance.soundController.PlayMainMenuMusic();
            }
        }
    }
    public void SoundClicked()
    {
        // Only the stored flag changes here. Callers such as the mission and level screens check
        // Constants.isSoundOn before playing clicks.
        if (Constants.isSoundOn())
        {
            Sound.sprite = onOffSprite[1];
            Constants.setSound(1);
        }
        else
        {
            Sound.sprite = onOffSprite[0];
            Constants.setSound(0);
        }
    }

    public void BackPressed()
    {
        if (Singleton<GameController>.Instance.soundController != null)
        {
            Singleton<GameController>.Instance.soundController.ButtonClick();
        }
        // Closes by deactivating this panel's own GameObject, with no fade.
        gameObject.SetActive(false);
    }

}
