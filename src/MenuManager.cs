using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
    public static MenuManager instance;
    public List<GameObject> DownloadBarsRef;
    public List<GameObject> fillBarsRef;

    public GameObject inAppBtn;
    public GameObject txttotalCredits;
    public GameObject mainMenu;					//Reference to Main menu game object
    public GameObject themeSelection;			//Reference to theme selection game object
    public GameObject confirmationPanel;		//Reference to confirmation panel
    public GameObject BonusManagerObjectPrefeb;	//Reference to bonus manager
    public GameObject BonusMessage;				//Reference to bonus message

    public tk2dUIToggleButton soundButton;				//Reference to sound button

    private int panelNo;			//panelNumber

    void Start()
    {
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        // Seeds keys Level4 to Level14 inclusive, which is 11 keys. Only missing keys are written
        // as 0, so existing progress is kept.
        for (int i = 4; i <= 14; i++)
        {
            if (!PlayerPrefs.HasKey("Level" + i))
            {
                PlayerPrefs.SetInt("Level" + i, 0);
            }
        }
        Debug.Log("BundleTillDownloaded " + PlayerPrefs.GetInt("BundleTillDownloaded"));

        // A missing RemoveAds key is stored as 0. Only the value 1 suppresses ads in OnPlay.
        if (!PlayerPrefs.HasKey("RemoveAds"))
        {
            PlayerPrefs.SetInt("RemoveAds", 0);
        }
        else
        {
            Debug.LogError("remove ads playerprefs " + PlayerPrefs.GetInt("RemoveAds"));
        }

        // The static instance is assigned in Start, not Awake. Code that reads
        // MenuManager.instance before this Start runs sees null or an older instance.
        instance = this;
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        // Keeps the screen from dimming while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // If the key is absent, panelNo keeps its default of 0.
        if (PlayerPrefs.HasKey("CurrentPanel"))
        {
            panelNo = PlayerPrefs.GetInt("CurrentPanel");
        }
        // The stored value 1 is consumed once. It is written back as 0, so the next load starts at
        // panel 0, while panelNo stays 1 for this session.
        if (panelNo == 1)
        {
            PlayerPrefs.SetInt("CurrentPanel", 0);
            Debug.Log("this is it");
        }
        SetSoundButton();
        addBonusManager();
        SoundManager.instance.PlayMainSceneSound();
        // SetRef runs half a second after Start rather than immediately. It dereferences
        // DLCScript._instance, so that instance must exist by then or SetRef throws a
        // NullReferenceException.
        Invoke("SetRef", 0.5f);
    }

    void Awake()
    {

        // Registered in Awake, so the listener exists before Start starts the ad service. Only the
        // "show" state is tracked. A null adState would throw on Equals.
        Heyzap.HZInterstitialAd.AdDisplayListener displayListener = delegate (string adState, string adTag) {
            if (adState.Equals("show"))
            {
                AppsFlyer.trackEvent("ads show", "0");

            }
            if (adState.Equals("hide"))
            {
            }
            if (adState.Equals("click"))
            {
            }
            if (adState.Equals("failed"))
            {
            }
            if (adState.Equals("available"))
            {
            }
            if (adState.Equals("fetch_failed"))
            {
            }
            if (adState.Equals("audio_starting"))
            {
            }
            if (adState.Equals("audio_finished"))
            {
            }
        };

        Heyzap.HZInterstitialAd.SetDisplayListener(displayListener);
    }

    public void OnEnable()
    {

        // Scales the button relative to its current size and ping-pongs without end.
        iTween.ScaleBy(inAppBtn, iTween.Hash("x", 0.9f, "y", 0.9f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay", 0));
    }

    public void SetRef()
    {
       
        // Indices 0 to 11 are copied one by one. Both reference lists and both DLCScript arrays
        // need at least 12 entries, and entry i of each list must belong to the same pack as bar
        // i.
        DLCScript._instance.DownloadBars[0] = DownloadBarsRef[0];
        DLCScript._instance.DownloadBars[1] = DownloadBarsRef[1];
        DLCScript._instance.DownloadBars[2] = DownloadBarsRef[2];
        DLCScript._instance.DownloadBars[3] = DownloadBarsRef[3];
        DLCScript._instance.DownloadBars[4] = DownloadBarsRef[4];
        DLCScript._instance.DownloadBars[5] = DownloadBarsRef[5];
        DLCScript._instance.DownloadBars[6] = DownloadBarsRef[6];
        DLCScript._instance.DownloadBars[7] = DownloadBarsRef[7];
        DLCScript._instance.DownloadBars[8] = DownloadBarsRef[8];
        DLCScript._instance.DownloadBars[9] = DownloadBarsRef[9];
        DLCScript._instance.DownloadBars[10] = DownloadBarsRef[10];
        DLCScript._instance.DownloadBars[11] = DownloadBarsRef[11];

        DLCScript._instance.fillSprites[0] = fillBarsRef[0];
        DLCScript._instance.fillSprites[1] = fillBarsRef[1];
        DLCScript._instance.fillSprites[2] = fillBarsRef[2];
        DLCScript._instance.fillSprites[3] = fillBarsRef[3];
        DLCScript._instance.fillSprites[4] = fillBarsRef[4];
        DLCScript._instance.fillSprites[5] = fillBarsRef[5];
        DLCScript._instance.fillSprites[6] = fillBarsRef[6];
        DLCScript._instance.fillSprites[7] = fillBarsRef[7];
        DLCScript._instance.fillSprites[8] = fillBarsRef[8];
        DLCScript._instance.fillSprites[9] = fillBarsRef[9];
        DLCScript._instance.fillSprites[10] = fillBarsRef[10];
        DLCScript._instance.fillSprites[11] = fillBarsRef[11];

    }

    /// <summary>
    /// Sets the sound button to on position if sound is On and off position if sound is Off.
    /// </summary>
    void SetSoundButton()
    {
        // With no saved setting, sound defaults to on. Any stored value other than 1 means off.
        if (PlayerPrefs.HasKey("SLOT_GAME_SOUND"))
        {
            if (PlayerPrefs.GetInt("SLOT_GAME_SOUND") == 1)
            {
                soundButton.IsOn = true;
            }
            else
            {
                soundButton.IsOn = false;
            }
        }
        else
        {
            soundButton.IsOn = true;
        }
    }

    #region Action Listeners
    //This function is called when play button gets clicked on main scene
    public void OnPlay()
    {
        // A missing RemoveAds key reads as 0, so ads show unless the player bought them off and
        // the network is reachable.
        if (PlayerPrefs.GetInt("RemoveAds")!=1  &&  Application.internetReachability != NetworkReachability.NotReachable)
        {
            Heyzap.HZInterstitialAd.show();
            Debug.LogError("appodeal on play scene0 = " + PlayerPrefs.GetInt("RemoveAds"));
        }

        Debug.Log("onplay");

        SoundManager.instance.PlayButtonClickSound();			//Playing button click sound
        mainMenu.SetActive(false);								//Disabling main menu object
        themeSelection.SetActive(true);							//Enabling theme selection
        SoundManager.instance.PlayThemeSelectionSceneSound();	//Playing theme selection sound

    }

    /// <summary>
    /// Instantiating bonus manager prefeb
    /// </summary>
    void addBonusManager()
    {
        // The lookup is by name. Renaming the instance drops the "(Clone)" suffix, so later calls
        // find it and no duplicate is created.
        if (GameObject.Find("BonusManagerObject") == null)
        {
            GameObject BMOBJ = (GameObject)Instantiate(BonusManagerObjectPrefeb);
           BMOBJ.name = "BonusManagerObject";
        }
    }

    /// <summary>
    /// This function gets called when back button clicked on theme selecrion scene
    /// </summary>
    public void OnBack()
    {
        if (PlayerPrefs.GetInt("RemoveAds") != 1 && Application.internetReachability != NetworkReachability.NotReachable)
        {
        }

        SoundManager.instance.PlayButtonClickSound();			//Playing button click sound

        mainMenu.SetActive(true);								//Enabling main menu again
        themeSelection.SetActive(false);						//Disabling theme selection scene
        SoundManager.instance.PlayMainSceneSound();				//Playing main scene sound
    }

    /// <summary>
    /// This function gets called when user press on sound button.
    /// </summary>
    void OnSound()
    {
        SoundManager.instance.PlayButtonClickSound();
        SoundManager.instance.SetSound(soundButton.IsOn);
    }
    public void OnInApp()
    {
        SoundManager.instance.PlayButtonClickSound();

        InAppManager.Instance.gameObject.SetActive(true);
        // Scales to an absolute 1.2, not relative to the current size.
        iTween.ScaleTo(InAppManager.Instance.gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0f));

        InAppManager.Instance.partIcles.SetActive(true);
    }

    /// <summary>
    /// This function gets called when user press more games button on main scene and
    /// it opens up confirmation dialog.
    /// </summary>
    public void ShowConfirmationWindow()
    {
        // Requires BonusManager.instance to be set. The bonus message follows showLable each time
        // the panel opens.
        if (BonusManager.instance.showLable)
        {
            BonusMessage.SetActive(true);
        }
        else
        {
            BonusMessage.SetActive(false);
        }
        confirmationPanel.SetActive(true);
        
    }

    /// <summary>
    /// This function gets called when user press back button on confirmation panel window.
    /// </summary>
    public void HideConfirmationWindow()
    {
        confirmationPanel.SetActive(false);
    }

    /// <summary>
    /// This function gets called when ok button clicked on confirmation panel.
    /// </summary>
    public void OnOkButtonClick()
    {
        // Unity ignores Application.Quit in the editor.
        Application.Quit();
    }
    #endregion

    #region GOOGLE PLAY LEADERBOARD
    public void LeaderBoard()
    {
        Debug.Log("leaderbord");
        // authenticate user:
        if (Application.platform == RuntimePlatform.Android)
        {
            authenticationUser();
        }
        else
        {
            // show leaderboard UI
            ShowLeaderboard();
        }
    }

    void authenticationUser()
    {
        // authenticate user:
        if (Application.platform == RuntimePlatform.Android)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                // handle success or failure
                if (success)
                {
                    Debug.Log("Authentication successful");
                    string userInfo = "Username: " + Social.localUser.userName +
                        "\nUser ID: " + Social.localUser.id +
                        "\nIsUnderage: " + Social.localUser.underage;
                    Debug.Log(userInfo);
                    Loadleaderboard();
                    // Sign-in answers later, so the board is shown once it has succeeded.
                    ShowLeaderboard();
                }
                else
                {
                    Debug.Log("Authentication failed");
                }
            });
        }
    }

    /// <summary>
    /// This id must match the one set in ShowLeaderboard.
    /// </summary>
    static string LeaderboardID = "com.welnovan.credit";
    static void Loadleaderboard()
    {
        // The callback receives the loaded scores array, not a success flag.
        Social.LoadScores(LeaderboardID, (success) =>
        {
            ProcessLoadedScores(success);
        });
    }

    static void ProcessLoadedScores(IScore[] scores)
    {
        Debug.Log("load scores");
    }

    void ShowLeaderboard()
    {
        // show leaderboard UI
        Social.CreateLeaderboard().id = "com.welnovan.credit";
        Social.ShowLeaderboardUI();
    }

    void ShowAchievements()
    {
        // show achievements UI
        Social.ShowAchievementsUI();
    }
    #endregion
    public void ShowCredit()
    {
        txttotalCredits.GetComponent<tk2dTextMesh>().text = "" + PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING);
    }
    void OnApplicationQuit()
    {
     
    }
}
