/*
 * Runs a pick-a-card bonus. A click on a collider tagged "Card" flips that card in two scale
 * steps, shows a random sprite from allCards and pays a bonus scaled by the current bet. After two
 * seconds HidePickTheCardPanel credits the win, saves money, resets the card face and hides the
 * panel. Escape closes the panel early. OnEnable resets all state each time the panel is shown.
 */
using UnityEngine;
using System.Collections;

public class CardTouchListener : MonoBehaviour {

	public Sprite[] allCards;
	public tk2dTextMesh bonusText;
	public Sprite CardSprite;
	private bool isSelected;
	private int bonusMoney;
	private GameObject selectedCard;

	private int rndNo;

	// This method is called every time this object is enabled...
	void OnEnable()
	{
		isSelected = false;
		bonusMoney = 0;
		bonusText.text = "" + bonusMoney;
		selectedCard = null;
	}
	 
	// Update is called once per frame
	void Update () {

		// isSelected stays true after the first pick until the next OnEnable, so only one card can
		// be chosen per showing.
		if (!isSelected) {
				detechTouch ();
		}

		// The activeSelf check stops a second hide in the same frame after detechTouch has already
		// hidden the panel.
		if (Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf)
		{
			HidePickTheCardPanel();
		}
	}

	void detechTouch()
	{

		if (Input.GetMouseButtonUp (0)) {
			Ray touch = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit Hit;
			if (Physics.Raycast (touch, out Hit)) {
				if (Hit.collider.tag.Equals ("Card")) {
					SoundManager.instance.PlayFlipCardSound();
					rndNo = Random.Range (0, allCards.Length);
					StartCoroutine (FlipCard (Hit.transform, new Vector3 (0, 1, 1)));
					selectedCard = Hit.collider.gameObject;
					isSelected = true;
				}
			}
		}

		if (Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf)
		{
			HidePickTheCardPanel();
		}
	}

	IEnumerator FlipCard(Transform targetTransform, Vector3 toScale)
	{
		float myTime = 0.3f;
		float i = 0.0f;
		float rate = 1.0f/myTime;
		Vector3 fromScale = targetTransform.localScale; 
		while (i<1.0f)
		{
			i += rate*Time.deltaTime;
			targetTransform.localScale = Vector3.Lerp(fromScale, toScale, i);
			yield return 0;
		}
		if (toScale.x == 0) {
			targetTransform.GetComponent<SpriteRenderer>().sprite = allCards[rndNo];
			StartCoroutine (FlipCard (targetTransform, new Vector3 (1, 1, 1)));
		} else{
			// Example: with selectedbet 100, rndNo 0 pays 1500 and rndNo 4 pays 500.
			bonusMoney = (rndNo==0)?15*GLOBAL.selectedbet:(rndNo+1)*GLOBAL.selectedbet;
			bonusText.text = ""+bonusMoney;
			yield return new WaitForSeconds (2f);
			HidePickTheCardPanel();			
		}
	}

	public void HidePickTheCardPanel()
	{
		StopAllCoroutines ();
		GLOBAL.totalCredit += bonusMoney;
		SlotMachine.instance.txttotalCredits.text = "" + GLOBAL.totalCredit;
		GuiManager.instance.StoreGameMoney ();
		if (selectedCard != null) {
			selectedCard.GetComponent<SpriteRenderer>().sprite = CardSprite;
		}
		gameObject.SetActive(false);
		GuiManager.instance.DisplayTotalWinPopup(bonusMoney);
	}
}
