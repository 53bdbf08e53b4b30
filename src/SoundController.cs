using UnityEngine;

/// <summary>
/// Plays the game's sounds by name; this build has no audio device, so it logs them.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController instance;

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void playSound(string name, bool loop)
	{
		Debug.Log("Sound: " + name + (loop ? " (loop)" : ""));
	}
}
