/*
 * Shows a single message popup that survives scene loads. A second copy destroys itself in Awake,
 * and the popup hides itself in Start until DisplayPopupWithMessage is called. In scene index 1 it
 * clears SlotMachine's IsGameSceneactive while shown, then sets it again when Escape hides the
 * popup.
 */
using UnityEngine;

public class MessagePopupScript : MonoBehaviour {
	public tk2dTextMesh MessageBox;
	
	private static MessagePopupScript instance; 
	public static MessagePopupScript Instance
	{
		get
		{
			return instance;
		} 
	}
	
	void  Awake()
	{
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start () 
	{
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if ( Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf && Application.loadedLevel == 1) {
			print("MessagePopup Update");
			HidePopup();
		}
		
	}
	
	public void DisplayPopupWithMessage(string msg) {
		
		if (Application.loadedLevel == 1) {
			SlotMachine.instance.IsGameSceneactive = false;
		}
		
		gameObject.SetActive(true);
		MessageBox.text = msg;
	}
	
	
	private void HidePopup() {
		gameObject.SetActive(false);
		
		if (Application.loadedLevel == 1) {
			SlotMachine.instance.IsGameSceneactive = true;
		}
		
	}
}
