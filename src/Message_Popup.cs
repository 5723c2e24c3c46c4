/*
 * Shows the start-of-level intro popup. Start calls ShowPopUp, which swaps the gameplay camera and
 * UI for the start camera and UI. The start camera is placed from the level's startCamManager, and
 * the title, message and hint come from there too. Pop_Animation loops for as long as the
 * coroutine lives, flickering the panel's alpha and offsets. The message and hint are typed one
 * character at a time by chained coroutines that share the m1_n and m2_n counters. Exit reverses
 * the camera and UI swap after a one-second tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Message_Popup : MonoBehaviour
{
    private RectTransform RT;
    public Text Title;
    public Text Message1;
    public Text Message2;
    /// <summary>
    /// Index of the next character to append. ShowPopUp resets both counters and the texts, so a
    /// second call starts typing from the beginning.
    /// </summary>
    private int m1_n = 0;
    private int m2_n = 0;
    public Image Img;

    public GameObject POPUP;
    public GameObject MainCameraObj;
    public GameObject startManagerCamObj;
    public GameObject GameplayUI;
    public GameObject StartCameraUI;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        ShowPopUp();
    }

    #region COMPLETE_LEVEL_ANIMATION
    public void ShowPopUp()
    {
        m1_n = 0;
        m2_n = 0;
        Message1.text = string.Empty;
        Message2.text = string.Empty;
        POPUP.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        POPUP.GetComponent<RectTransform>().offsetMin = Vector2.zero;

        MainCameraObj.SetActive(false);
        startManagerCamObj.SetActive(true);
        // Must run before Pop_Animation starts, because that coroutine writes to RT and RT is
        // assigned here.
        Set_Transform();
        StartCoroutine(Pop_Animation());
        GameplayUI.SetActive(false);
        StartCameraUI.SetActive(true);
        // The position is the follow object's position plus Offset. The rotation is copied
        // unchanged.
        startManagerCamObj.transform.position = Singleton<GameController>.Instance.currentLevelController.startCamManager.FollowObject.transform.position + Singleton<GameController>.Instance.currentLevelController.startCamManager.Offset;
        startManagerCamObj.transform.eulerAngles = Singleton<GameController>.Instance.currentLevelController.startCamManager.FollowObject.transform.eulerAngles;
        if (Singleton<GameController>.Instance.currentLevelController.startCamManager.ObjectToEnable)
        {
            Singleton<GameController>.Instance.currentLevelController.startCamManager.ObjectToEnable.SetActive(false);
        }
        //Set Message
        string title = Singleton<GameController>.Instance.currentLevelController.startCamManager.Title;
        string message = Singleton<GameController>.Instance.currentLevelController.startCamManager.Message;
        string hint = Singleton<GameController>.Instance.currentLevelController.startCamManager.Hint;

        DisplayMessage(title, message, hint);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //Function to position the inner panel
    private void Set_Transform()
    {
        RT = gameObject.GetComponent<RectTransform>();
        RT.offsetMin = new Vector2(0, 0);
        RT.offsetMax = new Vector2(0, 0);
    }

    public void DisplayMessage(string T, string M1, string M2)
    {
        // A null title keeps the current text. A null M1 also means the hint is never typed, since
        // hint typing starts only when the message finishes.
        if (T != null)
        {
            Title.text = T;
        }
        if (M1 != null)
        {
            M1 = "\"" + M1 + "\"";
            StartCoroutine(DisplayMessage1_StepbyStep(M1, M2));
        }
    }


    /// <summary>
    /// Each call waits 0.02 s, appends m1[m1_n], then starts a fresh coroutine for the next
    /// character. With the added quotes, M1 is never empty. For example, "Hi" becomes four
    /// characters and takes about 0.08 s.
    /// </summary>
    IEnumerator DisplayMessage1_StepbyStep(string m1, string m2)
    {
        yield return new WaitForSeconds(0.02f);
        Message1.text += m1[m1_n];
        if (m1_n < m1.Length - 1)
        {
            m1_n++;
            StartCoroutine(DisplayMessage1_StepbyStep(m1, m2));
        }
        else
        {
            if (m2 != null)
            {

                m2 = "\"" + m2 + "\"";
                StartCoroutine(DisplayMessage2_StepbyStep(m2));
            }
        }
    }

    /// <summary>
    /// Same stepping as the message, with no follow-up once the last character is appended.
    /// </summary>
    IEnumerator DisplayMessage2_StepbyStep(string M)
    {
        yield return new WaitForSeconds(0.02f);
        Message2.text += M[m2_n];
        if (m2_n < M.Length - 1)
        {
            m2_n++;
            StartCoroutine(DisplayMessage2_StepbyStep(M));
        }
    }

    public void Exit()
    {
        print("start");
        // WaitForSeconds in Exit_Animation runs on scaled time, so the time scale must be nonzero
        // or the exit would stall.
        Time.timeScale = 1.0f;
        StartCoroutine(Exit_Animation());
    }

    IEnumerator Exit_Animation()
    {
        // Enabling TweenPosition starts the slide-out. One second later, the cameras and UI switch
        // back and ObjectToEnable is shown again.
        POPUP.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(1f);
        MainCameraObj.SetActive(true);
        startManagerCamObj.SetActive(false);
        GameplayUI.SetActive(true);
        StartCameraUI.SetActive(false);
        if (Singleton<GameController>.Instance.currentLevelController.startCamManager.ObjectToEnable)
        {
            Singleton<GameController>.Instance.currentLevelController.startCamManager.ObjectToEnable.SetActive(true);
        }
        StopCoroutine("Exit_Animation");
    }

    IEnumerator Pop_Animation()
    {
        // The flicker has four steps, and each waits a random 0.01 to 0.15 s. Each step sets alpha
        // to between 0.9 and 1 and shifts one RectTransform edge by 0.25. The coroutine then
        // restarts itself.
        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMax = new Vector2(0, 0);
        RT.offsetMin = new Vector2(0.25f, 0);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMin = new Vector2(0, 0.25f);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMin = new Vector2(0, 0);
        RT.offsetMax = new Vector2(0.25f, 0);

        yield return new WaitForSeconds(Random.Range(0.01f, 0.15f));
        POPUP.GetComponent<Image>().color = new Color(1, 1, 1, Random.Range(0.9f, 1));
        RT.offsetMax = new Vector2(0, 0.25f);

        StartCoroutine(Pop_Animation());
    }
    #endregion

}
