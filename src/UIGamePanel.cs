using UnityEngine;

/// <summary>
/// The in-game panel; LineProgress is the furthest row the player reached.
/// </summary>
public class UIGamePanel : MonoBehaviour
{
	public static UIGamePanel Instance;

	public int LineProgress;

	private void Awake()
	{
		Instance = this;
	}

	private void Start()
	{
		GameFacade.instance.playerController.changePlayerRow += OnPlayerRowChanged;
	}

	private void OnPlayerRowChanged(int row)
	{
		LineProgress = System.Math.Max(LineProgress, row);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
