using UnityEngine;

/// <summary>
/// The wait overlay shown while a scene loads or a purchase runs.
/// </summary>
public class UiBuilder : MonoBehaviour
{
	public static UiBuilder instance;

	[SerializeField] private GameObject waitBack;

	private void Awake()
	{
		instance = this;
	}

	public void OnWaitBack(string cameraName)
	{
		waitBack.SetActive(true);
	}

	public void OffWaitBack()
	{
		waitBack.SetActive(false);
	}
}
