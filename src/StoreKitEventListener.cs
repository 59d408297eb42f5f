/*
 * Holds a single private string field naming a verification server address.
 */
using UnityEngine;
using System.Security.Cryptography;

public class StoreKitEventListener : MonoBehaviour {
	private string VALIDATE_SERVER_URL = "http://dev.store-verify.example/sw2/verify_sandbox.php";
}
