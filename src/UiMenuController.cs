using UnityEngine;

/// <summary>
/// The menu: opens the panel that the game scene asked for when it loaded the menu.
/// </summary>
public class UiMenuController : MonoBehaviour
{
	public static UiMenuController instance;

	[SerializeField] private GameObject superShop;
	[SerializeField] private GameObject shop;
	[SerializeField] private GameObject inventory;
	[SerializeField] private GameObject map;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		PlayerInfo info = PlayerInfo.instance;
		shop.SetActive(info.isShop);
		inventory.SetActive(info.isInventory);
		map.SetActive(info.isMap);
		info.isShop = false;
		info.isInventory = false;
		info.isMap = false;
	}

	public void openSuperShop()
	{
		superShop.SetActive(true);
	}
}
