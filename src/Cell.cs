using UnityEngine;

public class Cell : TouchBehaviour
{
	public int GlobalRow;
	public int column;

	/// <summary>
	/// A tap moves the player here from a neighbouring cell, unless the finger is dragging the view.
	/// </summary>
	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && !GameFacade.instance.model.isDrag && isTouch)
		{
			PlayerController playerController = GameFacade.instance.playerController;
			if (System.Math.Abs(playerController.cell.GlobalRow - GlobalRow) <= 1 && System.Math.Abs(playerController.cell.column - column) <= 1)
			{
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
