/*
 * Keeps static race and coin bookkeeping. reset records the start x and the GameData coin balance,
 * finishGame records the end x, and rewardAmount is the distance between them. The local
 * playerCoin balance is loaded from SaveGame in Start and written back on each successful
 * consumeCoin.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	private static int playerCoin = 0; 
	private static int gold_beginOfRace;
	private static bool gameFinished;
	private static float raceBeginX;
	private static float raceEndX;

	public static void addCoin (int coins){
		GameData.instance.addCoin(coins);
	}
	public static void addCoinNoSave (int coins){
		// Only positive amounts are added, and nothing is saved here.
		if(coins > 0)
		{
			GameData.instance.coin += coins;
		}
	}
	public static bool consumeCoin (int coins){
		// The whole balance may be spent. Zero or negative costs are refused.
		if(playerCoin >= coins && coins>0){
			playerCoin -= coins;
			SaveGame.SetInt("PlayerCoin", playerCoin);
			return true;
		}else{
			return false;
		}
	}
	public static void finishGame(float x){
		raceEndX = x;
		gameFinished = true;
	}

	public static int rewardAmount () {
		// Truncated toward zero: a start of 10.5 and an end of 130.9 give (int)120.4 = 120.
		// Between reset and finishGame, raceEndX is 0.
		return (int)(raceEndX - raceBeginX);
	}

	public static int goldAtRaceBeginning () {
		return gold_beginOfRace;
	}
	
	public static bool isGameFinished () {
		return gameFinished;
	}

	public static void reset(float x){
		raceBeginX = x;
		raceEndX = 0;
		gameFinished = false;
		gold_beginOfRace = GameData.instance.coin;
	}

	public static int currentCoin(){
		return playerCoin;
	}
	// Use this for initialization
	void Start () {
		SaveGame.init();
		playerCoin = SaveGame.GetInt("PlayerCoin", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
