/*
 * Builds a modal message box from a prefab and reports which button was pressed. init instantiates
 * the dialog, scales its background by zoomIn, then fills in the text, the buttons and the
 * callback target. The click handlers send the chosen ButtonType to the listener by method name
 * and destroy the dialog.
 */
using UnityEngine;

public class CommonDlg : MonoBehaviour {

	public tk2dSlicedSprite dlgSprite;

	public tk2dTextMesh contentText;

	private string messageName;

	private Component listener;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// zoomIn multiplies the background's width and height, so the default 1 keeps the prefab size.
	/// </summary>
	public static CommonDlg init(string content,ButtonType btnType,string messageName,Component listener,float zoomIn=1)
	{
		
		GameObject dlgObj = (GameObject)Resources.Load("Objects&Prefabs/UI/CommonDlg");
		CommonDlg dlg = ((GameObject) Instantiate(dlgObj)).GetComponent<CommonDlg>();

		Vector3 dimensions = dlg.dlgSprite.dimensions;
		dlg.dlgSprite.dimensions = new Vector2(dimensions.x * zoomIn,dimensions.y * zoomIn);

		dlg.setContent(content);

		dlg.setButton(btnType,zoomIn);

		dlg.setMessageName(messageName,listener);

		return dlg;
	}

	void setContent(string content)
	{
		contentText.text = content;

		contentText.Commit();
	}

	void setMessageName(string messageName,Component listener)
	{
		this.messageName = messageName;
		this.listener = listener;
	}

	void setButton(ButtonType buttonType,float zoomIn)
	{
		GameObject btnObj = (GameObject)Resources.Load("Objects&Prefabs/UI/CommonDlgButton");

		GameObject okBtn = (GameObject) Instantiate(btnObj);
		tk2dSprite okBtnSprite = okBtn.GetComponent<tk2dSprite>();
		tk2dButton okBtnButton = okBtn.GetComponent<tk2dButton>();

		// The button row sits below centre in step with the scale, e.g. zoomIn 1.5 gives y = -30,
		// and z -0.1 keeps the buttons in front of the background.
		float scaleY = -20 * zoomIn;

		switch(buttonType)
		{
		case ButtonType.OK:
			okBtnSprite.spriteId = okBtnSprite.GetSpriteIdByName("ok_up");
			okBtnSprite.transform.parent = gameObject.transform;
			okBtnSprite.transform.localPosition = new Vector3(0,scaleY,-0.1f);

			okBtnButton.buttonUpSprite = "ok_up";
			okBtnButton.buttonDownSprite = "ok_down";
			okBtnButton.buttonPressedSprite = "ok_up";
			okBtnButton.ButtonPressedEvent += onClickOkBtn;
			
			break;
		// OK and Cancel share the row, 30 units either side of centre, each built from its own
		// copy of the button prefab.
		case ButtonType.OK_CANCEL:
			okBtnSprite.spriteId = okBtnSprite.GetSpriteIdByName("ok_up");
			okBtnSprite.transform.parent = gameObject.transform;
			okBtnSprite.transform.localPosition = new Vector3(-30,scaleY,-0.1f);

			okBtnButton.buttonUpSprite = "ok_up";
			okBtnButton.buttonDownSprite = "ok_down";
			okBtnButton.buttonPressedSprite = "ok_up";
			okBtnButton.ButtonPressedEvent += onClickOkBtn;

			GameObject cancelBtn = (GameObject) Instantiate(btnObj);
			tk2dSprite cancelBtnSprite = cancelBtn.GetComponent<tk2dSprite>();
			tk2dButton cancelBtnButton = cancelBtn.GetComponent<tk2dButton>();

			cancelBtnSprite.spriteId = cancelBtnSprite.GetSpriteIdByName("no_up");
			cancelBtnSprite.transform.parent = gameObject.transform;
			cancelBtnSprite.transform.localPosition = new Vector3(30,scaleY,-0.1f);

			cancelBtnButton.buttonUpSprite = "no_up";
			cancelBtnButton.buttonDownSprite = "no_down";
			cancelBtnButton.buttonPressedSprite = "no_up";
			cancelBtnButton.ButtonPressedEvent += onClickCancelBtn;

			break;
		}
	}

	void onClickOkBtn(tk2dButton btn)
	{
		// A null or empty messageName means no one is notified, but the dialog still closes.
		if(null != messageName && string.Empty != messageName)
		{
			// SendMessage calls the method of that name on the listener's GameObject, passing
			// ButtonType.OK.
			listener.SendMessage(messageName,ButtonType.OK);
		}	

		// Each dialog handles one click: it is destroyed whichever button is pressed.
		Destroy(gameObject);
	}

	void onClickCancelBtn(tk2dButton btn)
	{
		if(null != messageName && string.Empty != messageName)
		{
			listener.SendMessage(messageName,ButtonType.CANCEL);
		}	
		
		Destroy(gameObject);
	}
}
