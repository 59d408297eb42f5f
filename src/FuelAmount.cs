/*
 * Clips the fuel bar sprite horizontally to the engine's fuel fraction, but only on frames where
 * that fraction changed.
 */
using UnityEngine;

public class FuelAmount : MonoBehaviour {
	public tk2dClippedSprite fuelBar;
	public Engine e;
	float percentageLastFrame =0f;
	void Start () {
	
	}
	
	void Update () {
		float percentageNow = e.fuelPercentage();
		if(percentageNow != percentageLastFrame){
			fuelBar.clipTopRight = new Vector2(percentageNow,1f);
		}
		percentageLastFrame = percentageNow;
	}
}
