using UnityEngine;

public class SplashController : MonoBehaviour
{
	/// <summary>
	/// Empty for English; otherwise the name of the strings file under Resources/Localization.
	/// </summary>
	public static string _language = string.Empty;
}
