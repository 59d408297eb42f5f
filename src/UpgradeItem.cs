using UnityEngine;

/// <summary>
/// One upgradable part of the current vehicle (part: engine, wheel, bumper, suspension or
/// oiltank). Shows its level and the next level's price; its button (messageName "upgrade") buys
/// that level.
/// </summary>
public class UpgradeItem : MonoBehaviour {
	public string part;
	public tk2dTextMesh levelText;
	public tk2dTextMesh costText;

	/// <summary>
	/// The prices of the part's levels for the current vehicle: costs[n] buys level n + 1.
	/// </summary>
	int[] costs {
		get { return Definations.instance.getUpgradeCostDef(part).levelCostDefs[GameData.instance.getVehicleLevel()].costs; }
	}

	public void init() {
		int level = GameData.instance.getVehiclePartsLevel(part);
		levelText.text = level + "/" + costs.Length;
		levelText.Commit();
		costText.text = level < costs.Length ? costs[level].ToString() : "MAX";
		costText.Commit();
	}

	void upgrade() {
		int level = GameData.instance.getVehiclePartsLevel(part);
		if (level >= costs.Length) {
			return;
		}
		int remainCoins = GameData.instance.coin - costs[level];
		if (remainCoins < 0) {
			CommonDlg.init("You don't have \n enough coins.", ButtonType.OK, "", this, 1);
			return;
		}
		// The art shows the wheel and bumper of the part's level.
		GameData.instance.saveVehicleData(part, level + 1, level + 1, remainCoins);
		GameController.instance.showVehicle();
		init();
	}
}
