using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void Config_PlistLoaderCopiesAndParsesTheBundledConfig()
	{
		Scenes.BuildPersistent();
		Host.Step(Frame);

		// The loader copies the bundled config into persistentDataPath before parsing it.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "config.plist")));
		Assert.Equal(4f, GameOptionInfo.instance.bunkerWaitTime);
		Assert.Equal(30, LevelsInfo.instance.levels.Count);
		LevelInfo first = LevelsInfo.instance.levels[0];
		Assert.Equal(10, first.length);
		Assert.Equal(5, first.width);
		AirplaneOptionInfo zone = Assert.IsType<AirplaneOptionInfo>(Assert.Single(first.options));
		Assert.Equal(3, zone.begin);
		Assert.Equal(7, zone.end);
		Assert.Empty(LevelsInfo.instance.levels[1].options);
		// Only the first of the 30 levels starts open. Index 30 is past the end and gives null.
		Assert.Equal(30, PlayerInfo.instance.levels.Count);
		Assert.Equal(LevelState.eOpen, PlayerInfo.instance.GetLevel(0).state);
		Assert.Equal(LevelState.eClosed, PlayerInfo.instance.GetLevel(1).state);
		Assert.Null(PlayerInfo.instance.GetLevel(30));
	}

	[Fact]
	public void LevelStart_GameFacadeBuildsTheFieldPlacesThePlayerAndArmsThePlane()
	{
		GameFacade game = StartGame(3);

		Assert.Equal(12, game.field.length);
		Assert.Equal(5, game.field.width);
		// Level 3 is 12 rows by 5 columns. The player starts on row 0 in the middle column, half a
		// unit above the cell.
		Assert.Equal("cell", game.getCellTransform(11, 4).gameObject.tag);
		Assert.Equal(0, game.playerController.cell.GlobalRow);
		Assert.Equal(2, game.playerController.cell.column);
		Assert.Equal(game.getCellTransform(0, 2).position + Vector3.up * 0.5f, game.playerController.transform.position);
		Assert.True(game.field.isPlane);
		Assert.Single(Field<List<AirplaneOptionInfo>>(Find<PlaneController>(), "planes"));

		// Level 1 has no airplane option, so the field has no plane.
		StartGame(1);
		Assert.False(GameFacade.instance.field.isPlane);
	}

	[Fact]
	public void LevelStart_MinesFollowTheDifficultyAndSpareTheFirstAndLastRows()
	{
		StartGame(29);
		Field field = GameFacade.instance.field;
		int mines = 0;
		for (int row = 0; row < field.length; row++)
		{
			for (int column = 0; column < field.width; column++)
			{
				bool isMine = field.cells[row, column] is MineCell;
				// The first and last rows never hold mines, so at most (length - 2) × width cells
				// can. The upper bound requires at least one of them to stay free.
				Assert.False(isMine && (row == 0 || row == field.length - 1));
				mines += isMine ? 1 : 0;
			}
		}
		Assert.InRange(mines, 1, (field.length - 2) * field.width - 1);
	}

	[Fact]
	public void Moving_TapsWalkTheSapperRowByRowToTheWin()
	{
		GameFacade game = StartGame(1);
		List<int> rows = new List<int>();
		game.playerController.changePlayerRow += rows.Add;

		// A tap midway between rows 1 and 2 moves only to row 1: one row per tap.
		Tap((game.getCellTransform(1, 1).position + game.getCellTransform(2, 1).position) * 0.5f);
		Assert.Equal(1, game.playerController.cell.GlobalRow);
		Assert.Equal(1, game.playerController.cell.column);
		// A sideways tap changes the column without raising changePlayerRow. A tap three rows
		// ahead is ignored.
		TapCell(1, 2);
		TapCell(4, 2);
		Assert.Equal(new List<int> { 1 }, rows);
		Assert.Equal(2, game.playerController.cell.column);

		for (int row = 2; row < game.field.length; row++)
		{
			TapCell(row, 2);
		}
		// Reaching the last row shows the win view and fills the line progress.
		Assert.Equal(game.field.length - 1, rows[rows.Count - 1]);
		Assert.True(Find<WinView>().gameObject.activeInHierarchy);
		Assert.Equal(game.field.length - 1, UIGamePanel.Instance.LineProgress);
	}

	[Fact]
	public void Moving_DragsAndTheDeadDoNotWalk()
	{
		GameFacade game = StartGame(1);
		// A tap during a drag must not walk the player.
		game.model.isDrag = true;
		TapCell(1, 2);
		Assert.Equal(0, game.playerController.cell.GlobalRow);

		game.model.isDrag = false;
		// A hit of 3 kills, and the dead must not walk.
		game.playerController.hit(3);
		TapCell(1, 2);
		Assert.Equal(0, game.playerController.cell.GlobalRow);
	}
}
