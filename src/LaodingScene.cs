/*
 * Loads a scene asynchronously, shows progress on an image fill, and shows or hides the ad banner
 * depending on the destination. startScene begins the load and sets isLoading, and Update then
 * copies the load progress into LoadingBar each frame. With OnStart set, enabling the object loads
 * LoadSceneName at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LaodingScene : MonoBehaviour {
    public Image LoadingBar;
    public string LoadSceneName= "MainMenu";
    public bool isLoading;
	public bool isAddShowing;
	public enum MyAds{UnityVideoAds,HeyzapVideoAds,AdmobInterstitial}
	public MyAds SelectAd;
	public bool OnStart;
	private AsyncOperation asop;
    void OnEnable()
    {
		if (OnStart) {
			startScene (LoadSceneName, true,"GamePlayScene");
		}
    }


	void  Start ()
	{
	}
   
	void  Update ()
	{
	    if (this.isLoading  && asop !=null)
	    {
				// progress runs from 0 to 1, matching the fill range directly.
				LoadingBar.fillAmount = asop.progress;
		        // isAddShowing is cleared once the load is half done.
		        if ((asop.progress >= 0.5f) && this.isAddShowing)
		        {
			        this.isAddShowing = false;
		        }

	    }
	}

	public void  startScene ( string SceneName ,   bool  canAdShow ,   string  AdType)
	{
		print("Loading Scene : " + SceneName);
		LoadSceneName = SceneName;
		this.isAddShowing=canAdShow;
		// The default single mode replaces the open scenes when the load finishes.
		asop=SceneManager.LoadSceneAsync(LoadSceneName);
		this.isLoading =true;
		// The banner is hidden only when loading GamePlayScene and shown for every other scene;
		// nothing happens when there is no AdsManager instance.
		if(LoadSceneName =="GamePlayScene")
		{
			if(AdsManager.Instance !=null)
			{
				AdsManager.Instance.HideBanner();
			}
		}
		else
		{
			if(AdsManager.Instance !=null)
			{
				AdsManager.Instance.ShowBanner();
			}
		}
	}
    
}
