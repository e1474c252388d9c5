/*
 * Wraps the GoogleIAB billing plugin behind static calls. The static constructor subscribes once
 * to the billing manager's events. Each public method stores the caller's completion callback in a
 * static field before it starts a request. When inventory arrives, any owned purchase that matches
 * one of the six known SKUs is consumed, and the returned SKUs become IAPProduct objects for the
 * stored callback. A successful consumable purchase is consumed and then credited through
 * moneyPurchasedWithKey, which adds coins, records a revenue event and refreshes the credit label
 * of the loaded scene. Only one callback of each kind is held, so a new request replaces the
 * handler of any pending one.
 */
using UnityEngine;
using Prime31;
using System;
using System.Collections.Generic;

public static class IAP
{
	/// <summary>
	/// Handler for the next inventory result. requestProductData sets it, and it is called with
	/// null when the query fails.
	/// </summary>
	private static Action<List<IAPProduct>> _productListReceivedAction;
	/// <summary>
	/// Handler for purchase and consume outcomes. Both purchase methods replace it and
	/// restoreCompletedTransactions clears it, so only the latest caller hears the result.
	/// </summary>
	private static Action<bool> _purchaseCompletionAction;
	private static Action<string> _purchaseRestorationAction;
	/// <summary>
	/// purchaseConsumableProduct sends this as the developer payload. In purchaseSucceededEvent,
	/// any payload other than NON_CONSUMABLE_PAYLOAD takes the consume-and-credit path.
	/// </summary>
	private const string CONSUMABLE_PAYLOAD = "consume";
	private const string NON_CONSUMABLE_PAYLOAD = "nonconsume";
	/// <summary>
	/// Each successful inventory query replaces this list with the purchases the store reported as
	/// owned.
	/// </summary>
	public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

