/*
 * Drives the slot game's control panel. It builds the selected theme's slot machine, hands its own
 * scene references to SlotMachine.instance, and keeps the line count, stake and auto-spin choices
 * in GLOBAL. The stake is read from CONSTANT.betList: getFirstIndex picks the row from the theme,
 * GLOBAL.selectedbetIndex picks the column, and DisplayBet redraws every change. Stake steps are
 * limited by per-theme minimum and maximum tables, and auto-spin options are unlocked by level.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {
	
	#region  Slot machine elements...

	public tk2dTextMesh lineText;
	public tk2dTextMesh betText;
	public tk2dTextMesh totalBetText;

	// Slot machine's elements of gui...
	private static MenuController instance;

	// Auto Spin Menu...
	public GameObject AutoSpinMenu;

	// Button List(up, down, maxline, stake up, stake down, auto spin, start spin, buy, instruction)...
	public List<GameObject> menuButtons;

	// Stop auto spin button...
	public GameObject StopBtn;
	
	// Auto spin options list...
	public List<GameObject> autoSpinOptions;

	// List of sprite renderers...
	public List<SpriteRenderer> ObjectSpriteRenderers;

	// List of game play objects...
	public List<GameObject> GamePlays;
	
	// List of prefab reelObjects...
	public List<GameObject> PrefabReelObjects;

	// List of popups...
	public Transform[] popups;

	// List of theme effects...
	public GameObject[] themeEffects;	
	
	// List of coin particles...
	public ParticleSystem[] coinParticles;	

	// List of Included Themes...
	public GameObject[] IncludedTheme;

	// Instructions panel...
	public GameObject instructionPanel;

	// Game panel...
	public GameObject GamePanel;

	// Double up...
	public GameObject DoubleUpBtn;
	public GameObject SpinBtn;

	// Top clollider...
	public GameObject topCollider;

	// Game Scene...
	public Transform GameScene;

	// Text mesh objects
	public tk2dTextMesh freeSpinMoneyWon;
	public tk2dTextMesh txtTotalWin;
	public tk2dTextMesh  txttotalCredits;
	public tk2dTextMesh txtFreeSpin;
	public tk2dTextMesh txtLevelNumber;

	#endregion
	
	/// <summary>
	/// Set in Awake with no duplicate check, so the last instance to wake is the one returned.
	/// </summary>
	public static MenuController Instance {
		get
		{
			return instance;
		}
	}

	// Instantiation of this class object...
	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The bet is read before the machine exists, and the line count always starts at 10 on
		// entering the scene.
		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex ()] [GLOBAL.selectedbetIndex];
		GLOBAL.selectedLine = 10;
		DisplayBet ();
		SoundManager.instance.PlayGamePlaySound ();

		// InstantiateAssetBundles also calls LinkSlotMachineElements, so the instruction panel has
		// been handed to SlotMachine.instance before hideInstructionPanel runs.
		InstantiateAssetBundles ();
		SlotMachine.instance.hideInstructionPanel();
		// Pulses the double-up button forever between its scale and 1.4 by 1.8, using a ping-pong
		// loop.
		iTween.ScaleTo (DoubleUpBtn,iTween.Hash("x",1.4f,"y",1.8f,"easeType","easeInOutSine","loopType","pingPong","delay",0));
	}

	// Linking Inspector Elements With Slot Machine Logic Script
	public void LinkSlotMachineElements()
	{
		// Copies each inspector reference onto SlotMachine.instance, then writes the credit text
		// and calls DisplayCredit and, at the end, CheckEffects with the linked objects in place.
		SlotMachine.instance.topCollider = topCollider;
		SlotMachine.instance.instructionPanel = instructionPanel;
		SlotMachine.instance.GamePanel = GamePanel;
		SlotMachine.instance.DoubleUpBtn = DoubleUpBtn;
		SlotMachine.instance.freeSpinMoneyWon = freeSpinMoneyWon;
		SlotMachine.instance.txtTotalWin = txtTotalWin;
		SlotMachine.instance.txttotalCredits = txttotalCredits;
		SlotMachine.instance.txtFreeSpin = txtFreeSpin;
		SlotMachine.instance.txtLevelNumber = txtLevelNumber;
		SlotMachine.instance.SpinBtn = SpinBtn;
		SlotMachine.instance.txttotalCredits.text = "" + GLOBAL.totalCredit;
		SlotMachine.instance.DisplayCredit ();


		// Entries are copied slot by slot into SlotMachine's own collections, so each of those
		// must already hold at least as many entries as the list here, or the indexing throws.
		for (int i=0; i<GamePlays.Count; i++) {
			SlotMachine.instance.GamePlays[i] = GamePlays[i];
			Debug.Log("gameplays count = " + GamePlays.Count);
		}


		for (int i=0; i<popups.Length; i++) {
			SlotMachine.instance.popups[i] = popups[i];
			Debug.Log("popups count = " + popups.Length);
		}

		for (int i=0; i<coinParticles.Length; i++) {
			SlotMachine.instance.coinParticles[i] = coinParticles[i];
			Debug.Log("coinParticles count = " + coinParticles.Length);
		}		

		for (int i=0; i<themeEffects.Length; i++) {
			SlotMachine.instance.themeEffects[i] = themeEffects[i];
			Debug.Log("themeEffects count = " + themeEffects.Length);
		}
		SlotMachine.instance.CheckEffects ();
	}

	// Buy...
	public void OnBuy()
	{
		SlotMachine.instance.displayInappPanel ();
		DLCScript._instance.CheckEffects2 ();
	}

	// Instruction page...
	public void OnInstruction()
	{
		SlotMachine.instance.OnInstruction ();
		DLCScript._instance.CheckEffects2 ();
	}

	// Stop Auto Spin
	public void StopAutospin()
	{
		SlotMachine.instance.StopSlotMachine ();
	}

	/// <summary>
	/// Themes up to 3 come from the IncludedTheme prefabs, indexed by theme minus one (theme 2 uses
	/// IncludedTheme[1]). Higher themes are loaded from DLCScript's bundle by the name
	/// "SlotMachine" plus the number, e.g. "SlotMachine5".
	/// </summary>
	public void InstantiateAssetBundles()
	{
		if (GLOBAL.selectedTheme <= 3) {
			GameObject currentSlotMachine;
			// Both branches place the machine at the same point under GameScene at 0.8 scale,
			// rename it, link elements and point the spin button's messages at the new machine.
			currentSlotMachine = (GameObject)(Object.Instantiate (IncludedTheme [GLOBAL.selectedTheme - 1], new Vector3 (0, 0.4f, -0.5f), Quaternion.identity));
			currentSlotMachine.name="SlotMachine";
			currentSlotMachine.transform.parent = GameScene;
			currentSlotMachine.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			LinkSlotMachineElements ();
			SpinBtn.GetComponent<tk2dUIItem> ().sendMessageTarget = currentSlotMachine;
		} else if (GLOBAL.selectedTheme > 3) {
			GameObject currentSlotMachine;
			currentSlotMachine = (GameObject)(Object.Instantiate (DLCScript._instance.bundle.Load ("SlotMachine" + GLOBAL.selectedTheme), new Vector3 (0, 0.4f, -0.5f), Quaternion.identity));
			// Unload(false) frees the bundle's data but keeps the instance already created, so the
			// bundle cannot load further assets after this call.
			DLCScript._instance.bundle.Unload(false);
			Debug.Log("Instantiating from menucontroller");
			currentSlotMachine.name="SlotMachine";
			currentSlotMachine.transform.parent = Instance.GameScene;
			currentSlotMachine.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
			LinkSlotMachineElements ();
			SpinBtn.GetComponent<tk2dUIItem> ().sendMessageTarget = currentSlotMachine;
		}else{
			Debug.Log("No More Themes To Play");
		}

		for (int i=0; i<PrefabReelObjects.Count; i++) {
			Debug.Log("gameplays count = " + PrefabReelObjects.Count);
		}
	}
	
	// Increase payline...
	public void OnLineIncrease() {
		SoundManager.instance.PlayButtonClickSound ();
		// Lines cycle through 1 to 20, so increasing from 20 wraps to 1.
		if (GLOBAL.selectedLine < 20) {
			GLOBAL.selectedLine++;
		} else {
			GLOBAL.selectedLine = 1;		
		}
		DisplayBet ();
	}

	// Decrease payline...
	public void OnLineDecrease() {
		SoundManager.instance.PlayButtonClickSound ();
		// Decreasing from 1 wraps to 20.
		if (GLOBAL.selectedLine > 1) {		
			GLOBAL.selectedLine--;
		} else {
			GLOBAL.selectedLine = 20;		
		}
		DisplayBet ();
	}

	// Max payline...
	public void OnMaxLine() {
		SoundManager.instance.PlayButtonClickSound ();
		GLOBAL.selectedLine = 20;
		DisplayBet ();
	}

	// Increase stake...
	public void OnBetIncrease() {
		SoundManager.instance.PlayButtonClickSound ();
		// The column index stays within 0 to 2 and only advances when the next stake lies inside
		// this theme's limits; for theme 1 a candidate must be between 100 and 500. On a refused
		// step the index stays, but the stake is still reread.
		if (GLOBAL.selectedbetIndex < 2) {

			Debug.LogError("OnBetIncrease" +GLOBAL.selectedbetIndex+"&& CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex + 1]"+CONSTANT.betList[getFirstIndex ()][GLOBAL.selectedbetIndex + 1]);

			if(CONSTANT.betList[getFirstIndex ()][GLOBAL.selectedbetIndex + 1] >= getMinBetValue() && CONSTANT.betList[getFirstIndex ()][GLOBAL.selectedbetIndex + 1] <= getMaxBetValue())
				GLOBAL.selectedbetIndex++;
		}
		else
		{
			Debug.LogError ("OnBetIncrease else" + GLOBAL.selectedbetIndex);
		}
		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex ()] [GLOBAL.selectedbetIndex];
		DisplayBet ();
	}
	
	// Decrease stake...
	public void OnBetDecrease() {
		SoundManager.instance.PlayButtonClickSound ();
		// Mirror of OnBetIncrease: the index only drops when the lower stake still fits the
		// theme's minimum and maximum.
		if (GLOBAL.selectedbetIndex > 0) {

			Debug.LogError("OnBetDecrease"+GLOBAL.selectedbetIndex);
		
			if(CONSTANT.betList[getFirstIndex ()][GLOBAL.selectedbetIndex - 1] >= getMinBetValue() && CONSTANT.betList[getFirstIndex ()][GLOBAL.selectedbetIndex - 1] <= getMaxBetValue())
				GLOBAL.selectedbetIndex--;
		}else
		{
			Debug.LogError ("OnBetDecrease else" + GLOBAL.selectedbetIndex);
		}

		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex ()] [GLOBAL.selectedbetIndex];
		DisplayBet ();
	}

	// Display stake...
	private void DisplayBet() {
		lineText.text = "" + GLOBAL.selectedLine;
		betText.text = "" + GLOBAL.selectedbet;
		// Total bet is stake times lines, e.g. 100 on 10 lines shows 1000.
		totalBetText.text = "" + GLOBAL.selectedbet * GLOBAL.selectedLine;
	}

	// Auto Spin Menu...
	public void OnAutoSpin() {
		SoundManager.instance.PlayButtonClickSound ();
		// Opening the menu re-evaluates which options the current level allows.
		if (AutoSpinMenu.activeSelf)
		{
			AutoSpinMenu.SetActive(false);
		}
		else
		{
			AutoSpinMenu.SetActive(true);
			setButtonsAccordingly();
		}
	}

	// Auto spin 5
	public void onAutoSpin5()
	{
		// Each option stores its spin count in GLOBAL.autoSpin before the first spin starts.
		GLOBAL.autoSpin = 5;
		startAutoSpin ();
	}

	// Auto spin 10
	public void onAutoSpin10()
	{
		GLOBAL.autoSpin = 10;
		startAutoSpin ();
	}

	// Auto spin 20
	public void onAutoSpin20()
	{
		GLOBAL.autoSpin = 20;
		startAutoSpin ();
	}

	// Auto spin 30
	public void onAutoSpin30()
	{
		GLOBAL.autoSpin = 30;
		startAutoSpin ();
	}

	// Auto spin 50
	public void onAutoSpin50()
	{
		GLOBAL.autoSpin = 50;
		startAutoSpin ();
	}

	// Start auto spin
	private void startAutoSpin()
	{
		// The stop button is shown before the first spin, so the run can be cancelled through
		// StopAutospin.
		AutoSpinMenu.SetActive (false);
		StopBtn.SetActive (true);
		SlotMachine.instance.SpinSlotMachine ();
	}

	// Set auto spin options accordingly...
	private void setButtonsAccordingly()
	{
		// Level bands: up to 14 unlocks one option, 15 to 44 two, 45 to 59 three, 60 to 74 four,
		// and 75 or more all five.
		int maxButtonIndex = 0;
		
		// Set maxbutton index according to the level index...
		if (GLOBAL.getLevelNumber () <= 14) {
			maxButtonIndex = 0;
		} else if (GLOBAL.getLevelNumber () <= 29) {
			maxButtonIndex = 1;
		} else if (GLOBAL.getLevelNumber () <= 44) {
			maxButtonIndex = 1;
		} else if (GLOBAL.getLevelNumber () <= 59) {
			maxButtonIndex = 2;
		} else if (GLOBAL.getLevelNumber () <= 74) {
			maxButtonIndex = 3;
		} else {
			maxButtonIndex = 4;		
		}
		
		
		// Five options are handled, so autoSpinOptions needs at least five entries. Locked ones
		// lose their collider and are drawn at 0.6 alpha; e.g. at level 50 the first three stay
		// active.
		for (int i=0; i<5; i++) {
			if (i <= maxButtonIndex) {
				autoSpinOptions[i].collider.enabled = true;
				autoSpinOptions[i].GetComponent<SpriteRenderer>().color = new Color (255, 255, 255, 1);
			} else {
				autoSpinOptions[i].collider.enabled = false;
				autoSpinOptions[i].GetComponent<SpriteRenderer>().color = new Color (255, 255, 255, 0.6f);				
			}
		}
	}
	
	// Get maximum possible bet in the current level...
	private int getMaxBetValue()
	{
		// Upper stake limit per theme, rising from 500 for theme 1 to 8000 for theme 14; any other
		// theme number also gets 8000.
		int bet  = 0;

		if (GLOBAL.selectedTheme == 1) {
			bet = 500;
		} else if (GLOBAL.selectedTheme == 2) {
			bet = 800;
		} else if (GLOBAL.selectedTheme == 3) {
			bet = 1000;
		} else if (GLOBAL.selectedTheme == 4) {
			bet = 1500;
		} else if (GLOBAL.selectedTheme == 5) {
			bet = 1500;
		} else if (GLOBAL.selectedTheme == 6) {
			bet = 2000;
		} else if (GLOBAL.selectedTheme == 7) {
			bet = 2000;
		} else if (GLOBAL.selectedTheme == 8) {
			bet = 2500;
		} else if (GLOBAL.selectedTheme == 9) {
			bet = 3000;
		} else if (GLOBAL.selectedTheme == 10) {
			bet = 4000;
		} else if (GLOBAL.selectedTheme == 11) {
			bet = 5000;
		} else if (GLOBAL.selectedTheme == 12) {
			bet = 6000;
		} else if (GLOBAL.selectedTheme == 13) {
			bet = 7000;
		} else if (GLOBAL.selectedTheme == 14) {
			bet = 8000;
		}else{
			bet = 8000;
		}

		if (GLOBAL.selectedTheme == 1 && bet > 500) {
			bet= 500;
		}
		if (GLOBAL.selectedTheme == 2 && bet > 800) {
			bet = 800;
		}
		return bet;
	}

	// Get minimum possible bet in the current level...
	private int getMinBetValue()
	{
		// Lower stake limit per theme, from 100 for theme 1 to 4000 for theme 14 and for any other
		// number.
		int bet  = 0;
		if (GLOBAL.selectedTheme == 1) {
			bet = 100;
		} else if (GLOBAL.selectedTheme == 2) {
			bet = 250;
		} else if (GLOBAL.selectedTheme == 3) {
			bet = 500;
		} else if (GLOBAL.selectedTheme == 4) {
			bet = 700;
		} else if (GLOBAL.selectedTheme == 5) {
			bet = 700;
		} else if (GLOBAL.selectedTheme == 6) {
			bet = 1000;
		} else if (GLOBAL.selectedTheme == 7) {
			bet = 1000;
		} else if (GLOBAL.selectedTheme == 8) {
			bet = 1200;
		} else if (GLOBAL.selectedTheme == 9) {
			bet = 1500;
		} else if (GLOBAL.selectedTheme == 10) {
			bet = 2000;
		} else if (GLOBAL.selectedTheme == 11) {
			bet = 2500;
		} else if (GLOBAL.selectedTheme == 12) {
			bet = 3000;
		} else if (GLOBAL.selectedTheme == 13) {
			bet = 3500;
		} else if (GLOBAL.selectedTheme == 14) {
			bet = 4000;
		}else{
			bet = 4000;
		}

		if (GLOBAL.selectedTheme == 1 && bet > 100) {
			bet= 100;
		}
		if (GLOBAL.selectedTheme == 2 && bet > 250) {
			bet = 250;
		}
		return bet;
	}
	public int getFirstIndex()
	{
		// Maps themes 1 to 14 onto betList rows 0 to 13, e.g. theme 5 reads row 4. Any other value
		// reads row 14, so betList needs that row as well.
		int ret = 0;

		if (GLOBAL.selectedTheme == 1) {
			ret = 0;
		} else if (GLOBAL.selectedTheme == 2) {
			ret = 1;
		} else if (GLOBAL.selectedTheme == 3) {
			ret = 2;
		} else if (GLOBAL.selectedTheme == 4) {
			ret = 3;
		} else if (GLOBAL.selectedTheme == 5) {
			ret = 4;
		} else if (GLOBAL.selectedTheme == 6) {
			ret = 5;
		} else if (GLOBAL.selectedTheme == 7) {
			ret = 6;
		} else if (GLOBAL.selectedTheme == 8) {
			ret = 7;
		} else if (GLOBAL.selectedTheme == 9) {
			ret = 8;
		} else if (GLOBAL.selectedTheme == 10) {
			ret = 9;
		} else if (GLOBAL.selectedTheme == 11) {
			ret = 10;
		} else if (GLOBAL.selectedTheme == 12) {
			ret = 11;
		} else if (GLOBAL.selectedTheme == 13) {
			ret = 12;
		} else if (GLOBAL.selectedTheme == 14) {
			ret = 13;
		} else {
			ret = 14;
		}
		if (GLOBAL.selectedTheme == 1 && ret == 0) {
						ret = 0;
		}
		if (GLOBAL.selectedTheme == 2 && ret == 1) {
						ret = 1;
				}

		return ret;
	}

	public void setProperBetIndex()
	{
		// Rereads the stake for the current theme at the kept column index, leaving
		// selectedbetIndex unchanged.
		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex()] [GLOBAL.selectedbetIndex];
				DisplayBet ();
		}
}
