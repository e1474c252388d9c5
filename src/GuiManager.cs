using UnityEngine;

/// <summary>
/// The game scene's popups: the total-win popup that closes a bonus game, and the close of the
/// level-up popup that ProgressBar shows; and the way home to the main menu.
/// </summary>
public class GuiManager : MonoBehaviour {

	public static GuiManager instance;

	public GameObject Popup;
	public tk2dTextMesh txtPopupMoney;

	// True while the level-up popup is up.
	public bool PopUpState;

	void Awake () {
		instance = this;
	}

	public void StoreGameMoney() {
		PlayerPrefs.SetInt(CONSTANT.GAME_MONEY_STRING, GLOBAL.totalCredit);
	}

	public void DisplayTotalWinPopup(int money) {
		txtPopupMoney.text = "" + money;
		Popup.SetActive(true);
		iTween.ScaleTo(Popup, iTween.Hash("x", 1, "y", 1, "easeType", "easeInOutSine", "loopType", "none", "delay", 0f));
	}

	public void OnCloseTotalWinPopup() {
		SoundManager.instance.PlayButtonClickSound();
		Popup.SetActive(false);
		SlotMachine.instance.PrformSpinOverActions();
	}

	public void OnCloseLevelUpPopup() {
		SoundManager.instance.PlayButtonClickSound();
		ProgressBar.instance.LevelUpPopUp.SetActive(false);
		PopUpState = false;
	}

	// CurrentPanel 1 tells MenuManager that the menu was reached from the game.
	public void OnHome() {
		SoundManager.instance.PlayButtonClickSound();
		PlayerPrefs.SetInt("CurrentPanel", 1);
		GLOBAL.autoSpin = 0;
		Loader.instance.LoadLevel("MainMenu");
	}
}
