/*
 * Keeps one instance alive across scene loads and activates the Facebook app at startup and on
 * resume, initializing the SDK first if needed. It also routes the Escape key and logs screen
 * views when other scripts send it LogScreen.
 */
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public GoogleAnalyticsV3 gA;

    public static GoogleAnalytics Singleton;

    void Awake()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            //Handle FB.Init
            FB.Init(delegate()
            {
                FB.ActivateApp();
            });
        }
    }

    // Use this for initialization
    void Start()
    {

        // The first instance to reach Start becomes the singleton; later copies, such as one in a
        // reloaded scene, destroy themselves.
        if (Singleton != null)
        {
            Destroy(gameObject);
            return;
        }
        Singleton = this;

        DontDestroyOnLoad(gameObject);
    }
	
	void OnApplicationPause(bool pauseStatus) 
	{
		if (!pauseStatus)
		{
			if (FB.IsInitialized) {
				FB.ActivateApp();
			} else {
				//Handle FB.Init
				FB.Init(delegate () {
					FB.ActivateApp();
				});
			}
		}
 	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Application.loadedLevelName.Equals("UIMenu"))
            {
                if (GameObject.Find("AdsFull") != null)
                {
                    GameObject.Find("AdsFull").SendMessage("ShowAd");
                }
                // The half-second delay gives the full-screen ad time to be requested before the
                // app quits.
                Invoke("ExitApp", 0.5f);
            }
            else
            {
                // Outside UIMenu, Escape loads the scene one build index earlier.
                Application.LoadLevel(Application.loadedLevel - 1);
            }
        }
    }

    private void LogScreen()
    {
        gA.LogScreen("GoogleAnalytics_" + Application.loadedLevelName);
    }

    private void ExitApp()
    {
        Application.Quit();
    }
}
