// Stand-in for the AdMob banner plug-in: keeps whether the banner is shown and refreshing; shows nothing.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
	public bool shown { get; private set; }
	public bool refreshing { get; private set; }

	public void startRefresh() { refreshing = true; }

	public void Show() { shown = true; }

	public void Hide() { shown = false; }
}
