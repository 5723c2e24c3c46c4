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
    private int messagesShown;

    public GameObject levelCompleteUI;
    public GameObject gameOverUI;
    public GameObject pauseUI;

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
        messagesShown++;
        Invoke("HideMessage", messageTime);
    }

    // The panel goes once the last message shown has had its time.
    void HideMessage()
    {
        messagesShown--;
        if (messagesShown == 0)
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

    public void Pause()
    {
        Time.timeScale = 0f;
        pauseUI.SetActive(true);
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
