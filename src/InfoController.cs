/*
 * Links the info screen's super-shop button to the menu controller and closes the waiting overlay
 * when an Amazon purchase fails or is cancelled. The purchase handlers are added in OnEnable and
 * removed in OnDisable, so they run only while this component is active.
 */
using UnityEngine;

public class InfoController : MonoBehaviour {

	[SerializeField] tk2dButton openSuperShop;
	 
	// Use this for initialization
	void Start () {	
		if(openSuperShop != null)
		{
			 openSuperShop.ButtonPressedEvent += delegate(tk2dButton a)
			 {
				UiMenuController.instance.openSuperShop();
			};
		}
	}
	
	private static tk2dButton.ButtonHandlerDelegate hk;
	
	void OnEnable () {
		AmazonIAPManager.purchaseFailedEvent += purchaseFailed;
		AmazonIAPManager.purchaseCancelledEvent += purchaseCancelled;
	}
	
	void OnDisable () {
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailed;
		AmazonIAPManager.purchaseCancelledEvent -= purchaseCancelled;
	}
	
	void purchaseFailed(string error)
	{
		Debug.Log("PURCHASE ERROR !!!! : "+error);
		UiBuilder.instance.OffWaitBack();
	}
	
	void purchaseCancelled(string error)
	{			
		UiBuilder.instance.OffWaitBack();
	}
}
