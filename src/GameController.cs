/*
 * Runs the garage screen. Start clears GameData's isRun flag, plays menu music unless sound is
 * off, and creates the vehicle-selection dialog once. It then shows or hides the arrow sprites
 * from the current vehicle index held in GameData. The arrow handlers change that shared index and
 * ask the carousel Scroll to float to the new slot, so the stored index and the scroll position
 * move together. Buying a vehicle spends the body-upgrade cost and reveals the upgrade and play
 * controls. Play and instructions spawn dialog prefabs loaded by resource path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts can reach this controller from their Start; a later instance
	/// overwrites it.
	/// </summary>
	public static GameController instance;
	public List<GameObject> upgradeItemList;
	public GameObject upgrades;
	public GameObject playBtn;
	public GameObject buyVehicleBtn;
	public tk2dTextMesh buyVehicleCost;
	public GameObject leftSprite;
	public GameObject rightSprite;
	public Scroll selectVehicleScroll;
	public tk2dTextMesh tipTxt;
	/// <summary>
	/// Created in Start from a Resources prefab; only its component is kept.
	/// </summary>
	private SelectVehicleDlg selectVehicleDlg;
	
	/// <summary>
	/// Set by initVehicle, then replaced by showVehicle with the dialog's vehicle at the current
	/// index.
	/// </summary>
	private Engine engine;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start ()
	{
		GameData.instance.isRun = false;

		if (!GameData.instance.soundOff) {
			SoundManager.getInstance("Garage").playMusic(SoundManager.Music.menu_in_game);
		}
				
		// Prevents a second dialog when the field is already set.
		if(null == selectVehicleDlg){	
			GameObject g = (GameObject)Resources.Load("Objects&Prefabs/UI/SelectVehicleDlg");
			selectVehicleDlg = ((GameObject)Instantiate(g)).GetComponent<SelectVehicleDlg>();
		}		
		showOrHideleftRightSprite();
		
		// The flag is one-shot: it is cleared right after the map dialog is spawned, so the next
		// Start does not open it again.
		if(GameData.instance.isNeedSelectMapDlg){
			GameObject g = (GameObject)Resources.Load("Objects&Prefabs/UI/SelectMapDlg");
			Instantiate(g);
			GameData.instance.isNeedSelectMapDlg = false;
		}
		
		int guideStepIndex = GameData.instance.guideStepIndex;
		
		// Guide 1 comes first. Otherwise each saved step n from 1 to 5 starts guide n+1, and step
		// 13 starts guide 14 only if it is still needed. Any other index shows no guide. For
		// example, guideStepIndex 3 with guide 1 done starts guide 4.
		if(GameData.instance.isNeedGuide(1))
		{
			GuideManager.getInstance().guide(1);
		}
		else if(guideStepIndex == 1)
		{
			GuideManager.getInstance().guide(2);
		}
		else if(guideStepIndex == 2)
		{
			GuideManager.getInstance().guide(3);
		}
		else if(guideStepIndex == 3)
		{
			GuideManager.getInstance().guide(4);
		}
		else if(guideStepIndex == 4)
		{
			GuideManager.getInstance().guide(5);
		}
		else if(guideStepIndex == 5)
		{
			GuideManager.getInstance().guide(6);
		}
		else if(guideStepIndex == 13)
		{
			if(GameData.instance.isNeedGuide(14))
			{
				GuideManager.getInstance().guide(14);
			}
		}
	}

	private void initVehicle()
	{
		// Prefab names are 1-based while the level is 0-based, so level 0 loads vehicle_l1.
		GameObject g = (GameObject)Resources.Load("Objects&Prefabs/Vehicles/vehicle_l"+(GameData.instance.getVehicleLevel()+1));		
		engine = ((GameObject)Instantiate(g)).GetComponent<Engine>();
		// Enlarged tenfold in x and y to display as a model.
		engine.transform.localScale = new Vector3(10,10,1);
		engine.initAsModel();
		showVehicle();
	}

	public void showVehicle()
	{		
		Hashtable currentVehicle = GameData.instance.getCurrentVehicle();
		engine = SelectVehicleDlg.instance.vehicleList[GameData.instance.currentVehicleIndex];
		// The wheel and bumper entries are stored as strings. They are parsed and shifted to
		// 1-based like the level, so a non-numeric entry makes int.Parse throw.
		engine.showUpgrades(GameData.instance.getVehicleLevel()+1,int.Parse(currentVehicle["wheel_png"].ToString())+1,int.Parse(currentVehicle["bumper_png"].ToString())+1);
	}

	public void showOrHideleftRightSprite()
	{
		// The arrows hide at the ends: index 0 hides left, and the last index of GameData's
		// vehicle list hides right. With a single vehicle, both hide.
		if(GameData.instance.currentVehicleIndex <= 0)
		{
			leftSprite.SetActive(false);
		}
		else
		{
			leftSprite.SetActive(true);
		}

		if(GameData.instance.currentVehicleIndex >= (GameData.instance.vehicleList.Count-1))
		{
			rightSprite.SetActive(false);
		}
		else
		{
			rightSprite.SetActive(true);
		}
	}

	void selectLeft()
	{
		if(GameData.instance.currentVehicleIndex > 0){
			// The pre-decrement writes the new index into GameData before the scroll animates to
			// it. The guard keeps the index at 0 or above.
			selectVehicleScroll.FloatToByIndex(--GameData.instance.currentVehicleIndex);
		}
	}

	void selectRight()
	{
		if(GameData.instance.currentVehicleIndex < (GameData.instance.vehicleList.Count-1)){
			selectVehicleScroll.FloatToByIndex(++GameData.instance.currentVehicleIndex);

		}
	}
		
	public void initUpgradeItem()
	{
		foreach(GameObject g in upgradeItemList)
		{
			UpgradeItem u = g.GetComponent<UpgradeItem>();
			u.init();
		}
	}

	void buyVehicle()
	{
		int currentBodyLevel = GameData.instance.getVehicleLevel();
		// The price is the first cost listed for the body upgrade at the current level.
		int cost = Definations.instance.getUpgradeCostDef("body").levelCostDefs[currentBodyLevel].costs[0];
		int remainCoins = GameData.instance.coin-cost;
		
		// A negative balance means the player cannot afford it: a message dialog opens and nothing
		// else changes.
		if(remainCoins < 0){
			CommonDlg.init("You don't have \n enough coins.",ButtonType.OK,"",this,1);

			return;
		}

		// Receives the balance after payment. For example, 500 coins and a cost of 300 pass 200.
		GameData.instance.buyVehicle(remainCoins);
		upgrades.SetActive(true);
		playBtn.SetActive(true);
		buyVehicleBtn.SetActive(false);
		initUpgradeItem();
	}

	void play()
	{
		// Only one guide completes per press, and guide 6 is checked before 15.
		if(GameData.instance.isNeedGuide(6))
		{
			GuideManager.getInstance().completeGuide(6);
		}
		else if(GameData.instance.isNeedGuide(15))
		{
			GuideManager.getInstance().completeGuide(15);
		}
		
		GameObject g = (GameObject)Resources.Load("Objects&Prefabs/UI/SelectMapDlg");
		Instantiate(g);
	}

	void instructions()
	{
		GameObject g = (GameObject)Resources.Load("Objects&Prefabs/UI/instructions");
		Instantiate(g);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
