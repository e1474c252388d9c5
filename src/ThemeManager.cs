/*
 * Runs a theme-selection screen: on enable it fades a black overlay out, shows the saved credit
 * total and dims the theme tiles the player's level has not unlocked. Arrow buttons slide a
 * palette between three pages. Each theme tap goes one of three ways: an unlock message, a DLC
 * download through DLCScript, or loading GameScene. A coroutine counts down once per second to the
 * end of a four-hour bonus window, whose start is stored in PlayerPrefs as a DateTime binary
 * value. The pause handler saves PlayerPrefs.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System;

public class ThemeManager : MonoBehaviour {
	public GameObject Select_Effect;
	public GameObject[] Themes;
	public GameObject themePalette;
	public GameObject[] scrollBtns;
	public SpriteRenderer FadeOut;
	public tk2dTextMesh txtUnLockThememsg;
	public tk2dTextMesh txtBonusTimerMsg;
	public tk2dTextMesh ttlCredTxt;
	/// <summary>
	/// Heading chosen in OnEnable from IsBonusGiven; the timer coroutine puts it in front of the
	/// countdown each tick.
	/// </summary>
	private string stringToDisplay;
	/// <summary>
	/// Current palette page, from 1 to 3; ScrollLeft, ScrollRight and Update all branch on it.
	/// </summary>
	private int screen = 1;
	/// <summary>
	/// Assigned in Start, so it stays null until this component has started once.
	/// </summary>
	public static ThemeManager _instance;
	/// <summary>
	/// Mirrors the overlay's alpha between frames, because Update rebuilds the colour from alp
	/// rather than reading it back; starts fully opaque.
	/// </summary>
	float alp = 1f;
	/// <summary>
	/// Public static flags that Update polls each frame. While fadeIn is set it takes priority over
	/// fadeOut, because it is tested first.
	/// </summary>
	public static bool fadeIn;
	public static bool fadeOut;
	/// <summary>
	/// hour, min and sec hold the last countdown shown, copied after each tick for
	/// OnApplicationPause.
	/// </summary>
	private float hour;
	private float min;
	private float sec;
	private string Reset;
	private string remainingtime;
	DateTime oldDate;
	private static bool isDestroy = false;
	/// <summary>
	/// On the first run only, the StartTimer flag is unset, so the current time is stored as the
	/// bonus window's start in sysString1; later runs keep that start. sysString is the copy the
	/// timer coroutine reads.
	/// </summary>
	void Start(){
		_instance = this;
		txtBonusTimerMsg.text = " ";
		 
		if (PlayerPrefs.GetInt ("StartTimer") != 1) {
						PlayerPrefs.SetString ("sysString1", System.DateTime.Now.ToBinary().ToString ());
						PlayerPrefs.SetInt ("StartTimer", 1);
				}
		PlayerPrefs.SetString ("sysString",PlayerPrefs.GetString ("sysString1"));
	}
	/// <summary>
	/// Runs each time the screen is enabled, so credits, tile dimming, the bonus heading and the
	/// timer are refreshed on every visit.
	/// </summary>
	void OnEnable () {
		fadeIn = true;
		Debug.Log("d"+PlayerPrefs.GetString("sysString1"));
		// Reloads the credit total from PlayerPrefs into GLOBAL before displaying it, so the label
		// matches the stored value, not an older in-memory one.
		GLOBAL.totalCredit = PlayerPrefs.GetInt (CONSTANT.GAME_MONEY_STRING);
		ttlCredTxt.text = "" +GLOBAL.totalCredit;
		Debug.Log ("totalcreds = " + GLOBAL.totalCredit);
		txtUnLockThememsg.gameObject.SetActive(false);
		int unlockedThemes = GetUnlockedTheme();
		// The count is fixed at 15, so Themes must hold at least 15 tiles. Tiles below the
		// unlocked count are drawn opaque and the rest at half alpha; for example 4 unlocked
		// leaves indices 0 to 3 opaque.
		for(int i=0; i < 15; i++)
		{
			if(i < unlockedThemes)
				Themes[i].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255);
			else
				Themes[i].GetComponent<SpriteRenderer>().color = new Color(255, 255, 255,0.5f);
		}

		if(PlayerPrefs.GetInt("IsBonusGiven", 0) == 1) // after claiming bonus
			stringToDisplay = "Next Bonus After :\n";
		else
			stringToDisplay = "Bonus Available Till :\n";

		// Started by name, so each tick can restart the same routine by that name.
		StartCoroutine("takeStringForBonusTimer");
		
	}

	
	
	
	/// <summary>
	/// Pages sit at palette x 2, -28 and -58, so moving left from page 3 puts the palette at -28
	/// and page 2. On page 1 it only hides the left arrow.
	/// </summary>
	public void ScrollLeft(){
		SoundManager.instance.PlayButtonClickSound ();
		if (screen == 1){
			screen = 1;
			scrollBtns[0].SetActive(false);
		}else
		if (screen == 2){
			themePalette.transform.localPosition = new Vector3(2, themePalette.transform.localPosition.y, themePalette.transform.localPosition.z);
			screen = 1;
			// Shows the left arrow again after the delay in CheckScroll.
			StartCoroutine(CheckScroll(0));
		}else
		if (screen == 3){
			themePalette.transform.localPosition = new Vector3(-28, themePalette.transform.localPosition.y, themePalette.transform.localPosition.z);
			screen = 2;
			StartCoroutine(CheckScroll(0));
		}
		
	}

	/// <summary>
	/// buttonIndex is 0 for the left arrow and 1 for the right arrow. The arrow comes back after
	/// half a second.
	/// </summary>
	IEnumerator CheckScroll(int buttonIndex){
		
		yield return new WaitForSeconds(0.5f);
		scrollBtns[buttonIndex].SetActive(true);
		
	}
	
	/// <summary>
	/// Mirror of ScrollLeft: page 1 to 2 moves the palette to -28, page 2 to 3 moves it to -58, and
	/// page 3 only hides the right arrow.
	/// </summary>
	public void ScrollRight(){
		SoundManager.instance.PlayButtonClickSound ();

		if (screen==1){
			themePalette.transform.localPosition = new Vector3(-28, themePalette.transform.localPosition.y, themePalette.transform.localPosition.z);
			screen = 2;
		}else 
			if (screen == 2){
				themePalette.transform.localPosition = new Vector3(-58, themePalette.transform.localPosition.y, themePalette.transform.localPosition.z);
			screen = 3;
			StartCoroutine(CheckScroll(1));
		}else
		if (screen == 3){
			screen = 3;
			scrollBtns[1].SetActive(false);
		}
	}
	
	/// <summary>
	/// Maps GLOBAL's level number to how many themes are open, walking ascending thresholds. Level
	/// 1 gives 1, level 7 falls under 10 and gives 4, and level 80 or more gives all 15. The
	/// OnTheme handlers compare their own number with this count.
	/// </summary>
	int GetUnlockedTheme()
	{
		if(GLOBAL.getLevelNumber () < 2)
			return 1;
		else if(GLOBAL.getLevelNumber () < 3)
			return 2;
		else if(GLOBAL.getLevelNumber () < 5)
			return 3;
		else if(GLOBAL.getLevelNumber () < 10)
			return 4;
		else if(GLOBAL.getLevelNumber () < 15)
			return 5;
		else if(GLOBAL.getLevelNumber () < 20)
			return 6;
		else if(GLOBAL.getLevelNumber () < 25)
			return 7;
		else if(GLOBAL.getLevelNumber () < 30)
			return 8;
		else if(GLOBAL.getLevelNumber () < 35)
			return 9;
		else if(GLOBAL.getLevelNumber () < 40)
			return 10;
		else if(GLOBAL.getLevelNumber () < 50)
			return 11;
		else if(GLOBAL.getLevelNumber () < 60)
			return 12;
		else if(GLOBAL.getLevelNumber () < 70)
			return 13;
		else if(GLOBAL.getLevelNumber () < 80)
			return 14;
		else 
			return 15;
	}
	
	/// <summary>
	/// Steps the overlay alpha by 0.025 per frame, about 40 frames for a full fade, then sets the
	/// arrows' visibility from the current page.
	/// </summary>
	public void Update () {
		if (FadeOut.color.a > 0 && fadeIn) {
			alp = alp - 0.025f;
			FadeOut.color = new Vector4 (0f, 0f, 0f, alp);
		} else if (FadeOut.color.a < 1 && fadeOut) {
			alp = alp + 0.025f;
			FadeOut.color = new Vector4 (0f, 0f, 0f, alp);
		}
		// Each flag clears once alp reaches or passes its end value, as 0.025 steps miss it.
		if (alp >= 1)
			fadeOut = false;
		else if (alp <= 0)
			fadeIn = false;


		// These run every frame, so arrow visibility ends up following screen alone, whatever
		// ScrollLeft, ScrollRight or CheckScroll last set. The left arrow is hidden only on page 1
		// and the right arrow only on page 3.
		if (screen == 1) {
			scrollBtns[0].SetActive(false);
		} else {
			scrollBtns[0].SetActive(true);
		}

		if (screen == 3) {
			scrollBtns[1].SetActive(false);
		} else {
			scrollBtns[1].SetActive(true);
		}
	}
	
	/// <summary>
	/// Theme 1 has no lock or download check; it is selected and the game scene loads at once.
	/// </summary>
	public void OnTheme1()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		GLOBAL.selectedTheme = 1;
		DisplayGameScene();
	
	}
	
	/// <summary>
	/// Themes 2 and 3 are built in: if locked they show the unlock message, otherwise they set
	/// GLOBAL.selectedTheme and load the game scene.
	/// </summary>
	public void OnTheme2()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if(GetUnlockedTheme() < 2)	
			unlockTheme(2);
		else
		{		
			GLOBAL.selectedTheme = 2;
			DisplayGameScene();
		}
	}
	
	public void OnTheme3()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if(GetUnlockedTheme() < 3)	
			unlockTheme(3);
		else
		{		
			GLOBAL.selectedTheme = 3;
			DisplayGameScene();
		}
	}

	
	/// <summary>
	/// Themes 4 to 15 are handled by DLCScript. With any connection, DownloadAndCache is started
	/// for this theme whether or not a bundle is already loaded. Offline with no bundle, the Level4
	/// PlayerPrefs flag chooses between DownloadAndCache and NetworkFail plus a message. Offline
	/// with a bundle already loaded, the final branch only shows the download message.
	/// </summary>
	public void OnTheme4()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 4)
						unlockTheme (4);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (4));
					Debug.LogError("into theme4 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (4));
					Debug.LogError("into theme4 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level4") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (4));
						Debug.LogError("into theme4");
				} else {
						DLCScript._instance.NetworkFail ();
						txtUnLockThememsg.gameObject.SetActive(true);
						txtUnLockThememsg.text = "You need to download the theme to play. ";
					Debug.LogError("into theme4 else");
				}
			}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}
	
	/// <summary>
	/// Same routing as theme 4, keyed on Level5. Offline with no bundle, a Level5 value that is
	/// neither 1 nor 0 matches neither inner branch, so the tap does nothing.
	/// </summary>
	public void OnTheme5()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 5)
						unlockTheme (5);
				else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (5));
					Debug.LogError("into theme5 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (5));
					Debug.LogError("into theme5 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level5") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (5));
						Debug.LogError("into theme5");
				} else if (PlayerPrefs.GetInt ("Level5") == 0) {
						DLCScript._instance.NetworkFail ();
						Debug.LogError("into theme5 else");
						txtUnLockThememsg.gameObject.SetActive(true);
						txtUnLockThememsg.text = "You need to download the theme to play. ";
						
				}
		   }
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}

	}
	
	/// <summary>
	/// Same routing as theme 5, keyed on Level6, including the no-op when the stored value is other
	/// than 0 or 1.
	/// </summary>
	public void OnTheme6()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 6)
						unlockTheme (6);
				else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (6));
					Debug.LogError("into theme6 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (6));
					Debug.LogError("into theme6 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level6") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (6));
						Debug.LogError("into theme6");
				} else if (PlayerPrefs.GetInt ("Level6") == 0) {
						DLCScript._instance.NetworkFail ();
						Debug.LogError("into theme6 else");
						txtUnLockThememsg.gameObject.SetActive(true);
						txtUnLockThememsg.text = "You need to download the theme to play. ";
						
				}
		  }
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}

	}
	
	/// <summary>
	/// Same routing as theme 5, keyed on Level7.
	/// </summary>
	public void OnTheme7()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 7)
						unlockTheme (7);
				else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (7));
					Debug.LogError("into theme7 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (7));
					Debug.LogError("into theme7 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level7") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (7));
						Debug.LogError("into theme7");
				} else if (PlayerPrefs.GetInt ("Level7") == 0) {
						DLCScript._instance.NetworkFail ();
						Debug.LogError("into theme7 else");
						txtUnLockThememsg.gameObject.SetActive(true);
						txtUnLockThememsg.text = "You need to download the theme to play. ";
						
				}
		  }
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}

	}
	
	/// <summary>
	/// Same routing as theme 5, keyed on Level8.
	/// </summary>
	public void OnTheme8()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 8)
						unlockTheme (8);
				else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (8));
					Debug.LogError("into theme8 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (8));
					Debug.LogError("into theme8 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level8") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (8));
						Debug.LogError("into theme8");
				} else if (PlayerPrefs.GetInt ("Level8") == 0) {
						DLCScript._instance.NetworkFail ();
						Debug.LogError("into theme8 else");
						txtUnLockThememsg.gameObject.SetActive(true);
						txtUnLockThememsg.text = "You need to download the theme to play. ";
						
				}
		   }
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}

	}
	
	/// <summary>
	/// Same routing as theme 4, keyed on Level9. Here the offline failure path calls NetworkFail
	/// but does not show the on-screen message.
	/// </summary>
	public void OnTheme9()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 9)
						unlockTheme (9);
				else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (9));
					Debug.LogError("into theme9 bundle == null");
				} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (9));
					Debug.LogError("into theme9 bundle != null");
				} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level9") == 1) {
						StartCoroutine (DLCScript._instance.DownloadAndCache (9));
						Debug.LogError("into theme9");
				} else {
						DLCScript._instance.NetworkFail ();
						Debug.LogError("into theme9 else");
					}
			}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}

	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level10; offline failure only calls NetworkFail.
	/// </summary>
	public void OnTheme10()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 10)
			unlockTheme (10);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (10));
			Debug.LogError("into theme10 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (10));
			Debug.LogError("into theme10 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level10") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (10));
				Debug.LogError("into theme10");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme10 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
		
	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level11.
	/// </summary>
	public void OnTheme11()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 11)
			unlockTheme (11);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (11));
			Debug.LogError("into theme11 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (11));
			Debug.LogError("into theme11 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level11") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (11));
				Debug.LogError("into theme11");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme11 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level12.
	/// </summary>
	public void OnTheme12()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 12)
			unlockTheme (12);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (12));
			Debug.LogError("into theme12 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (12));
			Debug.LogError("into theme12 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level12") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (12));
				Debug.LogError("into theme12");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme12 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level13.
	/// </summary>
	public void OnTheme13()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 13)
			unlockTheme (13);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (13));
			Debug.LogError("into theme13 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (13));
			Debug.LogError("into theme13 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level13") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (13));
				Debug.LogError("into theme13");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme13 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level14.
	/// </summary>
	public void OnTheme14()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 14)
			unlockTheme (14);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (14));
			Debug.LogError("into theme14 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (14));
			Debug.LogError("into theme14 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level14") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (14));
				Debug.LogError("into theme14");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme14 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}

	/// <summary>
	/// Same routing as theme 9, keyed on Level15; this is the last tile the unlock table can open.
	/// </summary>
	public void OnTheme15()
	{
		SoundManager.instance.PlayButtonClickSound ();
		txtUnLockThememsg.gameObject.SetActive(false);
		if (GetUnlockedTheme () < 15)
			unlockTheme (15);
		else if (DLCScript._instance.bundle == null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (15));
			Debug.LogError("into theme15 bundle == null");
		} else if (DLCScript._instance.bundle != null && Application.internetReachability != NetworkReachability.NotReachable) {
			StartCoroutine (DLCScript._instance.DownloadAndCache (15));
			Debug.LogError("into theme15 bundle != null");
		} else if (DLCScript._instance.bundle == null && Application.internetReachability == NetworkReachability.NotReachable) {
			if (PlayerPrefs.GetInt ("Level15") == 1) {
				StartCoroutine (DLCScript._instance.DownloadAndCache (15));
				Debug.LogError("into theme15");
			} else {
				DLCScript._instance.NetworkFail ();
				Debug.LogError("into theme15 else");
			}
		}
		else {
			txtUnLockThememsg.gameObject.SetActive(true);
			txtUnLockThememsg.text = "You need to download the theme to play. ";
		}
	}
	
	/// <summary>
	/// THEME_PRICES is indexed from zero while theme numbers start at 1, so theme 2 reads entry 1.
	/// The entry is shown as the level the player must reach.
	/// </summary>
	private void unlockTheme(int themeNo)
	{
		txtUnLockThememsg.gameObject.SetActive(true);
		txtUnLockThememsg.text = "You Need To Reach At " + CONSTANT.THEME_PRICES[themeNo - 1]  + " Level To UnLock This Theme ";
	}
	
	
	
	/// <summary>
	/// Turns off every tile's BoxCollider before the load, so the tiles stop receiving
	/// collider-based taps while GameScene loads. Like OnEnable, it expects exactly 15 or more
	/// entries in Themes.
	/// </summary>
	public void DisplayGameScene()
	{
		for(int i = 0; i <= 14; i++)
		{
			if(Themes[i].GetComponent<BoxCollider>().enabled)
				Themes[i].GetComponent<BoxCollider>().enabled = false;
		}
		Loader.instance.LoadLevel("GameScene");
	}

	/// <summary>
	/// One tick of the bonus countdown. It rebuilds the window start from the stored binary string,
	/// adds four hours and subtracts now. If the start was saved at 10:00 and it is now 12:30, the
	/// remainder is 1:30:0, shown with no zero padding.
	/// </summary>
	IEnumerator takeStringForBonusTimer(){
		
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		oldDate = DateTime.FromBinary(temp);
		DateTime newTime = oldDate.AddHours(4);
		TimeSpan remainingTime = newTime.Subtract (System.DateTime.Now);
		// Once the window has run out, both keys are moved to the current time, so the following
		// tick shows close to four hours again.
		if (remainingTime.TotalMilliseconds <= 1) {
						PlayerPrefs.SetString ("sysString1", System.DateTime.Now.ToBinary ().ToString ());
						PlayerPrefs.SetString ("sysString",PlayerPrefs.GetString ("sysString1"));
				}
		txtBonusTimerMsg.text = stringToDisplay + remainingTime.Hours + ":" + remainingTime.Minutes + ":" + remainingTime.Seconds;
		yield return new WaitForSeconds (1.0f);
		// Each tick starts a fresh copy of itself after the one-second wait instead of looping.
		// Its own remaining lines then run once and end.
		StartCoroutine ("takeStringForBonusTimer");
		hour = remainingTime.Hours;
		min =  remainingTime.Minutes;
		sec = remainingTime.Seconds;

	}

	/// <summary>
	/// Unity calls this both when the app pauses and when it resumes, and pauseStatus is not
	/// checked, so both cases take the same path. It formats the last tick's values and, while
	/// fewer than four hours are left, writes PlayerPrefs to disk.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		remainingtime = hour.ToString () + ":" + min.ToString () + ":" + sec.ToString ();
		Debug.Log ("remaining time" + remainingtime);
		if (hour < 4) {
			PlayerPrefs.Save ();
						Reset = remainingtime;
				}
	}
}
