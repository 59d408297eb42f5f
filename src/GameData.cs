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

	public void loadDataFromFile() {
		this.guideStepIndex = SaveGame.GetInt("guideStep");

		this.coin = SaveGame.GetInt("coin");
		string result = SaveGame.GetString("vehicles");
		Hashtable hashtable = (Hashtable)MiniJSON.jsonDecode(result);
		Debug.Log("coin "+coin);
		Debug.Log(result);
		Debug.Log(hashtable["count"]);
		int num = int.Parse(hashtable["count"].ToString());
		this.vehicleTable["count"] = num;
		string text;
		for (int i = 0; i < num; i++) {
			text = "vehicle_"+i;
			string value = (string)hashtable [text];
			this.vehicleTable [text] = value;
			Hashtable hashtable2 = (Hashtable)MiniJSON.jsonDecode (value);
			Hashtable hashtable3 = new Hashtable ();
			if (hashtable2 != null) {
				hashtable3 ["engine"] = hashtable2 ["engine"];
				hashtable3 ["wheel"] = hashtable2 ["wheel"];
				hashtable3 ["bumper"] = hashtable2 ["bumper"];
				hashtable3 ["suspension"] = hashtable2 ["suspension"];
				hashtable3 ["oiltank"] = hashtable2 ["oiltank"];
				hashtable3 ["body"] = hashtable2 ["body"];
				hashtable3 ["lock"] = hashtable2 ["lock"];
				hashtable3 ["engine_png"] = hashtable2 ["engine_png"];
				hashtable3 ["wheel_png"] = hashtable2 ["wheel_png"];
				hashtable3 ["bumper_png"] = hashtable2 ["bumper_png"];
				hashtable3 ["suspension_png"] = hashtable2 ["suspension_png"];
				hashtable3 ["oiltank_png"] = hashtable2 ["oiltank_png"];
				hashtable3 ["body"] = hashtable2 ["body"];
				hashtable3 ["lock"] = hashtable2 ["lock"];
			}
			else{
				hashtable3 ["engine"] = 0;
				hashtable3 ["wheel"] = 0;
				hashtable3 ["bumper"] = 0;
				hashtable3 ["suspension"] = 0;
				hashtable3 ["oiltank"] = 0;
				hashtable3 ["body"] = i;
				hashtable3 ["engine_png"] = 0;
				hashtable3 ["wheel_png"] = 0;
				hashtable3 ["bumper_png"] = 0;
				hashtable3 ["suspension_png"] = 0;
				hashtable3 ["oiltank_png"] = 0;
				if(i == 0){
					hashtable3 ["lock"] = "no";
				}
				else{
					hashtable3 ["lock"] = "yes";
				}
			}
			this.vehicleList.Add (hashtable3);
		}

		string result2 = SaveGame.GetString("map");
		Hashtable hashtable4 = (Hashtable)MiniJSON.jsonDecode(result2);
		int num2 = 0;
		if (hashtable4 != null) {
			num2 = int.Parse (hashtable4 ["count"].ToString ());
		}
		this.map["count"] = num2;
		for (int j = 0; j < num2; j++) {
			text = "map_"+j;
			string value = (string)hashtable4 [text];
			this.map [text] = value;
			Hashtable hashtable5 = (Hashtable)MiniJSON.jsonDecode (value);
			Hashtable hashtable6 = new Hashtable ();
			hashtable6 ["unlock"] = hashtable5 ["unlock"];
			hashtable6 ["success"] = hashtable5 ["success"];
			for(int k= 0; k < 4; k++){
				text = "smallUnlock_"+j+"_"+k;
				hashtable6 [text] = hashtable5 [text];

				text = "highScore_" + j + "_" + k;
				hashtable6[text] = hashtable5[text];
			}
			this.mapList.Add (hashtable6);
		}

		string sound = SaveGame.GetString("sound");
		if(sound == "off"){
			soundOff = true;
		}
		else{
			soundOff = false;
		}
	}

	public bool mapIsUnlock(int index){
		try{
			string unlockField = "unlock";
			if(index < int.Parse(this.map["count"].ToString()) && (Hashtable)this.mapList[index] != null
				&& "yes" == ((Hashtable)this.mapList[index])[unlockField].ToString()){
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
			string successField = "success";
			if(index < int.Parse(this.map["count"].ToString()) && (Hashtable)this.mapList[index] != null
				&& "yes" == ((Hashtable)this.mapList[index])[successField].ToString()){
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

	public bool smallMapIsUnlock(int index, int smallIndex){

		try{
			string smallUnlock = "smallUnlock_"+index+"_"+smallIndex;
			if(index < int.Parse(this.map["count"].ToString()) && (Hashtable)this.mapList[index] != null
				&& ((Hashtable)this.mapList[index])[smallUnlock] != null
					&& "yes" == ((Hashtable)this.mapList[index])[smallUnlock].ToString()){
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

	public float getSmallMapHighScore(){
		try{
			string highScoreField = "highScore_" + currentMapIndex + "_" + currentSmallMapIndex;
			if(currentMapIndex < int.Parse(this.map["count"].ToString()) && (Hashtable)this.mapList[currentMapIndex] != null
				&& ((Hashtable)this.mapList[currentMapIndex])[highScoreField] != null){
				return float.Parse(((Hashtable)this.mapList[currentMapIndex])[highScoreField].ToString());
			}
			else{
				return 0;
			}
		}
		catch(NullReferenceException){
			return 0;
		}
	}

	public void saveMapUnlockData(int index){
		string text = "map_"+index;
		Hashtable hashtable = new Hashtable();
		hashtable["unlock"] = "yes";
		string text2 = "smallUnlock_" + index + "_" + 0;
		hashtable[text2] = "yes";

		this.mapList.Add(hashtable);
		string value = MiniJSON.jsonEncode(hashtable);
		this.map[text] = value;
		if (this.map["count"] == null || this.map["count"] == string.Empty) {
			this.map["count"] = 1;
		}
		else {
			this.map["count"] = int.Parse (this.map["count"].ToString()) + 1;
		}
		
		string value2 = MiniJSON.jsonEncode(this.map);
		SaveGame.SetString("map", value2);
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("lvl", text);

		FlurryAgent.Instance.logEvent("purchasedMap", flurryParams);
	}

	public void saveSmallMapData(){

		if (currentSmallMapIndex < 3) {
			this.saveSmallMapData(currentMapIndex, currentSmallMapIndex + 1);
		}
		else {
			if(currentMapIndex == 9 && (string)mapList[currentMapIndex]["success"] != "yes"){
				FlurryAgent.Instance.logEvent("gameBeat");
			}
			mapList[currentMapIndex]["success"] = "yes";

			string value = MiniJSON.jsonEncode(mapList[currentMapIndex]);

			string key = "map_"+currentMapIndex;
		
			this.map[key] = value;

			string value2 = MiniJSON.jsonEncode(this.map);
			SaveGame.SetString ("map", value2);
		}
	}

	public void saveSmallMapData(int index, int smallIndex){

			string key = "smallUnlock_"+index+"_"+smallIndex;
			mapList[index][key] = "yes";

			string value = MiniJSON.jsonEncode(mapList[index]);

			string key2 = "map_"+index;
			this.map[key2] = value;
		
			string value2 = MiniJSON.jsonEncode(this.map);
			SaveGame.SetString ("map", value2);
	}

	public void saveSmallMapHighScoreData(int coin, float proportion){
		if(proportion <= getSmallMapHighScore()){
			return;
		}
		string key = "highScore_" + currentMapIndex + "_" + currentSmallMapIndex;
		mapList[currentMapIndex][key] = proportion;
		
		string value = MiniJSON.jsonEncode(mapList[currentMapIndex]);
		
		string key2 = "map_"+currentMapIndex;
		this.map[key2] = value;
		
		string value2 = MiniJSON.jsonEncode(this.map);
		SaveGame.SetString ("map", value2);
	}

	public int getVehiclePartsLevel(string tagName){
		string value = null;
		if (vehicleList [currentVehicleIndex][tagName] != null) {
			value = vehicleList [currentVehicleIndex][tagName].ToString ();
			return int.Parse (value);
						
		}
		return 0;
	}

	public int getVehiclePartsPngLevel(string tagName){
		string value = null;
		if (vehicleList [currentVehicleIndex][tagName+"_png"] != null) {
			value = vehicleList [currentVehicleIndex][tagName+"_png"].ToString ();
			return int.Parse (value);
		}
		return 0;
	}

	public int getVehicleLevel(){
		string value = null;
		if (vehicleList.Count>0 && vehicleList [currentVehicleIndex]["body"] != null) {
			value = vehicleList [currentVehicleIndex]["body"].ToString ();
			return int.Parse (value);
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

	public void saveVehicleData(string tagName, int level, int pngLevel, int coin){
		SaveGame.SetInt ("coin", coin);
		this.coin = coin;

		vehicleList[currentVehicleIndex][tagName] = level;
		vehicleList [currentVehicleIndex][tagName+"_png"] = pngLevel;
	
		string value = MiniJSON.jsonEncode(vehicleList[currentVehicleIndex]);

		string text = "vehicle_"+currentVehicleIndex;

		vehicleTable[text] = value;
		string value2 = MiniJSON.jsonEncode(vehicleTable);
		Debug.Log(value2);

		SaveGame.SetString ("vehicles", value2);

	}

	public void addCoin(int coin){
		Debug.Log("addCoin: "+coin);
		this.coin = coin + this.coin;
		SaveGame.SetInt ("coin", this.coin);
	}

	public void reduceCoin(int coin){
		this.coin = this.coin - coin;
		SaveGame.SetInt ("coin", this.coin);
	}

	public void buyVehicle(int coin){
		SaveGame.SetInt ("coin", coin);
		this.coin = coin;
		vehicleList [currentVehicleIndex]["lock"] = "no";

		string value = MiniJSON.jsonEncode (vehicleList [currentVehicleIndex]);


		string text = "vehicle_" + currentVehicleIndex;

		vehicleTable [text] = value;
		string value2 = MiniJSON.jsonEncode (vehicleTable);
		Debug.Log (value2);

		SaveGame.SetString ("vehicles", value2);
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		flurryParams.Add("car", text);
		
		FlurryAgent.Instance.logEvent("purchasedCar", flurryParams);
	}

	public void saveSoundOdOff(bool soundOff){
		this.soundOff = soundOff;
		if (soundOff) {
			SaveGame.SetString ("sound", "off");
		}
		else{
			SaveGame.SetString ("sound", "on");
		}
	}

	public bool isNeedGuide(int index){
		if (index <= guideStepIndex) {
			return false;
		}
		return true;
	}

	public void initDummyData(){
		string isSaveFirst = SaveGame.GetString("isSaveFirst");
		if("yes" == isSaveFirst){
			return;
		}
		
		SaveGame.SetInt ("coin", 2000);
		coin = coin;
		this.vehicleTable["count"] = 10;
		
		string value = MiniJSON.jsonEncode(vehicleTable);
		Debug.Log(value);
		
		SaveGame.SetString ("vehicles", value);
		
		SaveGame.SetString ("map", string.Empty);
		
		Hashtable hashtable = new Hashtable();
		hashtable["unlock"] = "yes";
		string text2 = "smallUnlock_0_0";
		hashtable[text2] = "yes";
		
		string value3 = MiniJSON.jsonEncode(hashtable);
		this.map["map_0"] = value3;
		this.map["count"] = 1;
		
		string value2 = MiniJSON.jsonEncode(this.map);
		SaveGame.SetString ("map", value2);

		SaveGame.SetString ("sound", "on");
		SaveGame.SetString ("isSaveFirst", "yes");
	}

	void Update () {
	
	}
}
