using UnityEngine;

/// <summary>
/// Offers a bonus to the player.
/// </summary>
public class BonusPopup : MonoBehaviour
{
	public BaseBonus bonus;

	public void Show(BaseBonus bonus)
	{
		this.bonus = bonus;
		gameObject.SetActive(true);
	}
}
