/*
 * Declares private per-vehicle levels, maximums and cost arrays; nothing in this class reads or
 * sets them.
 */
using UnityEngine;

public class VehicleData {

	string vehicleName;
	int engineLevel;
	int maxEngineLevel;
	int wheelLevel;
	int maxWheelLevel;
	int bumperLevel;
	int maxBumperLevel;
	
	int[] engineCost;
	int[] wheelCost;
	int[] bumperCost;

}
