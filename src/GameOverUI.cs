/*
 * Game-over screen that, on start, silences its own AudioSource when music is off and stops the
 * game music; the loading button restores time and returns home a second later.
 */
using UnityEngine;

public class GameOverUI : BaseUI
{
	public GameObject ref_loading;

    private void Start()
	{
		if (!Constants.isMusicOn())
		{
			base.GetComponent<AudioSource>().Stop();
		}
		if (Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.StopMusic();
		}
	}

	private void Update()
	{
	}

	public void showLoadingScreen()
	{
		Time.timeScale = 1f;
        ref_loading.SetActive(true);
        base.Invoke("goToHome", 1f);
	}

	private void goToHome()
	{
		base.Home();
	}
}
