using UnityEngine;

public class PauseUI : BaseUI
{   
	private void Start()
	{
	}

	// resume the game
	public void Resume()
	{   
		// Restores normal time after UIManager.Pause set it to 0.
		Time.timeScale = 1f;
		base.gameObject.SetActive(false);
	}
}
