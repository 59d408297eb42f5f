using UnityEngine;

/// <summary>
/// All Unity callbacks here have empty bodies.
/// </summary>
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
