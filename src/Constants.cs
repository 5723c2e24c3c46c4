/*
 * Static helpers over PlayerPrefs for the audio settings and three running totals: missiles, cash
 * and score. The audio flags store 0 for on and any other value for off. Each Set… total method
 * adds a delta to the stored value rather than replacing it.
 */
using UnityEngine;

public static class Constants
{
 
    #region SOUND_MUSIC_SET_GET
    public static bool isSoundOn()
    {
        // A missing key reads as 0, so sound counts as on until something stores a non-zero value.
        if(PlayerPrefs.GetInt("sound",0) == 0)
        {
            return true;
        }
        else
        {
			return false;
        }
    }
    public static bool isMusicOn()
    {
        if(PlayerPrefs.GetInt("music",0) == 0)
        {
            return true;
        }
        else
        {
			return false;
        }
    }
    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }
    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }
    #endregion
    public static int GetTotalMissile()
    {
        return PlayerPrefs.GetInt("TotalMissile", 3);
    }

    /// <summary>
    /// Sets the total missile.
    /// </summary>
    /// <param name="val">Value.</param>
    public static void SetTotalMissile(int val)
    {
        // val is a delta. With 3 stored, SetTotalMissile(-5) gives -2, which is clamped to 0
        // below, while passing 2 stores 5.
        int temp = GetTotalMissile() + val;
        if(temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalMissile", temp);
    }

    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash",0);
    }

    /// <summary>
    /// Total cash
    /// </summary>
    /// <param name="val">Value.</param>
    public static void SetTotalCash(int val)
    {
        int temp =GetTotalCash()+ val;
        if (temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalCash", temp);
    }

    public static int GetTotalScore()
    {
        // No default is passed, so a missing key reads as 0.
        return PlayerPrefs.GetInt("TotalScore");
    }

    /// <summary>
    /// Total score
    /// </summary>
    /// <param name="val">Value.</param>
    public static void SetTotalScore(int val)
    {
        int temp = GetTotalScore() + val;
        if (temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalScore", temp);
    }

}
