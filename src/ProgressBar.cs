/*
 * Drives the level progress bar of the slot game. After each win, the bar's x scale grows by the
 * bet divided by a level-dependent divisor; once it nears full, the level rises, coins are
 * credited, and level-up and auto-spin popups appear. The bar's scale is the whole progress state:
 * it is saved to PlayerPrefs every frame and on disable, and restored in Start. WinningProgress
 * starts the fill, and CheckForFilledProgressBar then handles the level-up, which runs
 * GetFilledProgressMoney and, through it, ShowPopUpz.
 */
using UnityEngine;
using System.Collections;
using Heyzap;


public class ProgressBar : MonoBehaviour {

	public GameObject LevelUpPopUp,LevelUpPopUpChildPlay;
	public GameObject LevelUpcloseBtn, autospinPopup;
	public GameObject newLevelSprite;
	public GameObject ProgressBg;
	
	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run;
	/// GetFilledProgressMoney calls back through it.
	/// </summary>
	public static ProgressBar instance;
	public GameObject progressAnimation;
	public GameObject ProgressText;
	public GameObject transperentBg;
	
	/// <summary>
	/// ShowPopUp reads positions 1 to 14, one for each level that opens the level-up popup;
	/// position 0 is not read here.
	/// </summary>
	public Sprite[] themeNo;
	/// <summary>
	/// Entries 0 to 3 match levels 15, 45, 60 and 75 in AutoSpinPopup.
	/// </summary>
	public Sprite[] autospinPopSprites;
	
	/// <summary>
	/// Holds only the last increment added to the bar; the running total lives in ProgressBg's x
	/// scale.
	/// </summary>
	private float progress;
	/// <summary>
	/// Divisor used by IncreseProgress, recomputed every frame in Update from the current level.
	/// </summary>
	private float progressKatsayi;
	

	void Start () {

		Debug.Log(ProgressBg.transform.localScale.x);

		instance = this;
		progressAnimation.SetActive(false);
		// Restores the saved fill; a missing key yields 0, which is an empty bar.
		setDiamondsAndProgressBar();
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	// Update is called once per frame
	void Update () {
		// Saving every frame keeps the stored fill at most one frame behind the bar on screen.
		PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING,ProgressBg.transform.localScale.x);

		// The divisor grows with level, so the same bet fills less of the bar at higher levels.
		int levelNo = GLOBAL.getLevelNumber();
		// Example: levels up to 10 use 35, 11 to 14 use 55, 15 to 29 use 75, 30 to 44 use 95, 45
		// to 59 use 115, 60 to 74 use 135, and 75 or more use 150.
		if (levelNo <= 10) {
			progressKatsayi = 35;
		} else if (levelNo > 10 && levelNo < 15) {
			progressKatsayi = 55;
		} else if (levelNo >= 15 && levelNo < 30) {
			progressKatsayi = 75;
		} else if (levelNo >= 30 && levelNo < 45) {
			progressKatsayi = 95;
		} else if (levelNo >= 45 && levelNo < 60 ) {
			progressKatsayi = 115;
		} else if (levelNo >= 60 && levelNo < 75) {
			progressKatsayi = 135;
		} else if (levelNo >= 75) {
			progressKatsayi = 150;
		} else {
			progressKatsayi = 180;
		}
		
		
	}
	
	void OnEnable()
	{
		// The level-up message starts hidden whenever this object is enabled;
		// GetFilledProgressMoney is what shows it again.
		ProgressText.SetActive(false);
	}
	
