/*
 * Effect component attached through Create that forwards runtime speed changes to its linked
 * object via AdjustSpeedRuntime; non-runtime updates are ignored.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{	
	public GameObject m_LinkGameObject = null;
	public static NcDetachObject Create(GameObject parentObj, GameObject linkObject)
	{
		NcDetachObject scrpt = parentObj.AddComponent<NcDetachObject>();
		scrpt.m_LinkGameObject = linkObject;
		return scrpt;
	}
	
    override public void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		if (bRuntime) {
			AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
		}
	}
}
