/*
 * Runs an odd-or-even bonus. After the player picks, a number from 0 to 98 is redrawn every 0.2
 * seconds until a two-second timer stops it, and its parity then decides the round. Each win
 * raises the prize and allows another pick. A loss or the twelfth win ends the game, and
 * HideOddOrEvenPanel credits the prize and hands control back to SlotMachine.
 */
using UnityEngine;
using System.Collections;

public class OddOrEven : MonoBehaviour {

	public tk2dTextMesh displayNo;
	public tk2dTextMesh bonusText;
	private int rndNo;
	private int clickedButton;
	private bool isStop;
	private int counter;
	private int bonusMoney;

	// Use this for initialization
	void Start () {
	
	}

	// This method is called every time this object is enabled...
	void OnEnable()
	{
		counter = 0;
		bonusMoney = 0;
		bonusText.text = "" + bonusMoney;
	}

	// Update is called once per frame
	void Update () {
		if ( Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf){
			HideOddOrEvenPanel();
		}
	}

	public void OnOdd()
	{
		clickedButton = 1;
		isStop = false;
		// Coroutines are started by name so CheckGeneratedNum can stop the draw loop with
		// StopCoroutine using the same name.
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}

	public void OnEven()
	{
		clickedButton = 0;
		isStop = false;
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}

	IEnumerator GenrateRandNumber()
	{
		yield return new WaitForSeconds (0.2f);
		rndNo = Random.Range (0, 99);
		displayNo.text = rndNo.ToString ();
		if (!isStop) {
			StartCoroutine ("GenrateRandNumber");
		}else{
			yield return new WaitForSeconds (0.5f);
			CheckGeneratedNum ();
		}
	}

	IEnumerator WaitForStop()
	{
		yield return new WaitForSeconds (2f);
		isStop = true;
	}

	private void CheckGeneratedNum()
	{
		StopCoroutine ("GenrateRandNumber");
		if (rndNo % 2 == clickedButton) {
			print ("You win");
			counter++;
			// The prize after n wins is n*1000+1000, e.g. 3 wins gives 4000 and 12 wins gives
			// 13000. A loss keeps the prize already shown.
			bonusMoney = counter * 1000 + 1000;
			bonusText.text = "" + bonusMoney;
			if(counter >= 12)
			{
				HideOddOrEvenPanel ();
			}
		}else{
			print ("Loose...  Game Over!!!!");
			HideOddOrEvenPanel ();
		}
	}

	public void HideOddOrEvenPanel()
	{
		StopAllCoroutines ();
		GLOBAL.totalCredit += bonusMoney;
		SlotMachine.instance.txttotalCredits.text = "" + GLOBAL.totalCredit;
		GuiManager.instance.StoreGameMoney ();
		gameObject.SetActive(false);
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.PrformSpinOverActions ();
	}
}
