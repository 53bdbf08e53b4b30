/// <summary>
/// Holds drag and zoom flags; pause relays pause changes to listeners, if any.
/// </summary>
public class GameModel
{
	public event System.Action<bool> pauseEvent;

	public bool isZooming;
	public bool isDrag;

	public void pause(bool isPaused)
	{
		if (pauseEvent != null)
		{
			pauseEvent(isPaused);
		}
	}
}
