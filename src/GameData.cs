/*
 * Holds the player's progress in a lazily created singleton and saves it through SaveGame as JSON
 * strings. vehicleTable and map mirror the saved form: a count plus vehicle_i or map_j entries,
 * each itself a JSON string. vehicleList and mapList hold the decoded per-entry tables that the
 * game reads. Every save updates the decoded entry, re-encodes it into its mirror table and writes
 * the whole mirror back. On first run, initDummyData seeds the saved values, then loadDataFromFile
 * fills the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameData {

	public Hashtable vehicleTable = new Hashtable();
	public Hashtable map = new Hashtable();
	public List<Hashtable> vehicleList = new List<Hashtable>();
	public List<Hashtable> mapList = new List<Hashtable>();

	public int coin;
	public int currentVehicleIndex;
	public bool isRun;
	public int currentMapIndex;
	public int currentSmallMapIndex;
	public bool isNeedSelectMapDlg;
	public bool soundOff;
	public int guideStepIndex;

	private static GameData _instance;
	public	static GameData instance {
		get {
			if(_instance == null){
				_instance = new GameData();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Appends to vehicleList and mapList without clearing them, so each call adds another full set
	/// of entries.
	/// </summary>
	public void loadDataFromFile() {
		this.guideStepIndex = SaveGame.GetInt("guideStep");

		this.coin = SaveGame.GetInt("coin");
		string vehiclesJson = SaveGame.GetString("vehicles");
		Hashtable savedVehicles = (Hashtable)MiniJSON.jsonDecode(vehiclesJson);
		Debug.Log("coin "+coin);
		Debug.Log(vehiclesJson);
		Debug.Log(savedVehicles["count"]);
		// The vehicles string must decode to a table with a count. On first run initDummyData
		// stores count 10 with no vehicle_i keys, so every vehicle takes the default branch below.
		int vehicleCount = int.Parse(savedVehicles["count"].ToString());
		this.vehicleTable["count"] = vehicleCount;
		string key;
		for (int i = 0; i < vehicleCount; i++) {
			key = "vehicle_"+i;
			string value = (string)savedVehicles [key];
			this.vehicleTable [key] = value;
			Hashtable savedVehicle = (Hashtable)MiniJSON.jsonDecode (value);
			Hashtable vehicle = new Hashtable ();
			if (savedVehicle != null) {
				vehicle ["engine"] = savedVehicle ["engine"];
				vehicle ["wheel"] = savedVehicle ["wheel"];
				vehicle ["bumper"] = savedVehicle ["bumper"];
				vehicle ["suspension"] = savedVehicle ["suspension"];
				vehicle ["oiltank"] = savedVehicle ["oiltank"];
				vehicle ["body"] = savedVehicle ["body"];
				vehicle ["lock"] = savedVehicle ["lock"];
				vehicle ["engine_png"] = savedVehicle ["engine_png"];
				vehicle ["wheel_png"] = savedVehicle ["wheel_png"];
				vehicle ["bumper_png"] = savedVehicle ["bumper_png"];
				vehicle ["suspension_png"] = savedVehicle ["suspension_png"];
				vehicle ["oiltank_png"] = savedVehicle ["oiltank_png"];
				vehicle ["body"] = savedVehicle ["body"];
				vehicle ["lock"] = savedVehicle ["lock"];
			}
			else{
				vehicle ["engine"] = 0;
				vehicle ["wheel"] = 0;
				vehicle ["bumper"] = 0;
				vehicle ["suspension"] = 0;
				vehicle ["oiltank"] = 0;
				vehicle ["body"] = i;
				vehicle ["engine_png"] = 0;
				vehicle ["wheel_png"] = 0;
				vehicle ["bumper_png"] = 0;
				vehicle ["suspension_png"] = 0;
				vehicle ["oiltank_png"] = 0;
				if(i == 0){
					vehicle ["lock"] = "no";
				}
				else{
					vehicle ["lock"] = "yes";
				}
			}
			this.vehicleList.Add (vehicle);
		}

		string mapsJson = SaveGame.GetString("map");
		Hashtable savedMaps = (Hashtable)MiniJSON.jsonDecode(mapsJson);
		int mapCount = 0;
		// When decoding yields null, mapCount stays 0 and no map entries are loaded.
		if (savedMaps != null) {
			mapCount = int.Parse (savedMaps ["count"].ToString ());
		}
		this.map["count"] = mapCount;
		for (int j = 0; j < mapCount; j++) {
			key = "map_"+j;
			string value = (string)savedMaps [key];
			this.map [key] = value;
			Hashtable savedMap = (Hashtable)MiniJSON.jsonDecode (value);
			Hashtable mapData = new Hashtable ();
			mapData ["unlock"] = savedMap ["unlock"];
			mapData ["success"] = savedMap ["success"];
			// Each map has four sub-levels, k = 0 to 3. Keys such as smallUnlock_2_1 embed both
			// indices, and a key that was never saved is copied as null.
			for(int k= 0; k < 4; k++){
				key = "smallUnlock_"+j+"_"+k;
				mapData [key] = savedMap [key];

				key = "highScore_" + j + "_" + k;
				mapData[key] = savedMap[key];
			}
			this.mapList.Add (mapData);
		}

		string sound = SaveGame.GetString("sound");
		if(sound == "off"){
			soundOff = true;
		}
		else{
			soundOff = false;
		}
	}

	/// <summary>
	/// Returns true only when the index is below the saved count and the entry's unlock is the
	/// string yes. A missing unlock value throws on ToString, and the catch turns that into false.
	/// </summary>
	public bool mapIsUnlock(int index){
		try{
			if(index < int.Parse(this.map["count"].ToString()) && this.mapList[index] != null
				&& "yes" == this.mapList[index]["unlock"].ToString()){
				return true;
			}
			else{
				return false;
			}
		}
		catch(NullReferenceException){
			return false;
		}
	}

	public bool mapIsSuccess(int index){

		try{
			if(index < int.Parse(this.map["count"].ToString()) && this.mapList[index] != null
				&& "yes" == this.mapList[index]["success"].ToString()){
				return true;
			}
			else{
				return false;
			}
		}
		catch(NullReferenceException){
			return false;
		}
	}

	/// <summary>
	/// Same pattern per sub-level, except the key's value is checked for null before ToString.
	/// </summary>
	public bool smallMapIsUnlock(int index, int smallIndex){

		try{
			string smallUnlock = "smallUnlock_"+index+"_"+smallIndex;
			if(index < int.Parse(this.map["count"].ToString()) && this.mapList[index] != null
				&& this.mapList[index][smallUnlock] != null
					&& "yes" == this.mapList[index][smallUnlock].ToString()){
				return true;
			}
			else{
				return false;
			}
		}
		catch(NullReferenceException){
			return false;
		}
	}

	/// <summary>
	/// Reads the stored best fraction for the current map and sub-level by going through ToString
	/// and float.Parse; any missing piece yields 0.
	/// </summary>
	public float getSmallMapHighScore(){
		try{
			string highScoreField = "highScore_" + currentMapIndex + "_" + currentSmallMapIndex;
			if(currentMapIndex < int.Parse(this.map["count"].ToString()) && this.mapList[currentMapIndex] != null
				&& this.mapList[currentMapIndex][highScoreField] != null){
				return float.Parse(this.mapList[currentMapIndex][highScoreField].ToString());
			}
			else{
				return 0;
			}
		}
		catch(NullReferenceException){
			return 0;
		}
	}

	/// <summary>
	/// Appends the new entry and raises count by one, so maps must be unlocked in order. For
	/// example, unlocking index 2 when count is 2 puts the entry at list position 2 and sets count
	/// to 3.
	/// </summary>
	public void saveMapUnlockData(int index){
		string key = "map_"+index;
		Hashtable mapData = new Hashtable();
		mapData["unlock"] = "yes";
		mapData["smallUnlock_" + index + "_" + 0] = "yes";

		this.mapList.Add(mapData);
		this.map[key] = MiniJSON.jsonEncode(mapData);
		if (this.map["count"] == null || this.map["count"] == string.Empty) {
			this.map["count"] = 1;
		}
		else {
			this.map["count"] = int.Parse (this.map["count"].ToString()) + 1;
		}
		
		SaveGame.SetString("map", MiniJSON.jsonEncode(this.map));
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("lvl", key);

		FlurryAgent.Instance.logEvent("purchasedMap", flurryParams);
	}

	/// <summary>
	/// After the current sub-level is cleared, sub-levels 0 to 2 unlock the next one; for example,
	/// map 4 sub-level 1 unlocks smallUnlock_4_2. After sub-level 3 the whole map is marked as
	/// succeeded instead.
	/// </summary>
	public void saveSmallMapData(){

		if (currentSmallMapIndex < 3) {
			this.saveSmallMapData(currentMapIndex, currentSmallMapIndex + 1);
		}
		else {
			// gameBeat is logged only the first time map 9 is completed, because success is
			// checked before it is set.
			if(currentMapIndex == 9 && (string)mapList[currentMapIndex]["success"] != "yes"){
				FlurryAgent.Instance.logEvent("gameBeat");
			}
			mapList[currentMapIndex]["success"] = "yes";

			this.map["map_"+currentMapIndex] = MiniJSON.jsonEncode(mapList[currentMapIndex]);

			SaveGame.SetString ("map", MiniJSON.jsonEncode(this.map));
		}
	}

	public void saveSmallMapData(int index, int smallIndex){

			string key = "smallUnlock_"+index+"_"+smallIndex;
			mapList[index][key] = "yes";

			this.map["map_"+index] = MiniJSON.jsonEncode(mapList[index]);
		
			SaveGame.SetString ("map", MiniJSON.jsonEncode(this.map));
	}

	public void saveSmallMapHighScoreData(int coin, float proportion){
		// Only a proportion above the stored best is written, so equal or lower results leave the
		// save unchanged.
		if(proportion <= getSmallMapHighScore()){
			return;
		}
		string key = "highScore_" + currentMapIndex + "_" + currentSmallMapIndex;
		mapList[currentMapIndex][key] = proportion;
		
		this.map["map_"+currentMapIndex] = MiniJSON.jsonEncode(mapList[currentMapIndex]);
		
		SaveGame.SetString ("map", MiniJSON.jsonEncode(this.map));
	}

	/// <summary>
	/// A missing part key reads as level 0; a present value is parsed from its string form, so both
	/// saved numbers and saved strings work.
	/// </summary>
	public int getVehiclePartsLevel(string tagName){
		if (vehicleList [currentVehicleIndex][tagName] != null) {
			return int.Parse (vehicleList [currentVehicleIndex][tagName].ToString ());
						
		}
		return 0;
	}

	public int getVehiclePartsPngLevel(string tagName){
		if (vehicleList [currentVehicleIndex][tagName+"_png"] != null) {
			return int.Parse (vehicleList [currentVehicleIndex][tagName+"_png"].ToString ());
		}
		return 0;
	}

	/// <summary>
	/// The body value doubles as the vehicle's level; an empty list returns 0 instead of indexing.
	/// </summary>
	public int getVehicleLevel(){
		if (vehicleList.Count>0 && vehicleList [currentVehicleIndex]["body"] != null) {
			return int.Parse (vehicleList [currentVehicleIndex]["body"].ToString ());
		}
		return 0;
	}

	public Hashtable getCurrentVehicle(){
		if (vehicleList.Count>0) {
			return vehicleList [currentVehicleIndex];
		}
		return null;
	}

	public bool currentVehicleIsLock(){
		return vehicleList [currentVehicleIndex]["lock"].ToString () == "yes";
	}

	public bool vehicleIsLock(int index){
		return vehicleList [index]["lock"].ToString () == "yes";
	}

	/// <summary>
	/// Takes the new coin balance, not a cost. Stores the part's level and its image level on the
	/// current vehicle, then rewrites the whole vehicles JSON.
	/// </summary>
	public void saveVehicleData(string tagName, int level, int pngLevel, int coin){
		SaveGame.SetInt ("coin", coin);
		this.coin = coin;

		vehicleList[currentVehicleIndex][tagName] = level;
		vehicleList [currentVehicleIndex][tagName+"_png"] = pngLevel;
	
		vehicleTable["vehicle_"+currentVehicleIndex] = MiniJSON.jsonEncode(vehicleList[currentVehicleIndex]);
		string vehiclesJson = MiniJSON.jsonEncode(vehicleTable);
		Debug.Log(vehiclesJson);

		SaveGame.SetString ("vehicles", vehiclesJson);

	}

	/// <summary>
	/// addCoin and reduceCoin apply a change to the balance and save the result at once.
	/// </summary>
	public void addCoin(int coin){
		Debug.Log("addCoin: "+coin);
		this.coin = coin + this.coin;
		SaveGame.SetInt ("coin", this.coin);
	}

	public void reduceCoin(int coin){
		this.coin = this.coin - coin;
		SaveGame.SetInt ("coin", this.coin);
	}

	/// <summary>
	/// Like saveVehicleData, this takes the new balance rather than the price. It unlocks the
	/// current vehicle, saves it and logs purchasedCar with the vehicle key.
	/// </summary>
	public void buyVehicle(int coin){
		SaveGame.SetInt ("coin", coin);
		this.coin = coin;
		vehicleList [currentVehicleIndex]["lock"] = "no";

		string key = "vehicle_" + currentVehicleIndex;

		vehicleTable [key] = MiniJSON.jsonEncode (vehicleList [currentVehicleIndex]);
		string vehiclesJson = MiniJSON.jsonEncode (vehicleTable);
		Debug.Log (vehiclesJson);

		SaveGame.SetString ("vehicles", vehiclesJson);
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("car", key);
		
		FlurryAgent.Instance.logEvent("purchasedCar", flurryParams);
	}

	public void saveSoundOnOff(bool soundOff){
		this.soundOff = soundOff;
		if (soundOff) {
			SaveGame.SetString ("sound", "off");
		}
		else{
			SaveGame.SetString ("sound", "on");
		}
	}

	/// <summary>
	/// guideStepIndex is the last guide step finished, so step 10 is needed only while that index
	/// is below 10.
	/// </summary>
	public bool isNeedGuide(int index){
		if (index <= guideStepIndex) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Seeds first-run data once, guarded by the isSaveFirst flag: 2000 coins, a vehicles count of
	/// 10 with no per-vehicle entries, and a map table where only map 0 and its first sub-level are
	/// unlocked.
	/// </summary>
	public void initDummyData(){
		string isSaveFirst = SaveGame.GetString("isSaveFirst");
		if("yes" == isSaveFirst){
			return;
		}
		
		SaveGame.SetInt ("coin", 2000);
		this.vehicleTable["count"] = 10;
		
		string vehiclesJson = MiniJSON.jsonEncode(vehicleTable);
		Debug.Log(vehiclesJson);
		
		SaveGame.SetString ("vehicles", vehiclesJson);
		
		SaveGame.SetString ("map", string.Empty);
		
		Hashtable mapData = new Hashtable();
		mapData["unlock"] = "yes";
		mapData["smallUnlock_0_0"] = "yes";
		
		this.map["map_0"] = MiniJSON.jsonEncode(mapData);
		this.map["count"] = 1;
		
		SaveGame.SetString ("map", MiniJSON.jsonEncode(this.map));

		SaveGame.SetString ("sound", "on");
		SaveGame.SetString ("isSaveFirst", "yes");
	}

	void Update () {
	
	}
}
