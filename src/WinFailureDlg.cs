/*
 * Runs the end-of-race result dialog. `init` writes the earned and balance coin labels, picks an
 * excited or depressed face, places two markers along the flag's x range, and starts the title's
 * scale tween. `Start` deactivates `shareReplay` and shows a refreshing banner ad unless guide
 * step 13 is still pending. The `replay`, `item`, `next` and `repair` handlers each hide that ad,
 * set `Globe.loadName` to the target scene, and then load the "Loading" scene.
 */
using System.Collections;
using UnityEngine;

public class WinFailureDlg:MonoBehaviour
{
	public Transform title;
	public Transform flag;
	public tk2dTextMesh gotCoinText;
	public tk2dTextMesh allCoinText;
	public Transform beforeHightPlace;
	public Transform vehiclePlace;
	public tk2dSprite expressionSprite;
	public GameObject shareReplay;
	private AdMobPlugin adMobPlugin;

	public WinFailureDlg ()
	{
	}
	void Start ()
	{

		shareReplay.SetActive (false);		
		GameObject plugin = GameObject.Find ("AdMobPlugin");
		// The handlers all call `Hide` on this plugin, so `Start` must have run before any of
		// them.
		adMobPlugin = plugin.GetComponent<AdMobPlugin> ();

	
		if (!GameData.instance.isNeedGuide (13)) {
			adMobPlugin.startRefresh ();
			adMobPlugin.Show ();
		}
		
	}
	void Update ()
	{

	}
	
	public void init (int gotCoin, int allCoin, float highScoreProportion, float vehicleProportion, bool isWin)
	{
		

		if (isWin) {
			expressionSprite.spriteId = expressionSprite.GetSpriteIdByName ("expressions_excited");
		} else {
			expressionSprite.spriteId = expressionSprite.GetSpriteIdByName ("expressions_depressed");
		}


	
		gotCoinText.text = "Coins earned: "+ SimpleUtilty.setCoinText(gotCoin.ToString ());
		gotCoinText.Commit ();
		
		allCoinText.text = "Coins balance: "+	SimpleUtilty.setCoinText(allCoin.ToString ());
		allCoinText.Commit ();
		
		// Maps a proportion of 0..1 onto -flag.x..+flag.x. With flag x 200, a proportion of 0.75
		// gives 200 * 0.5 = 100, 0.5 gives the centre and 0 gives -200.
		beforeHightPlace.localPosition = new Vector3 (flag.localPosition.x * (2 * highScoreProportion - 1),
                                                    beforeHightPlace.localPosition.y,
                                                    beforeHightPlace.localPosition.z); 
		vehiclePlace.localPosition = new Vector3 (flag.localPosition.x * (2 * vehicleProportion - 1),
						vehiclePlace.localPosition.y,
						vehiclePlace.localPosition.z);

		setTitleAnimation ();
		
	}


	private void replay ()
	{
		adMobPlugin.Hide ();
		int mapIndex = GameData.instance.currentMapIndex;
		int smallMapIndex = GameData.instance.currentSmallMapIndex;
		
		// The indices are zero-based but the scene names are one-based, so map 1 with small map 2
		// loads "Game2_3".
		string s = "Game" + (mapIndex + 1) + "_" + (smallMapIndex + 1);
		
		Globe.loadName = s;
		
		Application.LoadLevel ("Loading");
		
	}
	private void item ()
	{
		adMobPlugin.Hide ();
		Debug.Log ("item");
		
		if(!GameData.instance.soundOff){
			SoundManager.getInstance("Game").stopMusic(SoundManager.Music.race_car_in_game);
		}
		GameData.instance.isNeedSelectMapDlg = true;
		
		
		Globe.loadName = "Garage";
		
		Application.LoadLevel ("Loading");
		
	}

	private void next ()
	{
		adMobPlugin.Hide ();
		Debug.Log ("next");
		
		// A small-map index of 3 is treated as the last stage of a map, so reaching it moves play
		// on to the next map.
		if (GameData.instance.currentSmallMapIndex < 3) {
			
			int mapIndex = GameData.instance.currentMapIndex;
			int smallMapIndex =++ GameData.instance.currentSmallMapIndex;
			
			string s = "Game" + (mapIndex + 1) + "_" + (smallMapIndex + 1);
			
			Globe.loadName = s;
			
			Application.LoadLevel ("Loading");
			
			
		} else {			
			// The pre-increment stores the new map index in GameData whether or not that map turns
			// out to be unlocked.
			int mapIndex =++ GameData.instance.currentMapIndex;
			
			if(GameData.instance.mapIsUnlock(mapIndex)){
				GameData.instance.currentSmallMapIndex = 0;
				string s = "Game" + (mapIndex + 1) + "_1";
				
				Globe.loadName = s;
				
				Application.LoadLevel ("Loading");
			}else{
				GameData.instance.isNeedSelectMapDlg = true;
				Globe.loadName = "Garage";
				Application.LoadLevel ("Loading");
				
			}
			
		}
		
	}
	private void repair ()
	{
		adMobPlugin.Hide ();
		Debug.Log ("repair");
		
		// This completes guide step 13, the same step that keeps `Start` from showing the ad.
		if(GameData.instance.isNeedGuide(13)){
			GuideManager.getInstance().completeGuide(13);
		}
		
		if(!GameData.instance.soundOff){
			SoundManager.getInstance("Game").stopMusic(SoundManager.Music.race_car_in_game);
		}
		
		
		Globe.loadName = "Garage";
		
		Application.LoadLevel ("Loading");
		
	}
	
	private void setTitleAnimation ()
	{
		
		// Tweens from 2 to 1 over one second and calls `UpdateScale` with each value, so the title
		// shrinks from double size to normal.
		Hashtable param = new Hashtable ();
		
		param.Add ("from", 2);
		param.Add ("to", 1);
		param.Add ("time", 1);
		param.Add ("onupdate", "UpdateScale");
		iTween.ValueTo (gameObject, param);
		
	}
	void UpdateScale (float scale)
	{
		title.localScale = new Vector3 (scale, scale, scale);
	}
	
	
	private void everyplay ()
	{

	}

	void OnDestroy()
	{

	}
}
