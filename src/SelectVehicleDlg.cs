using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage's vehicle carousel: a model of each vehicle in GameController's selectVehicleScroll
/// (added in Awake, before the scroll lays out its cells). Keeps the garage on the vehicle at
/// GameData.currentVehicleIndex, whether the arrows or a drag of the carousel changed it.
/// </summary>
public class SelectVehicleDlg : MonoBehaviour {
	public static SelectVehicleDlg instance;
	public List<Engine> vehicleList = new List<Engine>();

	Scroll scroll;
	int shown = -1;
	int scrollIndex;
	// The carousel is moving to currentVehicleIndex: the cells it passes are not chosen.
	bool seeking;

	void Awake() {
		instance = this;
		scroll = GameController.instance.selectVehicleScroll;
		foreach (Hashtable v in GameData.instance.vehicleList) {
			GameObject g = (GameObject)Resources.Load("Objects&Prefabs/Vehicles/vehicle_l" + (int.Parse(v["body"].ToString()) + 1));
			Engine e = ((GameObject)Instantiate(g)).GetComponent<Engine>();
			e.initAsModel();
			scroll.AddCell(e.gameObject);
			vehicleList.Add(e);
		}
	}

	void Update() {
		int i = scroll.GetCurIndex();
		if (Input.GetMouseButton(0) || i == GameData.instance.currentVehicleIndex) {
			seeking = false;
		}
		if (!seeking && i != scrollIndex) {
			GameData.instance.currentVehicleIndex = i;
		}
		scrollIndex = i;
		if (GameData.instance.currentVehicleIndex != shown) {
			seeking = i != GameData.instance.currentVehicleIndex;
			// At start the carousel is moved to the vehicle chosen before; the arrows move it themselves.
			if (seeking && shown < 0) {
				scroll.FloatToByIndex(GameData.instance.currentVehicleIndex);
			}
			show();
		}
	}

	void show() {
		GameController gc = GameController.instance;
		GameData data = GameData.instance;
		shown = data.currentVehicleIndex;
		gc.showVehicle();
		gc.showOrHideleftRightSprite();
		bool locked = data.currentVehicleIsLock();
		gc.buyVehicleBtn.SetActive(locked);
		gc.upgrades.SetActive(!locked);
		gc.playBtn.SetActive(!locked);
		if (locked) {
			// As GameController.buyVehicle charges it: the body table at the vehicle's own level.
			gc.buyVehicleCost.text = Definations.instance.getUpgradeCostDef("body").levelCostDefs[data.getVehicleLevel()].costs[0].ToString();
			gc.buyVehicleCost.Commit();
		}
		else {
			gc.initUpgradeItem();
		}
	}
}
