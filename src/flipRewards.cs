/*
 * Shows a coin reward badge as a child of the main camera, created once and toggled by moving it
 * between local z 5 and -5.
 */
using UnityEngine;

public class flipRewards : MonoBehaviour {

	public tk2dSprite rewardSprite;

	private static flipRewards instance;

	private bool showing = false;

	private float cameraSize = 24;
	public static flipRewards singleton()
	{
		if(instance == null)
		{
			
			GameObject temp = Instantiate(Resources.Load("Objects&Prefabs/UI/flipRewards")) as GameObject;
			temp.transform.parent = Camera.main.transform;
			instance = temp.GetComponent<flipRewards>();
			instance.hide();
			return instance;
		}
		else
		{
			return instance;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void hide()
	{
		transform.localPosition = new Vector3(0,0,-5);
		showing = false;
	}

	// Update is called once per frame
	void Update () {
		if(showing)
		{
			rewardSprite.MakePixelPerfect();
		}
	}

	public void showReward(int coins, Vector3 position)
	{
		// Only 5, 10, 15 and 20 are shown, each with the sprite "flip_N"; other amounts are
		// ignored.
		if(coins <= 20 && coins > 0 && coins % 5 == 0)
		{
			// Cancelling the pending hide restarts the two-second timer when rewards come back to
			// back.
			CancelInvoke("hide");
			string name = "flip_" + coins;
			int spriteId = rewardSprite.Collection.GetSpriteIdByName(name);
			rewardSprite.SetSprite(spriteId);
			transform.localPosition = new Vector3(0,0,5);
			showing = true;
			Invoke("hide", 2);
		}	
	}

}