	/// <summary>
	/// C# runs a static constructor once, before the first member access, so each handler below is
	/// attached only once, however often init or the request methods are called.
	/// </summary>
	static IAP()
	{
		GoogleIABManager.queryInventorySucceededEvent += (purchases, skus)=>
		{
			androidPurchasedItems = purchases;
			// Each owned purchase whose id equals one of the six SKUs is consumed so it can be
			// bought again, and purchases with any other id are left as they are. Each consume
			// raises a consume event, which reports to whatever purchase handler is stored at that
			// moment.
			for(int i=0; i<androidPurchasedItems.Count; i++)
			{
				if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[0])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[0]);
				}
				else if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[1])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[1]);
				}
				else if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[2])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[2]);
				}
				else if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[3])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[3]);
				}
				else if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[4])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[4]);
				}
				else if(androidPurchasedItems[i].productId == IAPComboUI.androidSkus[5])
				{
					GoogleIAB.consumeProduct(IAPComboUI.androidSkus[5]);
				}
			}
			// One IAPProduct is built per entry in skus, in order. An empty skus gives an empty
			// list rather than null, so callers can tell it apart from a failed query.
			var productList = new List<IAPProduct>();
			foreach( var sku in skus )
				productList.Add( new IAPProduct( sku ) );
				
			if( _productListReceivedAction != null )
				_productListReceivedAction( productList );
		};
		GoogleIABManager.queryInventoryFailedEvent += (error)  =>
		{
			// A failure passes null instead of a list, and that null is how the callback in
			// IAPComboUI marks products as not received.
			Debug.Log("fetching prouduct data failed: " + error);
			if( _productListReceivedAction != null )
				_productListReceivedAction( null );
		};
		GoogleIABManager.purchaseSucceededEvent += (purchase ) =>
		{
			// The payload decides the path. Nonconsumable purchases report success at once and are
			// not consumed. Every other purchase is consumed and credited, and its success is
			// reported later by consumePurchaseSucceededEvent.
			if(purchase.developerPayload == NON_CONSUMABLE_PAYLOAD)
			{
				if( _purchaseCompletionAction != null )
					_purchaseCompletionAction( true );
			}
			else
			{
			GoogleIAB.consumeProduct( purchase.productId );
			// Coins are granted without waiting for the consume to finish, so a consume failure
			// reports false to the handler after the credit has already been added.
			moneyPurchasedWithKey(purchase.productId);
			}
		};
		GoogleIABManager.purchaseFailedEvent += (error ) =>
		{
			if( _purchaseCompletionAction != null )
				_purchaseCompletionAction( false );
		};
		GoogleIABManager.consumePurchaseSucceededEvent += (purchase ) =>
		{
			if( _purchaseCompletionAction != null )
				_purchaseCompletionAction( true );
		};
		GoogleIABManager.consumePurchaseFailedEvent += (error ) =>
		{
			if( _purchaseCompletionAction != null )
				_purchaseCompletionAction( false );
		};	
	}
	
	public static void init( string androidPublicKey )
	{
		// Passes the key straight to the billing plugin; no check is made here.
		GoogleIAB.init( androidPublicKey );
	}
	
	public static void requestProductData( string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler )
	{
		// The handler is stored before the query starts, so the result goes to it whenever it
		// arrives. A second call before then replaces the first handler.
		_productListReceivedAction = completionHandler;
		GoogleIAB.queryInventory(androidSkus);
	}
	
	public static void purchaseConsumableProduct( string productId, Action<bool> completionHandler )
	{
		_purchaseCompletionAction = completionHandler;
		_purchaseRestorationAction = null;
		GoogleIAB.purchaseProduct( productId, CONSUMABLE_PAYLOAD );
	}

	public static void purchaseNonconsumableProduct( string productId, Action<bool> completionHandler )
	{
		_purchaseCompletionAction = completionHandler;
		_purchaseRestorationAction = null;
		GoogleIAB.purchaseProduct( productId, NON_CONSUMABLE_PAYLOAD);
	}
	
	/// <summary>
	/// This only swaps the stored handlers. Afterwards, purchase and consume events report to no
	/// handler until a purchase method stores a new one.
	/// </summary>
	public static void restoreCompletedTransactions( Action<string> completionHandler )
	{
		_purchaseCompletionAction = null;
		_purchaseRestorationAction = completionHandler;
	}


	/// <summary>
	/// Compares key with the SKU and product id tables branch by branch, and the first match wins.
	/// For example, a key equal to androidSkus[1] adds 300000 to GLOBAL.totalCredit. A key that
	/// matches nothing grants nothing.
	/// </summary>
	private static void moneyPurchasedWithKey(string key)
	{ 
		if(key.Equals(IAPComboUI.androidSkus[0]) || key.Equals(IAPComboUI.iosProductIds[0]))
		{
			GLOBAL.totalCredit +=90000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			// Revenue is sent as a text amount in USD, with a quantity of one per purchase.
			afParams.Add("af_revenue","0.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("90000 Coins",afParams);
			// Scene 1 shows the slot machine label and scene 0 the theme manager label. In any
			// other scene the credit still changes, but no label is refreshed.
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
			
		}
		else if(key.Equals(IAPComboUI.androidSkus[1]) || key.Equals(IAPComboUI.iosProductIds[1]))
		{
			GLOBAL.totalCredit +=300000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			afParams.Add("af_revenue","2.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("300000 Coins",afParams);
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
		}
		
		else if(key.Equals(IAPComboUI.androidSkus[2]) || key.Equals(IAPComboUI.iosProductIds[2]))
		{
			GLOBAL.totalCredit +=650000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			afParams.Add("af_revenue","4.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("650000 Coins",afParams);
			// This tier and the ones after it also store RemoveAds as 1 in PlayerPrefs, which the
			// first two tiers do not do.
			PlayerPrefs.SetInt("RemoveAds",1);
			Debug.LogError("remove ads playerprefs2 "+PlayerPrefs.GetInt("RemoveAds"));
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
		}
		
		else if(key.Equals(IAPComboUI.androidSkus[3]) || key.Equals(IAPComboUI.iosProductIds[2]))
		{
			GLOBAL.totalCredit +=1500000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			afParams.Add("af_revenue","9.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("1500000 Coins",afParams);
			PlayerPrefs.SetInt("RemoveAds",1);
			Debug.LogError("remove ads playerprefs2 "+PlayerPrefs.GetInt("RemoveAds"));
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
		}
		
		else if(key.Equals(IAPComboUI.androidSkus[4]) || key.Equals(IAPComboUI.iosProductIds[2]))
		{
			GLOBAL.totalCredit +=3500000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			afParams.Add("af_revenue","19.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("3500000 Coins",afParams);
			PlayerPrefs.SetInt("RemoveAds",1);
			Debug.LogError("remove ads playerprefs2 "+PlayerPrefs.GetInt("RemoveAds"));
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
		}
		
		else if(key.Equals(IAPComboUI.androidSkus[5]) || key.Equals(IAPComboUI.iosProductIds[2]))
		{
			GLOBAL.totalCredit +=8000000;
			Dictionary<string,string> afParams = new Dictionary<string, string>();
			afParams.Add("af_currency","USD");
			afParams.Add("af_revenue","39.99");
			afParams.Add("af_quantity","1");
			AppsFlyer.trackRichEvent("8000000 Coins",afParams);
			PlayerPrefs.SetInt("RemoveAds",1);
			Debug.LogError("remove ads playerprefs2 "+PlayerPrefs.GetInt("RemoveAds"));
			if(Application.loadedLevel==1)
			{
				SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
			}
			else if(Application.loadedLevel==0)
			{
				ThemeManager._instance.ttlCredTxt.text = ""+GLOBAL.totalCredit;
			}
		}

	}

}
