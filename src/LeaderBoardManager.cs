/*
 * Connects the game to Google Play Games through Unity's Social API as one persistent component.
 * Authenticate configures, activates and signs in the platform. The score, achievement and UI
 * methods check Authenticated first and only log when sign-in has not happened. GetPlayerEmail
 * starts the SaveEmail coroutine, which chains two web requests and records success in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class LeaderBoardManager : MonoBehaviour
{
    private bool mAuthenticating = false;
    /// <summary>
    /// Reads the sign-in state live from whichever platform Social.Active holds, so it stays false
    /// until Authenticate has activated Play Games and the callback has reported success.
    /// </summary>
    public bool Authenticated
    {
        get
        {          
                return Social.Active.localUser.authenticated;
         
        }
    }

    public static LeaderBoardManager Instance;

    bool isAuthenticated()
    {
        return Authenticated;
    }


    public void Awake()
    {
        // The first instance becomes the shared Instance and survives scene loads. A later
        // duplicate destroys only this component and leaves its GameObject in place.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }


    #region LeaderBord


    public void Authenticate()
    {
        // mAuthenticating is set before the sign-in request and cleared in its callback. A second
        // call while a request is outstanding, or after success, therefore returns here.
        if (Authenticated || mAuthenticating)
        {
            Debug.LogWarning("Ignoring repeated call to Authenticate().");
            return;
        }



        // Enable S.M.A.R.T. debugging, to allow debugging of Google Play Services initialization.
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

            // Create client configuration
            PlayGamesClientConfiguration config = new
                PlayGamesClientConfiguration.Builder()
                                            .RequestEmail()
                                            .Build();

            // The configuration is installed before Activate, and Activate makes Play Games the
            // Social.Active platform. The cast to PlayGamesPlatform two statements later relies on
            // that order.
            PlayGamesPlatform.InitializeInstance(config);

            GooglePlayGames.PlayGamesPlatform.Activate();

        (Social.Active as PlayGamesPlatform).SetDefaultLeaderboardForUI("YOUR_LEADERBOARD_ID");

            mAuthenticating = true;
            Social.localUser.Authenticate((bool success) =>
            {
                mAuthenticating = false;
                if (success)
                {
                    Debug.Log("Login successful!");
                }
                else
                {
                    Debug.LogWarning("Failed to sign in with Google Play Games.");
                }
            });

    }

	public void UnlockAchievement(string achievementID,double progress){


			if (Authenticated)
		{
               // Social.ReportProgress takes the progress as a percentage, so 100.0 unlocks the
               // achievement. A failure is only logged.
               Social.ReportProgress(achievementID,progress, (bool success) => {
                   if (success)
                   {
                   
                   }
                   else
                   {
                       Debug.Log("LB_ not  UnlockAchievement");
                   }
               });
		   }
		   else
		   {
			   Debug.Log("Play Services not Authenticated");
		   }

	}

    public void IncrementAchievement(string achievementID, int step)
    {
        
        if (Authenticated)
        {

            PlayGamesPlatform.Instance.IncrementAchievement(achievementID, step, (bool success) =>
            {
                if (success)
                {

                }
                else
                {
                    Debug.Log("LB_ not  IncrementAchievement");
                }
            });
        }
        else
        {
            Debug.Log("Play Services not Connected");
        }
    }

    public void PostScore(int score, string leaderBoardID)
    {


        if (Authenticated)
        {

            Social.ReportScore(score, leaderBoardID, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("LB_  PostScore");
                }
                else
                {
                    Debug.Log("LB_ not  PostScore");

                }
            });
        }
        else
        {
            Debug.Log("Play Services not Authenticated");
        }
    }


    public void ShowAchievementsUI()
    {
        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // When the user is signed out, this starts sign-in but does not open the UI, so the
            // caller has to call again once sign-in completes.
            Authenticate();
            Debug.Log("Play Services not Authenticated");
        }
    }

    public void ShowLeaderboardUI()
    {
        if (Authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Authenticate();
            Debug.Log("Play Services not Authenticated");
        }
    }

	IEnumerator SaveEmail() {
		

		string getCountryCodeAPI = "http://ip-api.com/json/";
		WWW countryCodeResponse = new WWW (getCountryCodeAPI);

		yield return countryCodeResponse;

		// The country code is cut out of the raw text rather than parsed. For text containing
		// "countryCode":"US", splitting on countryCode gives a second part that starts with
		// ":"US", and characters 3 and 4 of it give US. If the key is missing, only one part
		// remains and the code stays empty.
		string jsonString = countryCodeResponse.text;
		string[] parts = new string[] { "countryCode" };
		parts = jsonString.Split(parts, StringSplitOptions.RemoveEmptyEntries);

		string countryCode = parts.Length > 1 ? parts.GetValue(1).ToString().Substring(3, 2) : "";

		print("countryCode " + countryCode);

		// The email comes from casting Social.localUser to the Play Games user type, so this needs
		// Play Games active and the email requested in the configuration.
		string postEmailAPI = "https://api.example/EmailApi/api/UserInfo/Post?AcName=" + Application.companyName + "&Email=" + ((PlayGamesLocalUser)Social.localUser).Email + "&CCode=" + countryCode;

		WWW postEmailResponse = new WWW (postEmailAPI);

		yield return postEmailResponse;

		print("postEmailResponse " + postEmailResponse.text);

		// The flag is written only when the second request reports no error. GetPlayerEmail checks
		// the flag, so a failed upload runs again on its next call.
		if (string.IsNullOrEmpty (postEmailResponse.error)) {
			PlayerPrefs.SetString ("EmailSaved","true");
		}

	}

	public void GetPlayerEmail()
	{

		if (Authenticated) {

		

			Debug.Log ("Local user's email is " + Social.localUser.userName);
			Debug.Log ("Local user's email is " + ((PlayGamesLocalUser)Social.localUser).Email);

			if (PlayerPrefs.GetString ("EmailSaved", "false") == "false") {

				StartCoroutine (SaveEmail ());

			} else {
				Debug.Log ("Email already saved");
			}
		} else {

			Debug.Log ("Play Services not Authenticated");

		}

	}

	void SignOut() {
		PlayGamesPlatform.Instance.SignOut();
	}
		
    #endregion

}
