/*
 * A subclass of NcEffectBehaviour whose Unity message methods, from Awake through OnDrawGizmos,
 * all do nothing.
 */
using UnityEngine;

public class EffectScriptSample : NcEffectBehaviour
{		
	void Awake()
	{
	}
	
	void Start()
	{		
	}
	
	void Update()
	{
	}
	
	void FixedUpdate()
	{
		
	}
	
	public void LateUpdate()
	{
	}
	
	void OnDrawGizmos()
	{
	}
}
