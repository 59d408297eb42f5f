/*
 * Keeps a coin label in step with GameData's coin total, polling each frame and rewriting the text
 * only when the value differs from the last one shown.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {

	public tk2dTextMesh coinText;

	private int lastCoin;

	void Start () {
		setCoinText();
		lastCoin = GameData.instance.coin;
	}

	void Update () {
		if(lastCoin != GameData.instance.coin)
		{
			setCoinText();
			lastCoin = GameData.instance.coin;
		}
	}

	void buyCoins()
	{
		FlurryAgent.Instance.logEvent("purchase_money");
		GameObject prefab = (GameObject)Resources.Load("Objects&Prefabs/UI/IAPDlg");
		// Spawns the purchase dialog ten units in front of the camera.
		Object.Instantiate(prefab, Camera.main.transform.position + new Vector3(0,0,10), Quaternion.identity);
	}

	private void setCoinText()
	{
		string coin = GameData.instance.coin.ToString();
		coinText.text = SimpleUtilty.setCoinText(coin);
		coinText.Commit();
	}
}
