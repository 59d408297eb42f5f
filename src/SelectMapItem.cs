/*
 * Fills one map entry inside a parent Scroll: setData sets its name, cost and sprites and picks
 * its lock state, unlock spends coins to open it, and selectMap hands the tap to the parent's
 * SelectMapManager.
 */
using UnityEngine;

public class SelectMapItem : MonoBehaviour {

	public GameObject lockGo;
	public tk2dTextMesh costText;
	public tk2dSprite bg;
	public tk2dTextMesh mapName;
	public GameObject lockBtn;
	int cost=0;
	int index;
	Scroll scroll;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void unlock() {
		// A map costing exactly the player's coins can still be bought; only a higher cost opens
		// the warning dialog.
		if (cost> GameData.instance.coin) {
			CommonDlg.init("You don't have \n enough coins.", ButtonType.OK, string.Empty, this, 1.0f);
			return;
		}
		lockGo.SetActive(false);
		GameData.instance.reduceCoin(cost);
		GameData.instance.saveMapUnlockData(index);
	}

	public void setData(string name, int cost, string spriteID, int index) {
		tk2dButton button= bg.gameObject.GetComponent<tk2dButton>();
		button.buttonUpSprite = spriteID;
		button.buttonDownSprite = spriteID;
		button.buttonPressedSprite = spriteID;

		mapName.text = name;
		mapName.Commit ();

		this.cost = cost;
		costText.text = cost + string.Empty;
		costText.Commit ();

		bg.spriteId = bg.GetSpriteIdByName (spriteID);

		scroll=transform.parent.gameObject.GetComponent<Scroll> ();

		this.index = index;

		// The buy button appears only for map 0, or when map index-1 is marked success, so maps
		// open in order.
		if (GameData.instance.mapIsUnlock (index)) {
			lockGo.SetActive (false);
		} else if ((index==0) || (GameData.instance.mapIsSuccess(index-1))){
			lockBtn.SetActive(true);
		}
 
	}

	void selectMap() {
		Scroll scroll = transform.parent.gameObject.GetComponent<Scroll> ();
		if (scroll.isDiverting) {
			return;
		}
		SelectMapManager manager = transform.parent.gameObject.GetComponent<SelectMapManager> ();
		manager.selectMap ();
	}

}
