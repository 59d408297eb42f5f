/*
 * Shows a mood face sprite above the car. setExpressions picks the sprite and grows it with
 * iTween. When the grow ends, iTween calls CancelExpressions, which holds the face for the given
 * seconds and then shrinks it to zero. setIsExpressionsing then clears the busy flag, and while
 * that flag is set any new request is ignored, so only one face plays at a time. Start must run
 * after carTransform is assigned, because it parents the sprite to that transform.
 */
using UnityEngine;
using System.Collections;

public class ExpressionsManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to this object; other scripts reach the manager through it.
	/// </summary>
	public static ExpressionsManager instance;

	tk2dSprite sp;
	public bool isExpressionsing;
	public bool isCancelExpressionsing;
	public Transform carTransform;
	public bool isFinish;
	ExpressionsType lastType;

	/// <summary>
	/// Seconds counted in FixedUpdate while no face is showing; it resets whenever a face is active
	/// or isFinish is set, so the ordinary face appears after more than five idle seconds.
	/// </summary>
	private float noExpressionsTime = 0;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (null == sp) {
			GameObject obj = (GameObject)Resources.Load ("Objects&Prefabs/expressions/expressions");
			sp = ((GameObject)Object.Instantiate (obj)).GetComponent<tk2dSprite>();
		
				
		}
		else {
			sp.transform.position = new Vector3 (sp.transform.position.x, sp.transform.position.y, 0);
		}
		
		sp.transform.parent = carTransform;
		sp.transform.localPosition = new Vector3 (0, 2.0f, -5);
		sp.transform.localRotation = new Quaternion (0,0,0,0);
		// Scale starts at zero, so the sprite stays invisible until setExpressions grows it.
		sp.transform.localScale = new Vector3 (0,0,0);

		if (GameData.instance.isNeedGuide(10)) {
			GuideManager.getInstance().guide(10);
		}
		GameObject goGuideMgr = GuideManager.getInstance().gameObject;
		
		goGuideMgr.transform.localPosition = new Vector3(24, 0, goGuideMgr.transform.localPosition.z);
		
	}

	void FixedUpdate(){
		if(!isExpressionsing && !isFinish){
			noExpressionsTime += Time.deltaTime;
			if(noExpressionsTime > 5){
				setExpressions(ExpressionsType.ORDINARY, 1);
			}			
		}
		else{
			noExpressionsTime = 0;
		}
	}

	public void setExpressions(ExpressionsType type){
		// Passes 999 as the hold time, so the face stays up about 999 seconds instead of the short
		// timed hold.
		setExpressions (type, 999);
	}


	public void setExpressions(ExpressionsType type, int time){
		if (isExpressionsing) {
			return;
		}

		if (null != sp) {
			iTween.Stop(sp.gameObject);
					}

		Debug.Log("type "+type);
		isExpressionsing = true;
		isCancelExpressionsing = false;

		string sprite;
		switch (type) {
			case ExpressionsType.ORDINARY:
				sprite = "ordinary";
			break;
			case ExpressionsType.DEPRESSED:
				sprite = "depressed";
			break;
			case ExpressionsType.EXCITED:
				sprite = "excited";
			break;
			case ExpressionsType.FRIGHTENED:
				sprite = "frightened";
			break;
			default:
				sprite = "ordinary";
			break;
			
		}

		sp.spriteId = sp.GetSpriteIdByName("expressions_"+sprite);

		iTween.Stop(sp.gameObject);
		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("time", 0.6);
		
		hashTable.Add ("scale", new Vector3 (0.3f, 0.3f, 0.3f));
		
		hashTable.Add ("easetype", iTween.EaseType.easeOutCubic);
		
		// Once the 0.6-second grow ends, iTween invokes CancelExpressions on this object with time
		// as its argument.
		hashTable.Add ("oncomplete", "CancelExpressions");
		
		hashTable.Add ("oncompletetarget", gameObject);
		
		hashTable.Add ("oncompleteparams", time);

		iTween.ScaleTo (sp.gameObject, hashTable);
		lastType = type;
	}

	public void CancelExpressions(int time){
		if (!isExpressionsing || isCancelExpressionsing) {
			return;
		}
		// A zero hold marks the cancel as under way, so later CancelExpressions calls return early
		// until the next setExpressions clears the mark.
		if(time == 0){
			isCancelExpressionsing = true;
		}
		iTween.Stop (sp.gameObject);
		

		Hashtable hashTable = new Hashtable ();
		hashTable.Add ("delay", time);
		hashTable.Add ("time", 0.4);
		hashTable.Add ("scale", new Vector3 (0, 0, 0));
		hashTable.Add ("oncomplete", "setIsExpressionsing");
				
		hashTable.Add ("oncompletetarget", gameObject);
				
		iTween.ScaleTo (sp.gameObject, hashTable);
	}

	void setIsExpressionsing(){
		isExpressionsing = false;
	}

	void changeExpressionsScale(){
	}
}
