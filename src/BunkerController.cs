/*
 * Makes a bunker lob a grenade at the player's cell while the player is inside its trigger and has
 * a cell, then wait a configured delay before the next shot. The state goes from ePaused to eAtack
 * when the player enters, from eAtack to eWait after firing, from eWait back to eAtack when the
 * timer runs out, and to ePaused when the player leaves. Game pause events save the state and
 * restore it afterwards.
 */
using UnityEngine;

public class BunkerController : MonoBehaviour
{
    public enum BunkerState
    {
        ePaused,
        eWait,
        eAtack
    }

    private GrenadeControllerBunker grenadeController;

	/// <summary>
	/// The default value of the enum is its first member, ePaused.
	/// </summary>
	private BunkerState currentState = new BunkerState ();
	private BunkerState savedState = new BunkerState ();

    private float timer;

    private void Start()
    {
        currentState = BunkerState.ePaused;
        grenadeController = GrenadeFactory.instance.createBunkerGrenade(transform);
        GameFacade.instance.model.pauseEvent += OnPause;	
    }
	private void OnPause(bool isPaused)
	{
		if (isPaused)
		{
			savedState = currentState;
			currentState = BunkerState.ePaused;
		}
		else
		{
			currentState = savedState;
			// Resetting the saved state means a second unpause with no pause in between leaves the
			// bunker idle.
			savedState = BunkerState.ePaused;
		}
	}
    private void OnTriggerEnter(Collider other)
    {
        // A current cell is required because the grenade is aimed at that cell's position.
        if (other.tag == "Player" && GameFacade.instance.playerController.cell != null)
        {
            currentState = BunkerState.eAtack;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            currentState = BunkerState.ePaused;
        }
    }

	void Update () 
	{
		switch(currentState)
		{
		    case BunkerState.eWait:
                timerCounter();
                if (timer <= 0)
                {
                    currentState = BunkerState.eAtack;
                }
                break;
		    // This fires in the same frame the state is entered, so the first shot comes right
		    // after the player enters the trigger.
		    case BunkerState.eAtack:
                SoundController.instance.playSound("BunkerShot", false);
                // Clearing isHit lets the reused grenade explode again on its next contact with a
                // cell.
                grenadeController.isHit = false;
                grenadeController.launch(transform.position, GameFacade.instance.playerController.cell);
                // Only the eWait branch counts this down, so a bunker that is paused or idle keeps
                // its remaining time.
                timer = GameOptionInfo.instance.bunkerWaitTime;
                currentState = BunkerState.eWait;
                break;
		    case BunkerState.ePaused:
                break;
		}
	}
    private void timerCounter()
    {
        timer -= Time.deltaTime;
    }
    private void OnDestroy()
    {
        // The handler is unsubscribed only if the facade still exists.
        if (GameFacade.instance != null)
        {
            GameFacade.instance.model.pauseEvent -= OnPause;
        }
    }
}
