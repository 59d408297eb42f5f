// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo,
// Prime31.Utils). There is no billing service here, so it answers unpaid: a purchase fails and an inventory holds no
// purchases. As from the store, answers come later: GoogleIABManager raises its events in its next Update.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GoogleIAB
{
	/// Test-only switch (default false; only tests set it): a purchase then succeeds and the product is owned until consumed.
	public static bool testPurchaseSucceeds;
	public static string publicKey;
	/// What was asked: products asked to buy, products consumed; and the products owned.
	public static readonly List<string> purchaseRequests = new List<string>(), consumed = new List<string>(), owned = new List<string>();

	public static void init(string publicKey)
	{
		GoogleIAB.publicKey = publicKey;
		GoogleIABManager.billingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.inventory(owned.Select(id => new GooglePurchase { productId = id }).ToList(),
			skus.Select(id => new GoogleSkuInfo { productId = id }).ToList());
	}

	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		purchaseRequests.Add(sku);
		if (!testPurchaseSucceeds) GoogleIABManager.purchaseFailed("purchase not completed: no billing service here");
		else if (owned.Contains(sku)) GoogleIABManager.purchaseFailed("item already owned: " + sku);
		else {
			owned.Add(sku);
			GoogleIABManager.purchaseSucceeded(new GooglePurchase { productId = sku, developerPayload = developerPayload });
		}
	}

	public static void consumeProduct(string sku)
	{
		if (!owned.Remove(sku)) {
			GoogleIABManager.consumeFailed("product not owned: " + sku);
			return;
		}
		consumed.Add(sku);
		GoogleIABManager.consumeSucceeded(new GooglePurchase { productId = sku });
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus) consumeProduct(sku);
	}
}

/// Raises the billing answers, one frame after the call, from a GameObject of its own (kept across loads).
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static readonly Queue<Action> pending = new Queue<Action>();
	static GoogleIABManager runner;

	internal static void billingSupported() { later(() => billingSupportedEvent?.Invoke()); }
	internal static void inventory(List<GooglePurchase> p, List<GoogleSkuInfo> s) { later(() => queryInventorySucceededEvent?.Invoke(p, s)); }
	internal static void purchaseSucceeded(GooglePurchase p) { later(() => purchaseSucceededEvent?.Invoke(p)); }
	internal static void purchaseFailed(string error) { later(() => purchaseFailedEvent?.Invoke(error)); }
	internal static void consumeSucceeded(GooglePurchase p) { later(() => consumePurchaseSucceededEvent?.Invoke(p)); }
	internal static void consumeFailed(string error) { later(() => consumePurchaseFailedEvent?.Invoke(error)); }

	static void later(Action answer)
	{
		pending.Enqueue(answer);
		if (runner == null) {
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<GoogleIABManager>();
		}
	}

	void Update()
	{
		for (int n = pending.Count; n > 0; n--) pending.Dequeue()();
	}
}

public class GooglePurchase
{
	public string productId;
	public string developerPayload;

	public override string ToString() { return "<GooglePurchase> productId: " + productId; }
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
}

namespace Prime31
{
	public static class Utils
	{
		/// Logs the object, or each item of a list.
		public static void logObject(object obj)
		{
			Debug.Log(obj is IEnumerable && !(obj is string) ? string.Join(", ", ((IEnumerable)obj).Cast<object>()) : obj);
		}
	}
}
