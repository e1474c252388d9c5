using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The selected theme's machine, on the root of its prefab with five Reel children. A spin takes
/// the stake, spins the reels and stops them one after another, then pays the paylines.
/// </summary>
public class SlotMachine : MonoBehaviour {

	public static SlotMachine instance;

	// Linked by MenuController.LinkSlotMachineElements...
	public GameObject topCollider;
	public GameObject instructionPanel;
	public GameObject GamePanel;
	public GameObject DoubleUpBtn;
	public GameObject SpinBtn;
	public tk2dTextMesh freeSpinMoneyWon;
	public tk2dTextMesh txtTotalWin;
	public tk2dTextMesh txttotalCredits;
	public tk2dTextMesh txtFreeSpin;
	public tk2dTextMesh txtLevelNumber;

	// Sized in the prefab; MenuController.LinkSlotMachineElements fills them.
	// GamePlays: 0 odd or even, 1 eggs, 2 cards.
	public List<GameObject> GamePlays;
	public Transform[] popups;
	public ParticleSystem[] coinParticles;
	public GameObject[] themeEffects;

	public Reel[] reels;
	// One sprite for each payline; a copy of it is shown while that line wins, so that its
	// BlinkLineEffect starts afresh each win.
	public GameObject[] lineSprites;
	List<GameObject> shownLines = new List<GameObject>();
	public float reelSpeed = 1f;

	// True while no panel or popup covers the machine; a spin starts only then.
	public bool IsGameSceneactive = true;

	/// <summary>
	/// Twenty paylines, one row for each reel: 0 is the top row, 1 the middle and 2 the bottom.
	/// The first GLOBAL.selectedLine of them count.
	/// </summary>
	public static int[][] paylines = new int[][] {
		new int[] { 1, 1, 1, 1, 1 },
		new int[] { 0, 0, 0, 0, 0 },
		new int[] { 2, 2, 2, 2, 2 },
		new int[] { 0, 1, 2, 1, 0 },
		new int[] { 2, 1, 0, 1, 2 },
		new int[] { 0, 0, 1, 2, 2 },
		new int[] { 2, 2, 1, 0, 0 },
		new int[] { 1, 0, 0, 0, 1 },
		new int[] { 1, 2, 2, 2, 1 },
		new int[] { 0, 1, 1, 1, 0 },
		new int[] { 2, 1, 1, 1, 2 },
		new int[] { 1, 0, 1, 2, 1 },
		new int[] { 1, 2, 1, 0, 1 },
		new int[] { 0, 1, 0, 1, 0 },
		new int[] { 2, 1, 2, 1, 2 },
		new int[] { 1, 1, 0, 1, 1 },
		new int[] { 1, 1, 2, 1, 1 },
		new int[] { 0, 0, 2, 0, 0 },
		new int[] { 2, 2, 0, 2, 2 },
		new int[] { 0, 2, 0, 2, 0 }
	};

	// Symbols are the rows of PointManager.objectPoints.
	const int WILD = 10;
	const int POWER1 = 11;
	const int POWER2 = 12;

	bool isSpinning;
	bool isFreeSpin;
	int freeSpins;
	int freeSpinWin;
	GameObject coveringPanel;

	void Awake () {
		instance = this;
	}

	void Start () {
		foreach (Reel reel in reels)
			reel.InitializeObjects();
		DoubleUpBtn.GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
		DisplayCredit();
		displayLevelNumber();
	}

