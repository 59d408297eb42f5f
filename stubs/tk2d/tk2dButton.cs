// Stand-in for 2D Toolkit's tk2dButton. Taps come from the host through Press().
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";
	public string buttonUpSprite = "button_up";
	public string buttonDownSprite = "button_down";
	public string buttonPressedSprite = "button_up";
	public float scaleTime = 0.05f;
	public float targetScale = 1.1f;

	public event ButtonHandlerDelegate ButtonPressedEvent;

	/// Stand-in only (host side): a tap. Raises ButtonPressedEvent, then sends messageName to targetObject.
	public void Press()
	{
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, this, SendMessageOptions.DontRequireReceiver);
	}
}
