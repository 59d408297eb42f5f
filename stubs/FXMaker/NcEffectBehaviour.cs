// Stand-in for FXMaker's NcEffectBehaviour, the base of its effect scripts: the speed-change hooks only.
using UnityEngine;

public class NcEffectBehaviour : MonoBehaviour
{
	/// Told of a change of the effect's speed.
	public virtual void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime) { }

	/// Passes a speed change, at runtime, to the effect scripts of target and its children.
	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		if (target == null) return;
		foreach (NcEffectBehaviour e in target.GetComponentsInChildren<NcEffectBehaviour>())
			e.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}
