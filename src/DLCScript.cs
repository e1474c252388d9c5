using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;

public class DLCScript : MonoBehaviour
{
    public List<GameObject> DownloadBars;
    public List<GameObject> fillSprites;
    public GameObject popupDb;
    public GameObject popupFill;
    public GameObject networkNotf;
    public GameObject notfParent;
    public AssetBundle bundle;
    public WWW www;
    public float adc=0;
    public bool isDownloading = false;
    /// <summary>
    /// The theme number and ".unity3d" are appended to this, so theme 7 is requested from BundleURL
    /// + "7.unity3d", with version used as the cache key.
    /// </summary>
    string BundleURL = "https://bundles.example/SlotMachine";
    int version = 1;
    public int closeInt = 1;
    bool shouldcheckAgain = true;
    float downloaded = 0f;
    /// <summary>
    /// Progress never reads -0.5, so the first stall check after a reset cannot match and simply
    /// stores the current progress.
    /// </summary>
    float downloadedCache = -0.5f;
    float percent = 0;
    int barIndex = 0;

    public static DLCScript _instance;
    bool isDownloadInitiated = false;
    public bool networkConnectivity;

    WebClient client;
    Stream stream;

    void Awake()
    {
        // A first run gets 50000 credits. Because Awake runs before Start, GLOBAL.totalCredit is
        // loaded even on a duplicate that Start will destroy.
        if (!PlayerPrefs.HasKey(CONSTANT.GAME_MONEY_STRING))
        {
            PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, 50000);
        }
        Debug.LogError("constant.game_money = " + PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING));
        GLOBAL.totalCredit = PlayerPrefs.GetInt(CONSTANT.GAME_MONEY_STRING);
    }
    void Start()
    {
        // The first instance is kept across scene loads and later copies are destroyed. This gives
        // one set of repeating checks and one download at a time.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
            CheckConnection();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Maps asset numbers 4 to 15 onto bar index 0 to 11, for example 7 gives 3; other values leave
    /// barIndex unchanged.
    /// </summary>
    public void SetBarIndex(int k)
    {
        if (k == 4)
        {
            barIndex = 0;
        }
        if (k == 5)
        {
            barIndex = 1;
        }
        if (k == 6)
        {
            barIndex = 2;
        }
        if (k == 7)
        {
            barIndex = 3;
        }
        if (k == 8)
        {
            barIndex = 4;
        }
        if (k == 9)
        {
            barIndex = 5;
        }
        if (k == 10)
        {
            barIndex = 6;
        }
        if (k == 11)
        {
            barIndex = 7;
        }
        if (k == 12)
        {
            barIndex = 8;
        }
        if (k == 13)
        {
            barIndex = 9;
        }
        if (k == 14)
        {
            barIndex = 10;
        }
        if (k == 15)
        {
            barIndex = 11;
        }
    }
    /// <summary>
    /// Shrinks the notice to zero and disables its parent's collider. In scene 0, when ThemeManager
    /// exists, it also re-enables the colliders of themes 0 to 14.
    /// </summary>
    public void CloseNetworkFail()
    {
        iTween.ScaleTo(networkNotf, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0));
        notfParent.GetComponent<BoxCollider>().enabled = false;
        if (Application.loadedLevel == 0)
        {
            for (int k = 0; k <= 14; k++)
            {
                if (ThemeManager._instance != null)
                {
                    ThemeManager._instance.Themes[k].GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// Hides the current bar and disables all fifteen theme colliders in scene 0, closes
    /// GuiManager's popup in scene 1, then enables the notice's collider and scales the notice up
    /// to 1.5. In scene 0 it relies on ThemeManager._instance being set.
    /// </summary>
    public void NetworkFail()
    {
        Debug.LogError("Network fail Called");

        Debug.LogError("Network fail Called 1  " );
        if (Application.loadedLevel == 0)
        {

            DownloadBars[barIndex].gameObject.SetActive(false);
            Debug.LogError("Network fail Called 2 " );
            Debug.LogError("Network fail Called 5 ");
            for (int k = 0; k <= 14; k++)
            {
                Debug.LogError("Network fail Called 6 ");
                ThemeManager._instance.Themes[k].GetComponent<BoxCollider>().enabled = false;
            }
        }
        Debug.LogError("Network fail Called 7 ");
        if (Application.loadedLevel == 1 && GuiManager.instance!=null)
        {
            iTween.ScaleTo(GuiManager.instance.Popup, iTween.Hash("x", 0.0f, "y", 0.0f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0));
            GuiManager.instance.Popup.SetActive(false);
            Debug.Log("because we're in level1");
        }

        notfParent.GetComponent<BoxCollider>().enabled = true;
        iTween.ScaleTo(networkNotf, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0));
        Debug.LogError("Network fail Called 8 ");

    }
    IEnumerator JustToYield()
    {
        yield return www;
    }

    /// <summary>
    /// postAsset is the theme number. Callers run this with StartCoroutine, and scene 0 needs
    /// ThemeManager for the collider loop.
    /// </summary>
    public IEnumerator DownloadAndCache(int postAsset)
    {
        SetBarIndex(postAsset);
        for (int i = 0; i <= 14; i++)
        {
            Debug.Log("Box collider false");
            if (Application.loadedLevel == 0)
            {
                ThemeManager._instance.Themes[i].GetComponent<BoxCollider>().enabled = false;
            }
        }

        while (!Caching.ready)
        {
            yield return null;
        }
        Debug.Log("bnm,.");
        isDownloading = true;
        isDownloadInitiated = true;
        downloaded = 0.0f;
        // Resets the stall reference so that readings from a previous download cannot match this
        // one.
        downloadedCache = -0.5f;
        
        // The checks start only after Caching is ready and before the request is made. They are
        // cancelled right after the yield, so they run only while this download is pending.
        InvokeRepeating("checkForStall", 0f, 7.0f);
        InvokeRepeating("CheckConnection", 1f, 1f);
        www = WWW.LoadFromCacheOrDownload(BundleURL + postAsset + ".unity3d", version);
       
        {
            yield return www;
            Debug.LogError("" + BundleURL + postAsset + ".unity3d");
            isDownloading = false;
            isDownloadInitiated = false;
            CancelInvoke("checkForStall");
            CancelInvoke("CheckConnection");
            Debug.Log("done");
            if (www != null)
            {
                Debug.LogError("www != null");
                // On an error the bar is hidden and the notice shown before the throw. The throw
                // ends the coroutine, so no PlayerPrefs flag is set and no scene is loaded.
                if (www.error != null)
                {
                    Debug.LogError("into www.error now");
                    if (Application.loadedLevel == 0)
                    {
                        DownloadBars[barIndex].SetActive(false);
                    }
                    notfParent.GetComponent<BoxCollider>().enabled = true;
                    iTween.ScaleTo(networkNotf, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0));
                    StopCoroutine("DownloadAndCache");
                    throw new System.Exception("WWW download had an error:" + www.error);
                }
                Debug.Log("D/C coroutine");
                bundle = www.assetBundle;

                
                

                // A value of 1 marks this theme as downloaded; checkForStall skips stall
                // handling for a downloading theme whose flag is 1.
                if (PlayerPrefs.GetInt("Level"+postAsset) == 0)
                {
                    PlayerPrefs.SetInt("Level" + postAsset, 1);
                }
                else if (PlayerPrefs.GetInt("Level" + postAsset) == 1)
                {
                    Debug.LogError("Level " + postAsset + " playerprefs already 1");
                }
                Debug.LogError("Level " + postAsset + "in dlcscript = " + PlayerPrefs.GetInt("Level" + postAsset));
                // From scene 0 the game scene is opened through Loader. From scene 1 the current
                // scene is reloaded with GLOBAL.selectedTheme already set to this theme.
                GLOBAL.selectedTheme = postAsset;
                if (Application.loadedLevel == 0)
                {
                    Loader.instance.LoadLevel("GameScene");
                }
                else if (Application.loadedLevel == 1)
                {
                    Application.LoadLevel(Application.loadedLevel);
                }
            }
        }
    }

    /// <summary>
    /// Switches off the effect that belongs to the selected theme. Themes 1–4 stop emission on
    /// entries 0–3, themes 8 and 10 deactivate entries 4 and 5, theme 11 stops entries 6 and 7,
    /// theme 12 entry 8 and theme 13 entry 9. Any other theme, or an inactive SlotMachine, changes
    /// nothing.
    /// </summary>
    public void CheckEffects2()
    {
        if (GLOBAL.selectedTheme == 1 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[0].GetComponent<ParticleSystem>().enableEmission= false;
        }
        else if (GLOBAL.selectedTheme == 2 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[1].GetComponent<ParticleSystem>().enableEmission = false;
        }
        else if (GLOBAL.selectedTheme == 3 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[2].GetComponent<ParticleSystem>().enableEmission = false;
        }
        else if (GLOBAL.selectedTheme == 4 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[3].GetComponent<ParticleSystem>().enableEmission = false;
        }
        else if (GLOBAL.selectedTheme == 8 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[4].SetActive(false);
        }
        else if (GLOBAL.selectedTheme == 10 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[5].SetActive(false);
        }
        else if (GLOBAL.selectedTheme == 11 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[6].GetComponent<ParticleSystem>().enableEmission = false;
            SlotMachine.instance.themeEffects[7].GetComponent<ParticleSystem>().enableEmission = false;
        }
        else if (GLOBAL.selectedTheme == 12 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[8].GetComponent<ParticleSystem>().enableEmission = false;
        }
        else if (GLOBAL.selectedTheme == 13 && SlotMachine.instance.isActiveAndEnabled)
        {
            SlotMachine.instance.themeEffects[9].GetComponent<ParticleSystem>().enableEmission = false;
        }

    }
    /// <summary>
    /// With no reachability during a download it fires NetworkFail only once: isDownloadInitiated
    /// is cleared first and the repeating call is cancelled. Without a download it only records the
    /// state.
    /// </summary>
    void CheckConnection()
    {
        shouldcheckAgain = false;
        if (HasConnection())
        {
            Debug.Log("Net Reachable");
            networkConnectivity = true;
        }
        else
        {
            Debug.Log("Net not Reachable");
            networkConnectivity = false;
            isDownloading = false;
            if (isDownloadInitiated)
            {
                isDownloadInitiated = false;
                NetworkFail();
                CancelInvoke("CheckConnection");

            }
        }
    }
    /// <summary>
    /// internetReachability only tells whether a network route exists, not whether the bundle
    /// server answers. Stalls on a reachable network are left to checkForStall.
    /// </summary>
    bool HasConnection()
    {
       
        try
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                return true;
            }
            else
                return false;
        }
        catch
        {
            shouldcheckAgain = true;
            return false;
        }
    }

    /// <summary>
    /// Waits until www is assigned, polls every 1.5 s while reachable and unfinished, then logs if
    /// the request is still not done.
    /// </summary>
    IEnumerator CheckNetwork()
    {
        while (www == null)
        {
            yield return 0;
        }
        yield return 0;
        while (HasConnection() && !www.isDone)
        {
            yield return new WaitForSeconds(1.5f);
        }
        yield return 0;
        if (!www.isDone)
        {
            Debug.Log("lost connection");
        }
    }

    /// <summary>
    /// Runs every 7 s. A match means progress did not move across one interval, for example 0.42 at
    /// 7 s and again at 14 s. Any change stores the new reading and returns, which resets the
    /// comparison.
    /// </summary>
    void checkForStall()
    {
        downloaded = www.progress;
        Debug.LogError("Inside Check After 30 sec: " + downloaded + " : " + downloadedCache);

        // Progress reading 0.42 at two checks in a row, while the downloading theme (bar barIndex
        // is theme barIndex + 4) is not yet marked downloaded, counts as a failure.
        if (downloadedCache == downloaded && isDownloading && PlayerPrefs.GetInt("Level"+(barIndex+4))!=1)
        {
            {
                Debug.Log("!networkconnectivity in the downloading if(Loop) !!");
                isDownloading = false;
                isDownloadInitiated = false;
                networkConnectivity = false;
                downloadedCache = -0.5f;
                NetworkFail();
                // The bar is hidden here after NetworkFail has already hidden it in scene 0, and
                // the stall check then cancels itself.
                if (Application.loadedLevel == 0)
                {
                    DownloadBars[barIndex].gameObject.SetActive(false);
                }
                CancelInvoke("checkForStall");
            }
        }
        else
        {
            downloadedCache = downloaded;
            return;
        }
    }
    void OnLevelWasLoaded()                                         // when asset loaded on main menu and clicking HOME it was not closing proper
    {
        CloseNetworkFail();
        // Resetting both values stops a reading from before the scene change from matching the
        // next stall check.
        downloaded = 0f;
        downloadedCache = -0.5f;
    }

    /// <summary>
    /// While a download runs, progress below 1 scales the bar's fill on x, so 0.3 shows a bar 30%
    /// full. At completion the checks are cancelled and the bar is hidden. isDownloading itself is
    /// cleared by DownloadAndCache after its yield.
    /// </summary>
    void Update()
    {
        if (isDownloading)
        {
            Debug.Log("progress " + www.progress);
            if (www.progress < 1)
            {
                if (Application.loadedLevel == 0)
                {
                    DownloadBars[barIndex].gameObject.SetActive(true);
                    fillSprites[barIndex].transform.localScale = new Vector3(www.progress, 1, 1);
                }
            }
            else if (www.isDone)
            {
                CancelInvoke("CheckConnection");
                CancelInvoke("checkForStall");
                if (Application.loadedLevel == 0)
                {
                    DownloadBars[barIndex].gameObject.SetActive(false);
                }

            }
        }
    }
}
