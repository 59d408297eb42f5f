/*
 * Shows rising "+N" coin labels, reusing a pool of text meshes under one lazily created instance.
 * fly places a label and tweens it upward, and iTween then calls hideCoinText with that slot index
 * to push the label far back on z.
 */
using UnityEngine;
using System.Collections;

public class CoinFlying : MonoBehaviour {

	public tk2dTextMesh[] coinTextList;
	private int count;
	
	private static CoinFlying instance;
	public static CoinFlying getInstance()
	{
		if(null == instance)
		{
			GameObject prefab = (GameObject)Resources.Load("Coin/CoinFlying");
			GameObject temp = (GameObject)GameObject.Instantiate(prefab);
			instance = temp.GetComponent<CoinFlying>();			
		}
		
		return instance;
	}
	

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void initFly(Vector3 pos,int value)
	{
		// Rotates through slots 0 to 9, e.g. count 23 gives slot 3, so coinTextList needs ten
		// entries.
		int index = count++ % 10;
		
		fly(pos,value,index);
	}
	
	public void fly(Vector3 pos,int value,int index)
	{
	
		tk2dTextMesh text = coinTextList[index];
		text.text = "+"+value;
		text.Commit();
		
		text.transform.position = pos;
		
		Hashtable ht = new Hashtable ();
		ht.Add("y",pos.y + 20);
		ht.Add("time",1.5);
		ht.Add("oncomplete","hideCoinText");
		ht.Add ("oncompletetarget", this.gameObject);
		ht.Add ("oncompleteparams", index);
		
		iTween.MoveTo(text.gameObject,ht);
	}
	

	void hideCoinText(int index)
	{
		tk2dTextMesh text = coinTextList[index];
		
		text.transform.position = new Vector3(text.transform.localPosition.x, text.transform.localPosition.y, 1000);
	}
}