	public void SpinSlotMachine() {
		if (isSpinning || !IsGameSceneactive)
			return;

		isFreeSpin = freeSpins > 0;
		if (isFreeSpin) {
			freeSpins--;
			txtFreeSpin.text = "" + freeSpins;
		} else {
			int totalBet = GLOBAL.selectedbet * GLOBAL.selectedLine;
			if (GLOBAL.totalCredit < totalBet) {
				StopSlotMachine();
				MessagePopupScript.Instance.DisplayPopupWithMessage("Not enough credits\nfor this bet");
				return;
			}
			if (GLOBAL.autoSpin > 0)
				GLOBAL.autoSpin--;
			GLOBAL.totalCredit -= totalBet;
			DisplayCredit();
			GuiManager.instance.StoreGameMoney();
			ProgressBar.instance.WinningProgress();
		}

		isSpinning = true;
		IsGameSceneactive = false;
		foreach (GameObject line in shownLines)
			Destroy(line);
		shownLines.Clear();
		txtTotalWin.text = "0";
		StartCoroutine(SpinReels());
	}

	IEnumerator SpinReels() {
		foreach (Reel reel in reels) {
			reel.reelSpeed = reelSpeed;
			reel.SpinReel();
		}
		foreach (Reel reel in reels) {
			yield return new WaitForSeconds(CONSTANT.SPIN_SLOT_TIME);
			reel.isStop = true;
			while (reel.isStop)
				yield return null;
		}
		ShowResult();
	}

	void ShowResult() {
		// Once a reel has snapped (Reel.AdjustReelObjectPosition) its objectList runs from the
		// bottom up: entry 3 is the top row, 2 the middle and 1 the bottom; entry 0 lies below.
		int[,] window = new int[3, reels.Length];
		for (int reel = 0; reel < reels.Length; reel++)
			for (int row = 0; row < 3; row++)
				window[row, reel] = reels[reel].objectList[3 - row].GetComponent<ReelObject>().objectType;

		int win = 0;
		for (int i = 0; i < GLOBAL.selectedLine; i++) {
			int points = LinePoints(window, paylines[i]);
			if (points > 0) {
				win += points * GLOBAL.selectedbet;
				GameObject line = (GameObject)Instantiate(lineSprites[i], lineSprites[i].transform.position, Quaternion.identity);
				line.transform.parent = lineSprites[i].transform.parent;
				line.SetActive(true);
				shownLines.Add(line);
			}
		}
		GLOBAL.totalCredit += win;
		txtTotalWin.text = "" + win;
		DisplayCredit();
		GuiManager.instance.StoreGameMoney();
		isSpinning = false;

		if (isFreeSpin) {
			freeSpinWin += win;
			freeSpinMoneyWon.text = "" + freeSpinWin;
		}
		if (CountSymbol(window, POWER2) >= 3) {
			if (!isFreeSpin)
				freeSpinWin = 0;
			freeSpins += CONSTANT.TOTAL_FREE_SPIN;
			txtFreeSpin.text = "" + freeSpins;
			freeSpinMoneyWon.text = "" + freeSpinWin;
		}
		if (CountSymbol(window, POWER1) >= 3) {
			// The bonus game hands back to PrformSpinOverActions when it closes.
			OpenGamePlay(GamePlays[Random.Range(1, 3)]);
			return;
		}
		PrformSpinOverActions();
	}

	/// <summary>
	/// Alike symbols from the first reel along a line; the wild stands in for any paying symbol
	/// and a line of wilds pays as wilds. Power2 gives free spins and never pays on a line.
	/// </summary>
	int LinePoints(int[,] window, int[] line) {
		int symbol = WILD;
		int count = 0;
		for (int reel = 0; reel < line.Length; reel++) {
			int cell = window[line[reel], reel];
			if (cell == POWER2 || (cell != WILD && symbol != WILD && cell != symbol))
				break;
			if (cell != WILD)
				symbol = cell;
			count++;
		}
		if (count == 0)
			return 0;
		return PointManager.getPointsForObjets(count, (CONSTANT.OBJECT_TYPE)symbol);
	}

	int CountSymbol(int[,] window, int symbol) {
		int count = 0;
		foreach (int cell in window)
			if (cell == symbol)
				count++;
		return count;
	}

	void OpenGamePlay(GameObject gamePlay) {
		IsGameSceneactive = false;
		gamePlay.SetActive(true);
	}

