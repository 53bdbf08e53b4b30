/*
 * Exposes the scene's bonus popup through a static Instance set in Awake.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static UIManager Instance;

	public BonusPopup BonusPopup;

	private void Awake()
	{
		Instance = this;
	}
}
