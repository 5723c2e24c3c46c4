using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gameplay HUD: car buttons, messages, pickups, tutorial steps and the end-of-level screens.
/// </summary>
public class UIManager : MonoBehaviour
{
    // Player vehicle prefabs, indexed by GameController.SelectedVehicle.
    public GameObject[] PlayerList;
    // Its first child marks an exit in progress.
    public Button exitButton;
    public GameObject enterCarButton;
    public GameObject carPicker;

    public GameObject messagePanel;
    public Text messageTitle;
    public Text messageText;
    public float messageTime = 3f;
    private float hideMessageAt;

    public GameObject levelCompleteUI;
    public GameObject gameOverUI;

    public GameObject[] tutorialSteps;

    public int TotalCashEarn;
    public Text pickupMoneyText;
    public Text collectedCashText;

    public IEnumerator EnterInCarButton(bool show)
    {
        enterCarButton.SetActive(show);
        yield break;
    }

    public void EndingMsg(string message, string title)
    {
        messageTitle.text = title;
        messageText.text = message;
        messagePanel.SetActive(true);
        hideMessageAt = Time.time + messageTime;
    }

    void Update()
    {
        // A message stays up for messageTime seconds after the last one was shown.
        if (messagePanel.activeSelf && Time.time >= hideMessageAt)
        {
            messagePanel.SetActive(false);
        }
    }

    public void GameCompleted()
    {
        levelCompleteUI.SetActive(true);
    }

    public void GameOver()
    {
        gameOverUI.SetActive(true);
    }

    public void setCarPicker(bool show)
    {
        carPicker.SetActive(show);
    }

    public void openTutorialStep(int i)
    {
        for (int j = 0; j < tutorialSteps.Length; j++)
        {
            tutorialSteps[j].SetActive(j == i);
        }
        // Past the last step the tutorial is over for good.
        if (i >= tutorialSteps.Length)
        {
            PlayerPrefs.SetString("MyTutorial", "Done");
        }
    }

    public void setPickupMoney(int amount)
    {
        pickupMoneyText.text = "+" + amount;
    }

    public void UICollectCash()
    {
        collectedCashText.text = TotalCashEarn.ToString();
    }
}