	void OnDisable()
	{
		// Covers the case where the object is turned off before Update's next save.
		PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING,ProgressBg.transform.localScale.x);
	}
	
	/// <summary>
	/// Reads a per-theme counter keyed by GLOBAL.selectedTheme - 1, so themes are numbered from 1.
	/// A missing key is seeded with 1, and the result is the stored value minus one, so the first
	/// call for a theme returns 0.
	/// </summary>
	int getCurrentDiamond()
	{
		if(!PlayerPrefs.HasKey(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme-1]))
		{
			PlayerPrefs.SetInt(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme-1],1);
		}
		
		return PlayerPrefs.GetInt(CONSTANT.CURRENT_DIAMOND_STRING[GLOBAL.selectedTheme-1])-1;
	}
	
	void setDiamondsAndProgressBar()
	{
		// Only x carries progress; y and z are set to 1.
		ProgressBg.transform.localScale = new Vector3(PlayerPrefs.GetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING,0),1,1);
	}
	
	/// <summary>
	/// Turning the animation off first makes the next SetActive(true) re-enable it even when it is
	/// already active, so it plays again on each win.
	/// </summary>
	public void WinningProgress()
	{
		progressAnimation.SetActive(false);
		progressAnimation.SetActive(true);
		// The fill is applied later by IncreseProgress, after its delay, not during this call.
		StartCoroutine("IncreseProgress");
	}
	
	IEnumerator IncreseProgress()
	{
		// The bar only grows 1.3 seconds after the win is reported.
		yield return new WaitForSeconds(1.3f);
		Debug.LogError("progressKatsayi" + progressKatsayi);
		// The reference bet is the entry at the selected bet index, in the bet list row chosen by
		// MenuController.Instance.getFirstIndex().
		float finalBet = CONSTANT.betList[MenuController.Instance.getFirstIndex()][GLOBAL.selectedbetIndex];
		Debug.LogError("global.selectedbetIndex" + GLOBAL.selectedbetIndex);
		Debug.LogError("finalbet" + finalBet);
		// Example: at level 5 with GLOBAL.selectedbet equal to finalBet, progress is 1 / (1 × 35)
		// ≈ 0.0286, so about 32 such wins pass the 0.89 level-up mark. A bet twice the reference
		// fills twice as fast.
		progress = GLOBAL.selectedbet / (finalBet*progressKatsayi);

        Debug.Log("progressKatsayi" + progressKatsayi);
		ProgressBg.transform.localScale +=  new Vector3(progress,0,0);
		// Caps the fill at 1, so a large bet cannot push the bar past full.
		if(ProgressBg.transform.localScale.x > 1 )
		{
			ProgressBg.transform.localScale = new Vector3(1,1,0);
		}
        PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING, ProgressBg.transform.localScale.x);
	}
	
	/// <summary>
	/// Returns true when the current level lies in the band listed for the selected theme: theme 1
	/// matches only level 1, theme 4 matches levels 5 to 9, and theme 11 matches 40 to 49. Any
	/// theme number outside 1 to 15 gives false.
	/// </summary>
	bool checkForProgress()
	{
		if(GLOBAL.selectedTheme == 1 )
		{
			if(GLOBAL.getLevelNumber()>0 && GLOBAL.getLevelNumber() <2)
				{
					return true;
				}
			
		}
		else if(GLOBAL.selectedTheme == 2 )
		{
			if(GLOBAL.getLevelNumber()>=1 && GLOBAL.getLevelNumber() <3)
				return true;
		}
		else if(GLOBAL.selectedTheme == 3 )
		{
			if(GLOBAL.getLevelNumber()>=3 && GLOBAL.getLevelNumber() <5)
				return true;
		}
		else if(GLOBAL.selectedTheme == 4 )
		{
			if(GLOBAL.getLevelNumber()>=5 && GLOBAL.getLevelNumber() <10)
				return true;
		}
		else if(GLOBAL.selectedTheme == 5 )
		{
			if(GLOBAL.getLevelNumber()>=10 && GLOBAL.getLevelNumber() <15)
				return true;
		}
		else if(GLOBAL.selectedTheme == 6 )
		{
			if(GLOBAL.getLevelNumber()>=15 && GLOBAL.getLevelNumber() <20)
				return true;
		}
		else if(GLOBAL.selectedTheme == 7 )
		{
			if(GLOBAL.getLevelNumber()>=20 && GLOBAL.getLevelNumber() <25)
				return true;
		}
		else if(GLOBAL.selectedTheme == 8 )
		{
			if(GLOBAL.getLevelNumber()>=25 && GLOBAL.getLevelNumber() <30)
				return true;
		}
		else if(GLOBAL.selectedTheme == 9 )
		{
			if(GLOBAL.getLevelNumber()>=30 && GLOBAL.getLevelNumber() <35)
				return true;
		}
		else if(GLOBAL.selectedTheme == 10 )
		{
			if(GLOBAL.getLevelNumber()>=35 && GLOBAL.getLevelNumber() <40)
				return true;
		}
		else if(GLOBAL.selectedTheme == 11 )
		{
			if(GLOBAL.getLevelNumber()>=40 && GLOBAL.getLevelNumber() <50)
				return true;
		}
		else if(GLOBAL.selectedTheme == 12 )
		{
			if(GLOBAL.getLevelNumber()>=50 && GLOBAL.getLevelNumber() <60)
				return true;
		}
		else if(GLOBAL.selectedTheme == 13 )
		{
			if(GLOBAL.getLevelNumber()>=60 && GLOBAL.getLevelNumber() <70)
				return true;
		}
		else if(GLOBAL.selectedTheme == 14 )
		{
			if(GLOBAL.getLevelNumber()>=70 && GLOBAL.getLevelNumber() <80)
				return true;
		}
		else if(GLOBAL.selectedTheme == 15 )
		{
			if(GLOBAL.getLevelNumber()>=80 && GLOBAL.getLevelNumber() <90)
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// Hides the level-up message and the transparent backdrop that GetFilledProgressMoney turned
	/// on.
	/// </summary>
	public void HideText()
	{
		transperentBg.SetActive(false);
		ProgressText.SetActive(false);
	}
	
	/// <summary>
	/// Treats a fill of 0.89 or more as full. When reached, it raises the level by one, empties the
	/// bar and calls GetFilledProgressMoney, which reads the new level; so moving from level 14 to
	/// 15 credits 40000, not 20000. Returns whether a level-up happened.
	/// </summary>
	public bool CheckForFilledProgressBar()
	{
		if(ProgressBg.transform.localScale.x >= 0.89f)
		{
			int levelNumber = GLOBAL.getLevelNumber();
			Debug.Log("from player prefs get level number " + levelNumber);
			
			levelNumber = levelNumber + 1;
			GLOBAL.setLevelNumber(levelNumber);
			ProgressBg.transform.localScale = new Vector3(0,1,0);
			GetFilledProgressMoney();
			// Runs after the level is stored, so SlotMachine shows the new number.
			SlotMachine.instance.displayLevelNumber();

			return true;
		}
		return false;
		
		
	}
	
	/// <summary>
	/// Starts both popup coroutines at once. The auto-spin one acts on a later frame and starts
	/// shrinking after 3 seconds, while the level-up popup waits 4 seconds, so the shrink has begun
	/// before the level-up popup opens.
	/// </summary>
	public void ShowPopUpz()
	{
		StartCoroutine(AutoSpinPopup());
		StartCoroutine(ShowPopUp());
	}

	public IEnumerator HideAutoSpinPopup()
	{
		yield return new WaitForSeconds(3f);
		// Scaling x and y to 0 hides the popup without deactivating it.
		iTween.ScaleTo(autospinPopup.gameObject,iTween.Hash("x",0,"y",0, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
	}

	public IEnumerator ShowPopUp()
	{
		Debug.Log("ShowPopUp Called.");
		// Runs after the level has already been raised, so the checks below see the new level.
		yield return new WaitForSeconds(4);
		// Only levels 2, 3, 5, 10, 15 to 40 in steps of 5, and 50 to 80 in steps of 10 open the
		// popup, each using themeNo at the matching position 1 to 14. A level such as 11 or 45
		// falls through to the else branch.
		if (GLOBAL.getLevelNumber() == 2) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			// Only this branch hides the progress message before the popup opens.
			if(ProgressText.activeSelf){
				ProgressText.SetActive(false);
			}
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[1];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
			
			// The popup grows to 1.5. After 0.2 seconds, its child starts pulsing endlessly
			// between its own scale and 0.9 by 1.1 through the ping-pong loop.
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 3) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[2];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
			
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 5) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[3];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
			
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 10) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[4];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
			
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 15) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[5];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 20) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[6];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
			
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 25) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[7];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 30) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[8];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 35) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[9];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 40) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[10];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 50) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[11];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 60) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[12];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 70) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[13];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else if (GLOBAL.getLevelNumber() == 80) {
			LevelUpPopUp.SetActive(true);
			GuiManager.instance.PopUpState = true;
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = themeNo[14];
			if(!LevelUpPopUpChildPlay.activeSelf)
			{
				LevelUpPopUpChildPlay.SetActive(true);
			}
				
			iTween.ScaleTo(LevelUpPopUp.gameObject,iTween.Hash("x",1.5f,"y",1.5f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
			iTween.ScaleTo(LevelUpPopUpChildPlay.gameObject,iTween.Hash("x",0.9f,"y",1.1f, "easeType", "easeInOutSine", "loopType", "pingPong", "delay",.2f));
		} else {
			Debug.Log("Nothing's gonna happen here");
		}
    }
	
	/// <summary>
	/// Levels 15, 45, 60 and 75 show the auto-spin popup; the shrink in HideAutoSpinPopup starts on
	/// every level, whether or not the popup appeared.
	/// </summary>
	public IEnumerator AutoSpinPopup()
	{
		Debug.Log("AutoSpinPopup Called.");
        // Yields once, so the work below runs on a later frame rather than inside ShowPopUpz.
        yield return new WaitForSeconds(0f);
		// Scheduled before the level check, so the 3-second hide is counted from the same moment
		// the popup starts growing.
		StartCoroutine(HideAutoSpinPopup());
		if (GLOBAL.getLevelNumber() == 15) {
			// Writes to newLevelSprite, the same renderer ShowPopUp sets. At levels 15 and 60 both
			// coroutines run, and ShowPopUp's assignment four seconds later replaces this one.
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = autospinPopSprites[0];
			iTween.ScaleTo(autospinPopup.gameObject,iTween.Hash("x",1.4f,"y",1.4f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
		} else if (GLOBAL.getLevelNumber() == 45) {
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = autospinPopSprites[1];
			iTween.ScaleTo(autospinPopup.gameObject,iTween.Hash("x",1.4f,"y",1.4f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
		} else if (GLOBAL.getLevelNumber() == 60) {
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = autospinPopSprites[2];
			iTween.ScaleTo(autospinPopup.gameObject,iTween.Hash("x",1.4f,"y",1.4f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
		} else if (GLOBAL.getLevelNumber() == 75) {
			newLevelSprite.GetComponent<SpriteRenderer>().sprite = autospinPopSprites[3];
			iTween.ScaleTo(autospinPopup.gameObject,iTween.Hash("x",1.4f,"y",1.4f, "easeType", "easeInOutExpo", "loopType", "none", "delay",.0f));
		} else {
			Debug.Log("Nothing's gonna happen here");
		}
		
		
	}
	
	/// <summary>
	/// Credits coins in tiers by the already-raised level: 20000 below 15, then 40000, 60000, 80000
	/// and 120000 for each band of 15 levels up to 74, and 160000 from 75 on. A negative level
	/// matches no tier and gets no coins, but the rest of the method still runs.
	/// </summary>
	void GetFilledProgressMoney()
	{
		int levelNumber = GLOBAL.getLevelNumber();
		
		if(levelNumber >= 0 && levelNumber < 15)
		{
			int creditMoney = 20000;
			GLOBAL.totalCredit += creditMoney; 
			// The text is set here and shown only when ProgressText is activated further down.
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		} else if (levelNumber >= 15 && levelNumber < 30) {
			int creditMoney = 40000;
			GLOBAL.totalCredit += creditMoney; 
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		} else if (levelNumber >= 30 && levelNumber < 45) {
			int creditMoney = 60000;
			GLOBAL.totalCredit += creditMoney; 
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		} else if (levelNumber >= 45 && levelNumber < 60 ) {
			int creditMoney = 80000;
			GLOBAL.totalCredit += creditMoney; 
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		} else if (levelNumber >= 60 && levelNumber < 75) {
			int creditMoney = 120000;
			GLOBAL.totalCredit += creditMoney; 
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		} else if (levelNumber >= 75) {
			int creditMoney = 160000;
			GLOBAL.totalCredit += creditMoney; 
			ProgressText.GetComponent<tk2dTextMesh>().text = "Congratulations !\n You won \n"+ creditMoney + " coins \n now you are on level "+ GLOBAL.getLevelNumber();
		}
		ProgressBg.transform.localScale = new Vector3(0,1,0);
		// Goes through the static instance set in Start. It then sets the share text, shows the
		// message and calls MenuController.Instance.setProperBetIndex.
		instance.ShowPopUpz();
		GLOBAL.stringToShare = "I have unlocked Level " + GLOBAL.getLevelNumber() + " in slots !! Come to win 150000 free coins with me.";
		ProgressText.SetActive(true);
		MenuController.Instance.setProperBetIndex();
		// Invoke with zero delay still defers the call instead of running it inline, so the
		// backdrop switches on after this method returns.
		Invoke("setTransperentBgActive", 0);
		Debug.Log("Its here");
		
		
	}
	
	void setTransperentBgActive()
	{
		transperentBg.SetActive(true);
	}

}
