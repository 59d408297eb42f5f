using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the map dialog's Scroll: fills it with one cell a map (in Awake, before Scroll.Start lays
/// the cells out) and starts the current map.
/// </summary>
public class SelectMapManager : MonoBehaviour {

	void Awake() {
		Scroll scroll = GetComponent<Scroll>();
		List<MapDef> maps = Definations.instance.mapList;
		for (int i = 0; i < maps.Count; i++) {
			GameObject go = (GameObject)Instantiate(scroll.cellPrefab.gameObject);
			go.name = "map" + (i + 1);
			scroll.AddCell(go);
			SelectMapItem item = go.GetComponent<SelectMapItem>();
			item.lockBtn.name = "unlock" + (i + 1);
			item.setData(maps[i].name, maps[i].unlockCost, maps[i].spriteID, i);
		}
	}

	/// <summary>
	/// Starts the map at the scroll's current cell, if it is unlocked, at its furthest unlocked stage.
	/// </summary>
	public void selectMap() {
		int map = GetComponent<Scroll>().GetCurIndex();
		if (!GameData.instance.mapIsUnlock(map)) {
			return;
		}
		int stage = 0;
		for (int s = 1; s < 4; s++) {
			if (GameData.instance.smallMapIsUnlock(map, s)) {
				stage = s;
			}
		}
		GameData.instance.currentMapIndex = map;
		GameData.instance.currentSmallMapIndex = stage;
		Globe.loadName = "Game" + (map + 1) + "_" + (stage + 1);
		Application.LoadLevel("Loading");
	}
}
