using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the host's part (Unity's and the player's finger's), no more. It loads the
/// game scene for the saved level and taps the cell ahead of the sapper twice a second until the
/// level ends or twenty seconds have passed.
/// </summary>
public static class Program
{
	public const float Frame = 1f / 60f;

	public static int Main()
	{
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");
		Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Scenes.BuildPersistent();
		Host.Step(Frame);
		Console.WriteLine("Config: " + LevelsInfo.instance.levels.Count + " levels, bunker wait " + GameOptionInfo.instance.bunkerWaitTime + " s");

		Application.LoadLevel("Game2");
		Host.Step(Frame);
		GameFacade game = GameFacade.instance;
		Console.WriteLine("Level " + (PlayerInfo.instance.currentLevel + 1) + ": " + game.field.length + " rows of " + game.field.width + " cells, plane: " + game.field.isPlane);
		game.playerController.changePlayerRow += row => Console.WriteLine("The sapper reaches row " + row);

		for (int frame = 0; frame < 20 * 60; frame++)
		{
			Cell cell = game.playerController.cell;
			bool tap = frame % 30 == 0 && cell.GlobalRow + 1 < game.field.length;
			Vector3 screen = tap ? Camera.main.WorldToScreenPoint(game.getCellTransform(cell.GlobalRow + 1, cell.column).position) : Input.mousePosition;
			Host.SetMouse(screen, tap);
			Host.Step(Frame);
			if (game.playerController.state is FatalDeathState || IsWon())
			{
				break;
			}
		}
		Host.Steps(30, Frame);
		Console.WriteLine(IsWon() ? "Level won, score " + game.player.getTotalScore() : "The level ends with the sapper on row " + game.playerController.cell.GlobalRow + ", hp " + game.player.currentHp);
		return 0;
	}

	private static bool IsWon()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(WinView)).Length > 0;
	}
}