	/// <summary>
	/// After a spin's result, and when a bonus game closes: the level check, then the next free
	/// spin or auto-spin.
	/// </summary>
	public void PrformSpinOverActions() {
		if (ProgressBar.instance.CheckForFilledProgressBar()) {
			DisplayCredit();
			GuiManager.instance.StoreGameMoney();
		}
		IsGameSceneactive = coveringPanel == null;
		StartCoroutine(NextSpin());
	}

	IEnumerator NextSpin() {
		// The result shows for a second; the next spin waits while a popup or panel is up.
		if (freeSpins > 0 || GLOBAL.autoSpin > 0)
			yield return new WaitForSeconds(1f);
		while (GuiManager.instance.PopUpState || !IsGameSceneactive)
			yield return null;
		if (freeSpins > 0 || GLOBAL.autoSpin > 0)
			SpinSlotMachine();
		else
			MenuController.Instance.StopBtn.SetActive(false);
	}

	// Ends auto-spin; a running spin finishes.
	public void StopSlotMachine() {
		GLOBAL.autoSpin = 0;
		MenuController.Instance.StopBtn.SetActive(false);
	}

	// The double-up button's message: the odd or even game, while the machine is idle.
	public void OnDoubleUp() {
		if (isSpinning || !IsGameSceneactive)
			return;
		SoundManager.instance.PlayButtonClickSound();
		OpenGamePlay(GamePlays[0]);
	}

	public void DisplayCredit() {
		txttotalCredits.text = "" + GLOBAL.totalCredit;
	}

	public void displayLevelNumber() {
		txtLevelNumber.text = "" + GLOBAL.getLevelNumber();
	}

	/// <summary>
	/// Turns the selected theme's effect back on: the mirror of DLCScript.CheckEffects2.
	/// </summary>
	public void CheckEffects() {
		if (!isActiveAndEnabled)
			return;
		switch (GLOBAL.selectedTheme) {
			case 1: EmitEffect(0); break;
			case 2: EmitEffect(1); break;
			case 3: EmitEffect(2); break;
			case 4: EmitEffect(3); break;
			case 8: themeEffects[4].SetActive(true); break;
			case 10: themeEffects[5].SetActive(true); break;
			case 11: EmitEffect(6); EmitEffect(7); break;
			case 12: EmitEffect(8); break;
			case 13: EmitEffect(9); break;
		}
	}

	void EmitEffect(int index) {
		themeEffects[index].GetComponent<ParticleSystem>().enableEmission = true;
	}

	public void displayInappPanel() {
		SoundManager.instance.PlayButtonClickSound();
		InAppManager.Instance.gameObject.SetActive(true);
		iTween.ScaleTo(InAppManager.Instance.gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "easeType", "easeInOutSine", "loopType", "none", "delay", 0f));
		InAppManager.Instance.partIcles.SetActive(true);
		Cover(InAppManager.Instance.gameObject);
	}

	public void OnInstruction() {
		SoundManager.instance.PlayButtonClickSound();
		instructionPanel.SetActive(true);
		iTween.ScaleTo(instructionPanel, iTween.Hash("x", 1, "y", 1, "easeType", "easeInOutExpo", "loopType", "none", "delay", 0f));
		Cover(instructionPanel);
	}

	// The instructions start closed, until asked for.
	public void hideInstructionPanel() {
		instructionPanel.SetActive(false);
	}

	// The panel covers the machine until it is closed; then the theme's effect comes back on.
	void Cover(GameObject panel) {
		coveringPanel = panel;
		IsGameSceneactive = false;
		StartCoroutine(UncoverWhenClosed(panel));
	}

	IEnumerator UncoverWhenClosed(GameObject panel) {
		while (panel.activeSelf)
			yield return null;
		coveringPanel = null;
		IsGameSceneactive = !isSpinning;
		CheckEffects();
	}
}
