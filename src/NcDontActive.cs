/*
 * Destroys its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class NcDontActive : NcEffectBehaviour 
{
	void Awake() 
	{
		Destroy(gameObject);
	}

	void OnEnable() 
	{
        
	}
}
