/*
 * Moves a road obstacle: it deactivates once off screen vertically, spins about its collider
 * centre after beginRotating, and plays a hit sound when a bumper enters its trigger.
 */
using UnityEngine;

public class roadBlocks : MonoBehaviour {

	// Use this for initialization
	void Start () {
		center =  collider.bounds.center - transform.position;
	}

	public int lvl;

	public float angularSpeed;
	private float currentAngularSpeed;

	private Vector3 center;

	public float hitForceMultiplier = 1;

	// Update is called once per frame
	void Update () {
		// With camera y 0 and size 24, the block stays active only between y -44 and 124.
		if(transform.position.y>Camera.main.orthographicSize+100+Camera.main.transform.position.y || transform.position.y< - Camera.main.orthographicSize - 20 + Camera.main.transform.position.y)
		{
			gameObject.SetActive(false);
		}

		if(currentAngularSpeed > 0)
		{
			transform.RotateAround(transform.TransformPoint(center),Vector3.forward,-currentAngularSpeed);
		}
	}

	public void beginRotating()
	{
		currentAngularSpeed = angularSpeed;
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "Bumper" && !GameData.instance.soundOff)
		{
			SoundManager.getInstance("Game").playEffect(SoundManager.Effect.hit1);
		}
	}
}
