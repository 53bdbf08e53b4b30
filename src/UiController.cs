/*
 * Keeps a static Instance that survives scene loads and hands each achievement to its popup view.
 */
using UnityEngine;

public class UiController : MonoBehaviour
{
	public static UiController Instance;

	[SerializeField] private AchievementPopupView achievementPopup;

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAchievementPopup(Achievement achievement)
	{
		achievementPopup.Show(achievement);
	}
}
