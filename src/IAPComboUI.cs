using System.Collections.Generic;
using UnityEngine;
using Prime31;

/// <summary>
/// Holds the SKU tables and the cached product list. Purchases go through static members, so the
/// cache outlives any one component.
/// </summary>
public class IAPComboUI : MonoBehaviourGUI
{
	public static  IAPComboUI instance;
	
	
	private bool productsReceived;
	private bool requestingProducts = true;
	private static List<IAPProduct> _products;

	/// <summary>
	/// Index order is the contract with the InAppManager buttons (0 to 5) and with
	/// IAP.moneyPurchasedWithKey. Reordering changes what each button buys and grants.
	/// </summary>
	public static string[] androidSkus = new string[]
	{ 
		"com.welnovan.90000",  
		"com.welnovan.230000", 
		"com.welnovan.450000removeads", 
		"com.welnovan.1150000removeads", 
		"com.welnovan.2700000removeads", 
		"com.welnovan.6000000removeads" 
	};
	public static string[] iosProductIds = new string[]
	{ 
		"com.welnovan.90000",  
		"com.welnovan.230000", 
		"com.welnovan.450000removeads", 
		"com.welnovan.1150000removeads", 
		"com.welnovan.2700000removeads", 
		"com.welnovan.6000000removeads" 
	};


     void Start () {
		instance = this;
		InitialRequest();
	
	}
	
	/// <summary>
	/// Called again before each purchase, which re-inits billing and re-queries inventory every
	/// time.
	/// </summary>
	public void InitialRequest ()
	{
		Debug.Log("Product list received ");
		string base64EncodedPublicKey= "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		
		 IAP.init( base64EncodedPublicKey );
	
		// iosProductIds is passed along, but only androidSkus reaches the store query.
		IAP.requestProductData( iosProductIds, androidSkus, productList =>
                        {
                                Debug.Log( "Product list received 2" );
                                Utils.logObject( productList );
 
                                if( productList != null )
                                {
                                        // On failure an earlier cached list is kept; only the flag
                                        // is cleared.
                                        productsReceived = true;
                                        _products = productList;
                                      
                                      
                                }else
                                        productsReceived = false;
                        });
		
	}

	/// <summary>
	/// index must be 0 to 5, or the array access throws IndexOutOfRangeException. Checks run in
	/// order: offline first, then a cached product list.
	/// </summary>
	public  static void  purchaseProductWithId (int index){
		if(Application.internetReachability == NetworkReachability.NotReachable)//Check if there is no internet connection
		{
			MonoBehaviour.print("No Internet");
			InAppManager.Instance.ShowConnectionPopupWithMessage("No Inernet \nConnection");
		}
		else if(_products!=null &&Application.internetReachability!= NetworkReachability.NotReachable)//Check if there is internet connection
		{
			string productId = androidSkus[index];
			// Always bought as a consumable, so IAP consumes it and this callback fires from the
			// consume result.
			IAP.purchaseConsumableProduct(productId, didSucceed =>
			{
				Debug.Log("purchasing product " + productId + " result: " + didSucceed);
				
				if (didSucceed)
				{
					InAppManager.Instance.ShowConnectionPopupWithMessage("Purchase\nSuccessful");
					if (productId == ("com.welnovan.90000")) //Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 90000;
						Debug.LogError("90000 success");
			     
					}
					else if (productId == ("com.welnovan.230000"))//Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 230000;
						Debug.LogError("230000 success");
					}
					
					else if (productId == ("com.welnovan.450000removeads"))//Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 450000;
						PlayerPrefs.SetInt("RemoveAds",1);
						Debug.LogError("450000 success");
					}
					
					else if (productId == ("com.welnovan.1150000removeads")) //Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 1150000;
						PlayerPrefs.SetInt("RemoveAds",1);
						Debug.LogError("1150000 success");
					}

 					else if (productId == ("com.welnovan.2700000removeads"))//Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 2700000;
						PlayerPrefs.SetInt("RemoveAds",1);
						Debug.LogError("2700000 success");
					}
					
					else if (productId == ("com.welnovan.6000000removeads"))//Now give the player what he should get with this item
					{
						GLOBAL.totalCredit += 6000000;
						PlayerPrefs.SetInt("RemoveAds",1);
						Debug.LogError("6000000 success");
					}
				}
				if (!didSucceed)
				{
					InAppManager.Instance.ShowConnectionPopupWithMessage("Purchase not\nSuccessful");
				}
			});
		}
		else if(_products==null)
		{
			MonoBehaviour.print("Products not available");
			InAppManager.Instance.ShowConnectionPopupWithMessage("Products not \navailable");
		}
		else 
		{
			MonoBehaviour.print("Slow Net Connection");
			InAppManager.Instance.ShowConnectionPopupWithMessage("Slow Inernet \nConnection");
		}
	}

}
