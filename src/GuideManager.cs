using UnityEngine;

/// <summary>
/// The guide: shows one step's hint at a time as a child of its own object (made on first use in
/// each scene). Tapping the hint completes its step.
/// </summary>
public class GuideManager : MonoBehaviour {
	private static GuideManager instance;
	private GameObject hint;
	private int hintStep;

	public static GuideManager getInstance() {
		if (!instance) {
			instance = new GameObject("GuideManager").AddComponent<GuideManager>();
		}
		return instance;
	}

	/// <summary>
	/// Shows step's hint, named "guide" + step, in place of any other, and returns its transform.
	/// </summary>
	public Transform guide(int step) {
		hide();
		hint = (GameObject)Instantiate(Resources.Load("Objects&Prefabs/UI/GuideHint"));
		hint.name = "guide" + step;
		hint.transform.parent = transform;
		hint.GetComponent<tk2dButton>().ButtonPressedEvent += onTap;
		hintStep = step;
		return hint.transform;
	}

	/// <summary>
	/// Saves step as done and hides a shown hint of that step or an earlier one.
	/// </summary>
	public void completeGuide(int step) {
		GameData.instance.guideStepIndex = step;
		SaveGame.SetInt("guideStep", step);
		if (hintStep <= step) {
			hide();
		}
	}

	void onTap(tk2dButton button) {
		completeGuide(hintStep);
	}

	void hide() {
		if (hint) {
			Destroy(hint);
		}
		hint = null;
	}
}
