using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour
{
    public void Home()
    {
        Time.timeScale = 1f;
        // The main menu opens mission selection directly when coming back from a completed level.
        if (this is LevelCompleteUI)
        {
            Singleton<GameController>.Instance.cameFromLevelCompleted = 1;
        }
        else
        {
            Singleton<GameController>.Instance.cameFromLevelCompleted = 0;
        }
        SceneManager.LoadSceneAsync("MainMenu");
    }
}
