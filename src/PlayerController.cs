using UnityEngine;

public class PlayerState
{
	protected PlayerController controller;

	public PlayerState(PlayerController controller)
	{
		this.controller = controller;
	}
}

public class DeadState : PlayerState
{
	public DeadState(PlayerController controller) : base(controller)
	{
	}
}

public class FatalDeathState : PlayerState
{
	public FatalDeathState(PlayerController controller) : base(controller)
	{
	}
}

/// <summary>
/// Moves the sapper over the field and reports his row, his deaths and the end of the level.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public Cell cell;
	public bool isPlane;
	public PlayerState state;
	/// <summary>
	/// The frame whose tap has been taken, by a cell or a bonus icon.
	/// </summary>
	public int tapFrame;

	public event System.Action<int> changePlayerRow;
	public event System.Action OnStateChangedToDeath;
	public event System.Action OnStateChangedToFatalDeath;

	private bool redrawIcons;

	public void moveTo(Cell newCell)
	{
		if (state is FatalDeathState)
		{
			return;
		}
		bool isNewRow = cell == null || cell.GlobalRow != newCell.GlobalRow;
		cell = newCell;
		transform.position = newCell.transform.position + Vector3.up * 0.5f;
		if (isNewRow && changePlayerRow != null)
		{
			changePlayerRow(newCell.GlobalRow);
		}
		if (newCell.GlobalRow == GameFacade.instance.field.length - 1)
		{
			GameFacade.instance.showWin();
		}
	}

	/// <summary>
	/// Hit points left give a death the player gets up from; none give the fatal one, which is final.
	/// </summary>
	public void hit(int damage)
	{
		if (state is FatalDeathState)
		{
			return;
		}
		Player player = GameFacade.instance.player;
		player.hit(damage, Player.HitType.eOther);
		if (player.currentHp > 0)
		{
			changeState(new DeadState(this), false);
		}
		else
		{
			changeState(new FatalDeathState(this), true);
		}
	}

	/// <summary>
	/// A fatal death ends the level, once: the campaign spends a life, survival records its score.
	/// </summary>
	public void changeState(PlayerState newState, bool isFatal)
	{
		if (state is FatalDeathState)
		{
			return;
		}
		state = newState;
		if (!isFatal)
		{
			if (OnStateChangedToDeath != null) OnStateChangedToDeath();
			return;
		}

		if (OnStateChangedToFatalDeath != null) OnStateChangedToFatalDeath();
		PlayerInfo info = PlayerInfo.instance;
		if (info.gameMode == GameMode.eCampaign && info.globalHp > 0)
		{
			info.globalHp--;
		}
		else if (info.gameMode == GameMode.eSurvival)
		{
			info.prevSurviveScore = info.surviveScore;
			info.surviveScore = System.Math.Max(info.surviveScore, GameFacade.instance.player.getTotalScore());
		}
		info.Save();
		GameFacade.instance.showGameOver();
	}

	/// <summary>
	/// The icons are redrawn on the next frame, once the bonus in use has been taken away.
	/// </summary>
	public void redrawIconsAtSameCell()
	{
		redrawIcons = true;
	}

	private void Update()
	{
		if (redrawIcons)
		{
			redrawIcons = false;
			GameFacade.instance.field.createBonusIcons(cell, false);
			GameFacade.instance.field.createBonusIcons(cell, true);
		}
	}
}
