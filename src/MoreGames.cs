using UnityEngine;

public class MoreGames : MonoBehaviour {

	[SerializeField]
	private tk2dButton buttonMoreGames;
	
	[SerializeField]
	private tk2dButton buttonSubscribe;
	[SerializeField]
	private tk2dButton buttonRare;

	// Use this for initialization
	void Start () {
		buttonRare.gameObject.SetActive(false);
#if !(UNITY_IOS || UNITY_ANDROID)
		return;
#endif
		buttonMoreGames.ButtonPressedEvent += ((tk2dButton a) => 
		{
		});
		buttonSubscribe.ButtonPressedEvent += ((tk2dButton a) => 
		{
		});
	}
}
