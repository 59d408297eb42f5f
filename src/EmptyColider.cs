/*
 * Whenever a collider tagged Vehicle enters this trigger, the shared expressions manager shows the
 * depressed face, which shrinks away after a one-second hold.
 */
using UnityEngine;

public class EmptyColider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void  OnTriggerEnter ( Collider  c  ){
		if (c.tag == "Vehicle") {
			ExpressionsManager.instance.setExpressions(ExpressionsType.DEPRESSED, 1);
		}
	}
}
