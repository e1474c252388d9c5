/*
 * Keeps a single purchase panel alive across scenes. The first instance registers itself and
 * survives scene loads, and later copies destroy themselves. Each buy button re-runs IAPComboUI's
 * product request, plays a click and buys one SKU by index 0 to 5. Closing shrinks the panel and
 * hides it 0.75 seconds later, and ShowConnectionPopupWithMessage is the shared way to show status
 * text.
 */
using UnityEngine;

public class InAppManager : MonoBehaviour {
   	
   	//Singleton Pattern
	private static InAppManager instance;

	public static InAppManager Instance
	{
		get{return instance;}
	}
	public GameObject InternetConnPopup;
	public GameObject IapPurchased;
	public GameObject partIcles;    //this is for dummy for some animation if above is not there
	   
	//Initialize the Singleton
	void Awake(){
		// A later copy removes itself before it touches the static field, so Instance keeps
		// pointing at the first panel.
		if(instance != null){ //if instance already has a value
			DestroyObject(gameObject); //destroy this object
			return;
		}
		//else..
		instance = this; //set instance to this
		DontDestroyOnLoad (instance.gameObject); //dont destroy this object on load
		InternetConnPopup.SetActive(false);
	}
	
	
	/// <summary>
	/// Both popups start hidden whenever the panel is activated again.
	/// </summary>
	void OnEnable(){
		InternetConnPopup.SetActive(false);
		IapPurchased.SetActive(false);
	}
	
	void OnDisable(){
	}

	void Start () {
		//Initializer for non Singleton should be here..
		string base64EncodedPublicKey= "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(base64EncodedPublicKey);

		// The panel hides itself right after billing starts, so it stays invisible until something
		// activates it.
		gameObject.SetActive(false);
		
	}
	void Update () {
		 
		// Escape closes the panel only while the panel is active and scene 1 is loaded, and then
		// marks the slot machine scene active again.
		if(Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf && Application.loadedLevel==1)//if 'Esc'key is pressed
		{
			MonoBehaviour.print ("InAppManager Update");
			OnBack();
			SlotMachine.instance.IsGameSceneactive = true;
		}
	}
	
	public void Purchase90000Coins()
	{
		// InitialRequest answers later, so the purchase below checks the product list left by an
		// earlier request that has already finished.
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase90000Coins");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(0);
	}
	
	public void Purchase230000Coins()
	{
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase230000Coins");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(1);
	}
	
	public void Purchase450000CoinsAndRemoveAds()
	{
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase450000CoinsAndRemoveAds");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(2);
	}
	

	public void Purchase1150000CoinsAndRemoveAds()
	{
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase1150000CoinsAndRemoveAds");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(3);
	}
	
	public void Purchase2700000CoinsAndRemoveAds()
	{
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase2700000CoinsAndRemoveAds");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(4);
	}
	
	public void Purchase6000000CoinsAndRemoveAds()
	{
		IAPComboUI.instance.InitialRequest();
		MonoBehaviour.print("Purchase6000000CoinsAndRemoveAds");
		SoundManager.instance.PlayButtonClickSound();
		IAPComboUI.purchaseProductWithId(5);
	}
	
	
		

	public void OnBack()
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",0f,"y", 0f, "easeType", "easeOutExpo", "loopType", "none", "delay", 0f));
		// Zeroing autoSpin means the delayed hideInappPanel call never restarts spinning after a
		// manual close.
		GLOBAL.autoSpin = 0;
		SoundManager.instance.PlayButtonClickSound();
		if(SlotMachine.instance!=null)
		{
			SlotMachine.instance.CheckEffects();
		}
		// The 0.75 second delay lets the scale tween play before the object is deactivated.
		Invoke ("hideInappPanel", 0.75f);
	}
	
	
	
	public void moneyPurchasedSuccessfully()
	{
		IapPurchased.SetActive(true);
		hideInappPanel();
	}
	public void hideInappPanel()
	{
		// The slot machine resumes spinning only if auto-spin is still pending, as it can be when
		// moneyPurchasedSuccessfully calls this.
		if(Application.loadedLevel==1 && GLOBAL.autoSpin>0)
		{
			SlotMachine.instance.SpinSlotMachine();
		}
		Debug.LogError("KABOOOOOMM");
		gameObject.SetActive (false);
		partIcles.SetActive(false);
	}
	
	public void ShowConnectionPopupWithMessage (string msg)
	{
		InternetConnPopup.SetActive(true);
		// The message goes to the popup's tk2dTextMesh, and callers put \n in it to split the text
		// over two lines.
		InternetConnPopup.GetComponent<tk2dTextMesh>().text = msg;
	}
}
