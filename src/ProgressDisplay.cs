/*
 * Moves a vehicle icon along a progress bar in proportion to the distance travelled toward the
 * ending point, and places a high-score icon at a stored fraction of the bar. Update does nothing
 * until calcRaceLength has been called with the vehicle in place.
 */
using UnityEngine;
public class ProgressDisplay : MonoBehaviour {
	public static ProgressDisplay instance;
	public float displayCurrentXProportion;
	public GameObject vehicle;
	public GameObject endingPoint;
	public GameObject vehicleIcon;
	public GameObject endingIcon;
	public GameObject pathLine;
	public GameObject hightScoreIcon;
	private float raceBeginX;
	private float displayBeginX = 100f;
	private float raceLength;
	private float displayLength = 700f;
	private float displayCurrentX = 100f;
	private bool lengthSet = false;
	private LineRenderer line;
	void Awake(){
		instance = this;
	}

	void displayProgress(){
		// Worked example: a start of 0, a length of 1000 and the vehicle at 250 give 0.25, so on a
		// bar starting at 100 with length 700 the icon sits at 275.
		displayCurrentXProportion = (vehicle.transform.position.x - raceBeginX)/raceLength;
		displayCurrentX = displayBeginX + displayCurrentXProportion * displayLength;
		// The icon is capped 10 units past the bar end, with no lower bound, so moving back behind
		// the start places it left of the bar.
		if(displayCurrentX > displayBeginX+displayLength+10f){
			displayCurrentX = displayBeginX+displayLength+10f;
		}
		Vector3 v1 = vehicleIcon.transform.localPosition;
		v1.x = displayCurrentX ;
		vehicleIcon.transform.localPosition = v1;
		
		Vector3 v2 = hightScoreIcon.transform.localPosition;
		v2.x = displayBeginX + GameData.instance.getSmallMapHighScore()*displayLength;
		hightScoreIcon.transform.localPosition = v2;
	}

	public void calcRaceLength (){
		raceLength = endingPoint.transform.position.x - vehicle.transform.position.x;
		raceBeginX = vehicle.transform.position.x;
		displayBeginX = vehicleIcon.transform.localPosition.x;
		// Both the start and the length come from the icons' own layout, so the bar runs from the
		// vehicle icon's start to the ending icon.
		displayLength = endingIcon.transform.localPosition.x - displayBeginX;
		lengthSet = true;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(lengthSet){
			displayProgress();
		}
	}
}
