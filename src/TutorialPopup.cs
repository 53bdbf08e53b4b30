/*
 * Opens the popup only the first time each tutorial type is asked for, setting its PlayerPrefs
 * flag before opening so every later call returns early.
 */
using UnityEngine;

/// <summary>
/// Shows each tutorial once ever.
/// </summary>
public class TutorialPopup : MonoBehaviour
{
	public static TutorialPopup instance;

	[SerializeField] private GameObject popup;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void showPopup(TutorialType type)
	{
		if (PlayerPrefs.GetInt("tutorial" + type, 0) == 1)
		{
			return;
		}
		PlayerPrefs.SetInt("tutorial" + type, 1);
		popup.SetActive(true);
	}
}
