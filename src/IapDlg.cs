/*
 * Shows four coin packs. Start writes each pack's coin amount and price from Definations' iap list
 * into its text mesh, queries the store inventory for the four product IDs through the billing
 * plugin, and raises the loading mask. Each buy handler starts a purchase of one product and
 * raises the mask again. back hides the mask and destroys the dialog.
 */
using UnityEngine;

public class IapDlg : MonoBehaviour
{
	public tk2dTextMesh iapItem1;
	public tk2dTextMesh iapItem2;
	public tk2dTextMesh iapItem3;
	public tk2dTextMesh iapItem4;

	public tk2dTextMesh moneyItem1;
	public tk2dTextMesh moneyItem2;
	public tk2dTextMesh moneyItem3;
	public tk2dTextMesh moneyItem4;

	void Start()
	{
		// Indexes 0 to 3 are read directly, so the iap list must hold at least four entries or
		// this throws.
		iapItem1.text = Definations.instance.iapList[0].coin.ToString();
		// Commit rebuilds the mesh so the new text actually appears.
		iapItem1.Commit();

		iapItem2.text = Definations.instance.iapList[1].coin.ToString();
		iapItem2.Commit();

		iapItem3.text = Definations.instance.iapList[2].coin.ToString();
		iapItem3.Commit();

		iapItem4.text = Definations.instance.iapList[3].coin.ToString();
		iapItem4.Commit();

		moneyItem1.text = Definations.instance.iapList[0].money.ToString();
		moneyItem1.Commit();
		
		moneyItem2.text = Definations.instance.iapList[1].money.ToString();
		moneyItem2.Commit();
		
		moneyItem3.text = Definations.instance.iapList[2].money.ToString();
		moneyItem3.Commit();
		
		moneyItem4.text = Definations.instance.iapList[3].money.ToString();
		moneyItem4.Commit();

		string[] s = {"com.zaltedex.coin1","com.zaltedex.coin2","com.zaltedex.coin3","com.zaltedex.coin4"};
		
		GoogleIAB.queryInventory(s);

		// The mask stays up until it is hidden; in this dialog only back hides it.
		LoadingMask.instance.show();
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void back()
	{
		LoadingMask.instance.hide();
		GameObject.Destroy(this.gameObject);
	}

	void purchaseItem(string productID,int quantity)
	{
		GoogleIAB.purchaseProduct(productID);
		LoadingMask.instance.show();
	}

	void buy1()
	{
		purchaseItem("com.zaltedex.coin1",1);
	}

	void buy2()
	{
		purchaseItem("com.zaltedex.coin2",1);
	}

	void buy3()
	{
		purchaseItem("com.zaltedex.coin3",1);
	}

	void buy4()
	{
		purchaseItem("com.zaltedex.coin4",1);
	}
}
