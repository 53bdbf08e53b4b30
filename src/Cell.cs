using UnityEngine;

public class Cell : TouchBehaviour
{
	public int GlobalRow;
	public int column;

	/// <summary>
	/// A tap moves the player here from a neighbouring cell, unless the finger is dragging the view.
	/// It runs after the bonus icons' Update, and a tap moves him one step: the first cell or icon
	/// that takes it marks its frame, and the other cells under the finger leave it.
	/// </summary>
	private void LateUpdate()
	{
		PlayerController playerController = GameFacade.instance.playerController;
		if (Input.GetMouseButtonDown(0) && !GameFacade.instance.model.isDrag && playerController.tapFrame != Time.frameCount && isTouch)
		{
			if (playerController.cell != this && System.Math.Abs(playerController.cell.GlobalRow - GlobalRow) <= 1 && System.Math.Abs(playerController.cell.column - column) <= 1)
			{
				playerController.tapFrame = Time.frameCount;
				playerController.moveTo(this);
			}
		}
	}

	/// <summary>
	/// A blast on this cell hits the player standing on it.
	/// </summary>
	public virtual void Interact()
	{
		PlayerController playerController = GameFacade.instance.playerController;
		if (playerController.cell == this)
		{
			playerController.hit(1);
		}
	}
}
