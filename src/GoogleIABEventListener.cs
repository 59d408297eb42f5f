/*
 * Listens to Google in-app billing events while enabled and detaches every handler on disable, so
 * a disabled listener receives none. An inventory query consumes every owned purchase. A
 * successful purchase adds a fixed coin grant and is then consumed, so it can be bought again.
 * Each final outcome hides the LoadingMask, whether the query fails, finds nothing, a purchase
 * fails, or a consume succeeds or fails. Coins reach GameData only through purchaseSucceededEvent.
 */
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour
{

	void OnEnable()
	{
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}


	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
	}


	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	
	void queryInventorySucceededEvent( System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );


		// Owned purchases are gathered into one array and consumed in a single call; this consume
		// adds no coins. The mask stays up until a consume handler hides it, or is hidden right
		// here when nothing is owned.
		if(purchases.Count > 0){
			string[] productIds = new string[purchases.Count];
			int index = 0;
			foreach(GooglePurchase item in purchases){
				productIds[index] = item.productId;
				index++;
			}
			GoogleIAB.consumeProducts(productIds);
		}
		else{
			LoadingMask.instance.hide();
		}
	}


	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		LoadingMask.instance.hide();
	}

	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}


	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		// Each product ID maps to a fixed grant; for example, the third coin product adds 27000.
		// The product is then consumed, and its consume handler hides the mask. Unknown IDs change
		// nothing.
		switch(purchase.productId){
		case "com.zaltedex.coin1":
			GameData.instance.addCoin(2000);
			GoogleIAB.consumeProduct("com.zaltedex.coin1");
			FlurryAgent.Instance.logEvent("purchased_0.99");
				break;
		case "com.zaltedex.coin2":
			GameData.instance.addCoin(5000);
			GoogleIAB.consumeProduct("com.zaltedex.coin2");
			FlurryAgent.Instance.logEvent("purchased_1.99");
				break;
		case "com.zaltedex.coin3":
			GameData.instance.addCoin(27000);
			GoogleIAB.consumeProduct("com.zaltedex.coin3");
			FlurryAgent.Instance.logEvent("purchased_9.99");
				break;
		case "com.zaltedex.coin4":
			GameData.instance.addCoin(60000);
			GoogleIAB.consumeProduct("com.zaltedex.coin4");
			FlurryAgent.Instance.logEvent("purchased_22.99");
				break;
		default: break;
		}
	}


	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		
		// The error text becomes part of the event name, and hiding the mask makes the screen
		// usable again after the failure.
		FlurryAgent.Instance.logEvent("purchaseFailedEvent: " + error );
		LoadingMask.instance.hide();
	}


	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		LoadingMask.instance.hide();
	}


	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		LoadingMask.instance.hide();
	}
	
}
