using UnityEngine;

/// <summary>
/// Left disabled on an enemy vehicle; enabled when it dies, it blows the wreck up, pays its price
/// and brings on the next wave once the current one is down.
/// </summary>
public class Destroyer : MonoBehaviour
{
    public int CashPrice;
    public GameObject explosion;
    public float destroyTime = 3f;

    void OnEnable()
    {
        if (explosion)
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
        UIManager uiManager = FindObjectOfType<UIManager>();
        if (uiManager)
        {
            uiManager.TotalCashEarn += CashPrice;
        }
        // Only the pursuit levels have waves.
        GameSceneController gameSceneController = FindObjectOfType<GameSceneController>();
        if (gameSceneController)
        {
            gameSceneController.enemyWaveCount--;
            if (gameSceneController.enemyWaveCount == 0)
            {
                gameSceneController.GenerateEnemy(gameSceneController.MissionWiseEnemyPosition[Singleton<GameController>.Instance.SelectedMission - 1]);
            }
        }
        Destroy(gameObject, destroyTime);
    }
}
