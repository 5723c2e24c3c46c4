/*
 * Starts an asynchronous scene load and copies its progress to a fill image every frame. With
 * isStart set, it loads MainMenu at startup and stays alive; otherwise it destroys itself once
 * loading finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loadings : MonoBehaviour
{
	public Image bar;

	public bool isStart;

	private AsyncOperation loadOperation;

	private bool isAdd;

	private void Awake()
	{
	}

	private void Start()
	{
		if (isStart)
		{
			levelName("MainMenu");
		}
	}

	public void levelName(string levelName)
	{
		loadOperation = Application.LoadLevelAsync(levelName);
	}

	public void levelName(int levelNo)
	{
		loadOperation = Application.LoadLevelAsync(levelNo);
	}

	private void Update()
	{
		bar.fillAmount = loadOperation.progress;
		if (loadOperation.progress > 0.5f && !isAdd)
		{
			isAdd = true;
		}
		if (loadOperation.isDone && !isStart)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
