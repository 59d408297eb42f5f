using UnityEngine;

//This script will give the attached gameobject a random starting velocity and angular velocity
public class Drifter : MonoBehaviour {
	public float initVelocityRange =  10.0f;
	public float initAngularVelocityRange =  5.0f;
	
	//Random velocity on startup
	void Start () {
        // Each axis is picked within half the range either way, so 10 gives -5 to 5; z stays 0 to
        // keep motion flat.
        GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-initVelocityRange * 0.5f, initVelocityRange * 0.5f), Random.Range(-initVelocityRange * 0.5f,  initVelocityRange * 0.5f), 0);
        // Spin is only around z, within half the range either way.
        GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, Random.Range(-initAngularVelocityRange * 0.5f, initAngularVelocityRange * 0.5f));
	}
	
	//Update is called once per frame
	void Update () {
	}
}
