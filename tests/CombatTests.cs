using System;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// Checks before every frame and once more at the end, stepping at most seconds × 60 frames
	/// (0.5 s is 30 frames).
	/// </summary>
	private static bool StepUntil(Func<bool> condition, float seconds)
	{
		for (int frame = 0; frame < seconds * 60f; frame++)
		{
			if (condition())
			{
				return true;
			}
			Host.Step(Frame);
		}
		return condition();
	}

	[Fact]
	public void Bonus_TouchingTheIconUsesTheNipper()
	{
		GameFacade game = StartGame(1);
		game.player.bonuses.Add(new NipperBonus());
		game.player.bonuses.Add(new GlobalHpBonus());
		game.field.createBonusIcons(game.playerController.cell, true);
		Host.Step(Frame);
		BonusIcon[] icons = Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(BonusIcon)), o => (BonusIcon)o);
		Assert.Equal(2, icons.Length);
		BonusIcon nipper = Array.Find(icons, icon => icon.bonus is NipperBonus);

		// Tapping the nipper icon uses only that bonus, leaves the player on row 0, scores 50 as
		// eFirstAchiev and removes only its icon.
		Tap(nipper.transform.position);
		Host.Step(Frame);
		Assert.Equal(0, game.playerController.cell.GlobalRow);

		Assert.IsType<GlobalHpBonus>(Assert.Single(game.player.bonuses));
		Assert.Equal(50, game.player.getScore(Player.ScoreType.eFirstAchiev));
		Assert.IsType<GlobalHpBonus>(Assert.Single(Array.ConvertAll(UnityEngine.Object.FindObjectsOfType(typeof(BonusIcon)), o => ((BonusIcon)o).bonus)));

		// Passing false removes all bonus icons.
		game.field.createBonusIcons(game.playerController.cell, false);
		Host.Step(Frame);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(BonusIcon)));
	}

	[Fact]
	public void Bunker_ThrowsAtThePlayersCellAndPauseFreezesTheGrenade()
	{
		GameFacade game = StartGame(1);
		int deaths = 0, fatal = 0;
		game.playerController.OnStateChangedToDeath += () => deaths++;
		game.playerController.OnStateChangedToFatalDeath += () => fatal++;
		// These taps walk the player up column 1 to row 3, where the bunker throws. A thrown
		// grenade stops being kinematic.
		TapCell(1, 1);
		TapCell(2, 1);
		TapCell(3, 1);
		Rigidbody grenade = Find<GrenadeControllerBunker>().rigidbody;
		Assert.True(StepUntil(() => !grenade.isKinematic, 0.5f));

		Seconds(0.2f);
		// While paused, the grenade must not move or do damage for six seconds.
		Host.Pause(true);
		Vector3 frozen = grenade.transform.position;
		Seconds(6f);
		Assert.Equal(frozen, grenade.transform.position);
		Assert.Equal(3, game.player.currentHp);
		Host.Pause(false);

		Assert.True(StepUntil(() => game.player.currentHp == 2, 2f));
		Assert.Equal(1, deaths);
		// After the hit, the grenade is kinematic again and back at the bunker, ready for the next
		// throw.
		Assert.True(grenade.isKinematic);
		Assert.Equal(Find<BunkerController>().transform.position, grenade.transform.position);
		// A pause between throws must not stop the next throw from hitting.
		Host.Pause(true);
		Seconds(1f);
		Host.Pause(false);
		TapCell(3, 0);
		Assert.True(StepUntil(() => game.player.currentHp == 1, 5f));

		// While the player stands on row 4, column 2, eight seconds pass without a hit.
		TapCell(4, 1);
		TapCell(4, 2);
		Seconds(8f);
		Assert.Equal(1, game.player.currentHp);

		TapCell(4, 1);
		Assert.True(StepUntil(() => fatal == 1, 1f));
		// Counts the camera's "dummy" pivots. A repeated fatal death would add another, so the
		// count must stay the same.
		Func<int> dummies = () => Array.FindAll(UnityEngine.Object.FindObjectsOfType(typeof(Transform)), t => t.name == "dummy").Length;
		int orbits = dummies();
		Seconds(10f);
		Assert.Equal(1, fatal);
		Assert.Equal(0, game.player.currentHp);
		Assert.Equal(2, PlayerInfo.instance.globalHp);
		Assert.Equal(orbits, dummies());
	}

	[Fact]
	public void Plane_InAZoneRowItMarksFliesInAndBombsThePlayer()
	{
		GameFacade game = StartGame(0);
		PlaneController plane = Find<PlaneController>();
		TapCell(1, 2);
		Seconds(5f);
		// Before the zone row is reached, the plane stays parked at (100, 100, 100).
		Assert.Equal(new Vector3(100f, 100f, 100f), plane.transform.position);

		TapCell(2, 2);
		Assert.True(StepUntil(() => game.playerController.isPlane, 4.1f));
		GameObject target = Named("target");
		Assert.NotNull(target);
		Assert.True(plane.transform.position.x > 4f);
		Assert.True(StepUntil(() => game.player.currentHp == 2, 4f));
		// A destroyed Unity object compares equal to null only through the == overload, so
		// Assert.Null would not see it.
		Assert.True(target == null);
		Assert.NotNull(Named("bigExplosion"));
	}

	[Fact]
	public void Plane_MissesCountTowardsAnAchievementAndAKnockOutScores()
	{
		GameFacade game = StartGame(0);
		PlaneController plane = Find<PlaneController>();
		TapCell(1, 2);
		TapCell(2, 2);
		Assert.True(StepUntil(() => game.playerController.isPlane, 4.1f));
		// Moving on every row while the plane flies in makes its bombs miss. This scores 50 as
		// eFirstAchiev and costs no hit point.
		for (int row = 3; row <= 5; row++)
		{
			TapCell(row, 2);
		}
		Assert.True(StepUntil(() => game.player.getScore(Player.ScoreType.eFirstAchiev) == 50, 4f));
		Assert.Equal(3, game.player.currentHp);

		// Forcing knock-out scores 30 as eDestroyed, turns the smoke on and sends the plane away
		// within one frame.
		plane.changeState(PlaneController.PlaneState.eKnockOut);
		Host.Step(Frame);
		Assert.Equal(30, game.player.getScore(Player.ScoreType.eDestroyed));
		Assert.True(Field<GameObject>(plane, "smoke").activeSelf);
		Assert.Equal(PlaneController.PlaneState.eMoveAway, Field<PlaneController.PlaneState>(plane, "currentState"));
	}

	[Fact]
	public void Plane_ABombOnThePlayerWithOneHitPointLeftIsFatal()
	{
		GameFacade game = StartGame(0);
		game.player.currentHp = 1;
		int fatal = 0;
		game.playerController.OnStateChangedToFatalDeath += () => fatal++;
		TapCell(1, 2);
		TapCell(2, 2);
		Assert.True(StepUntil(() => fatal == 1, 8f));
		Assert.IsType<FatalDeathState>(game.playerController.state);
		Assert.True(Find<GameOverView>().gameObject.activeSelf);
		// Twenty more seconds must bring no second fatal death and no second loss of global hit
		// points.
		Seconds(20f);
		Assert.Equal(1, fatal);
		Assert.Equal(2, PlayerInfo.instance.globalHp);
	}
}
