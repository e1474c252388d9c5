/*
 * Shows a paged set of instruction screens. Enabling the panel resets it to the first screen, and
 * next/previous move an index before one display step hides the old screen, shows the new one and
 * sets the arrow buttons for either end. Escape steps back, or closes the panel on the first
 * screen. Closing shrinks the panel, resumes gameplay and deactivates it after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstructionManager : MonoBehaviour {
	public static InstructionManager instance;
	public GameObject[] instScreens;
	public GameObject nxtButton;
	public GameObject prevButton;
	public SpriteRenderer BG;
	public tk2dSprite insBG;
	public SpriteRenderer lable;       
	
	private int currentScreenNo;
	private int oldScreenNo;
	private string imgPath;
	public List<SpriteRenderer> InstructionSpriteList = new List<SpriteRenderer>();
   	 
	void OnEnable()
	{
		// This reset runs on each enable, so instScreens needs at least one element.
		currentScreenNo = 0;
		oldScreenNo = 0;
		instScreens[0].SetActive(true);
		nxtButton.SetActive(true);
		prevButton.SetActive(false);
		ChangeInstructionAccordingToTheme();
	}
	
	void Start () 
	{
		instance = this;
	}
	
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && gameObject.activeSelf)
		{
			if(currentScreenNo <= 0)
			{
				OnClose();
			}
			else
			{
				OnPrevoius();
			}
		}
	} 


	public void ChangeInstructionAccordingToTheme()
	{
	}
	public void OnClose()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0f, "y", 0f, "easeType", "easeInOutExpo", "loopType", "none", "delay", 0f, "time", 0.5f));
		SoundManager.instance.PlayButtonClickSound();
		// The 1.5 s delay outlasts the 0.5 s shrink, so the panel deactivates after the animation.
		Invoke ("falseG", 1.5f);
		SlotMachine.instance.IsGameSceneactive = true;
		SoundManager.instance.PlayGamePlaySound();


	}
	
	public void falseG()
	{
		gameObject.SetActive (false);
		// Screen 0 must be active when the panel is next enabled.
		instScreens[currentScreenNo].SetActive(false);
	}

	public void OnNext()
	{
  		oldScreenNo = currentScreenNo ;
		currentScreenNo ++;
		DisplayScreens();
	}
	
	public void OnPrevoius()
	{		
		oldScreenNo = currentScreenNo ;
		currentScreenNo --;
		DisplayScreens();
	}

	public void DisplayScreens()
	{
		SoundManager.instance.PlayButtonClickSound ();
		if(currentScreenNo == 0)
		{
			prevButton.SetActive(false);
		}
		else 
		{
			prevButton.SetActive(true);
		}
		// With one screen, index 0 is also the last, so both buttons stay hidden.
		if(currentScreenNo == instScreens.Length - 1)
		{
			nxtButton.SetActive(false);
		}
		else
		{
			nxtButton.SetActive(true);
		}
		
		// Callers must set oldScreenNo before changing currentScreenNo, or the previous screen
		// stays visible.
		instScreens[oldScreenNo].SetActive(false);
		instScreens[currentScreenNo].SetActive(true);
		
		
	}

}
