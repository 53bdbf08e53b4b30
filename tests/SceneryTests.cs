using System.IO;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
	/// <summary>
	/// The lights must agree with the rain: sun off and rain light on exactly when it rains.
	/// </summary>
	private static bool Raining()
	{
		WeatherController weather = Find<WeatherController>();
		bool rain = Field<GameObject>(weather, "_heavyRain").activeSelf;
		Assert.NotEqual(Field<GameObject>(weather, "_sunnyDirectionalLight").activeSelf, rain);
		Assert.Equal(Field<GameObject>(weather, "_heavyRainDirectionalLight").activeSelf, rain);
		return rain;
	}

	[Fact]
	public void Weather_RainOrSunByModeAndLevel()
	{
		StartGame(7);
		Assert.True(Raining());
		StartGame(2);
		Assert.False(Raining());
		// Survival mode is sunny even on level 7, which rains in the normal mode.
		StartGame(7, GameMode.eSurvival);
		Assert.False(Raining());
		// In random mode the weather is not fixed, so only the agreement of the lights is checked.
		StartGame(7, GameMode.eRandom);
		Raining();
	}

	[Fact]
	public void Skin_RenderersTakeTheCurrentSkinButTheListedOnes()
	{
		StartGame(1);
		Host.Step(Frame);
		// The model's material is named after the current skin, while the weapon and arm sprite
		// keep their own instanced materials.
		Assert.Equal("usa", Named("model").renderer.material.name);
		Assert.Equal("amun (Instance)", Named("weapon").renderer.material.name);
		Assert.Equal("atlas0 material (Instance)", Named("arm1Sprite").renderer.material.name);

		// Changing the skin applies at once, without a frame step.
		PlayerInfo.instance.currentSkin = SkinType.eBint;
		Assert.Equal("bint", Named("model").renderer.material.name);
		Assert.Equal("amun (Instance)", Named("weapon").renderer.material.name);
	}

	[Fact]
	public void Scenery_TreesSwaySeagullsFlyAndExplosionsGoOff()
	{
		StartGame(1);
		Seconds(1f);
		StartGame(1);
		// Output is captured after the restart, so the final check sees any coroutine that failed
		// to start in the rebuilt scene.
		StringWriter log = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		Transform tree = Named("tree").transform;
		Quaternion still = tree.rotation;
		GameObject explosion = Field<GameObject>(Find<RandomExplosions>(), "_explosionPrefab");
		Assert.False(explosion.activeSelf);
		Seconds(1f);
		Assert.NotEqual(still, tree.rotation);

		// By seven seconds an explosion has gone off within 8 units of the centre on x.
		Seconds(6f);
		Assert.True(explosion.activeSelf);
		Assert.InRange(explosion.transform.localPosition.x, -8f, 8f);
		Transform seagulls = Named("Seagulls").transform;
		// Seagulls fly at height 4 and move 2 units a second along z.
		Assert.Equal(4f, seagulls.position.y);
		float z = seagulls.position.z;
		Seconds(1f);
		Assert.Equal(z + 2f, seagulls.position.z, 1);
		System.Console.SetOut(console);
		Assert.DoesNotContain("couldn't be started", log.ToString());
	}

	[Fact]
	public void Blinking_OnTheTutorialLevelTheHintBlinksUntilStopped()
	{
		StartGame(0);
		Blinking blinking = Find<Blinking>();
		tk2dSprite sprite = Field<tk2dSprite>(blinking, "_sprite");
		float lowest = 1f, highest = 0f;
		// 90 frames is 1.5 s, enough for alpha to drop below 0.05 and rise above 0.95.
		for (int frame = 0; frame < 90; frame++)
		{
			Host.Step(Frame);
			lowest = Mathf.Min(lowest, sprite.color.a);
			highest = Mathf.Max(highest, sprite.color.a);
		}
		Assert.True(lowest < 0.05f && highest > 0.95f);
		// Stopping the blinking restores full alpha on the next frame.
		blinking.IsActive = false;
		Host.Step(Frame);
		Assert.True(sprite.color.a >= 1f);

		// Outside the tutorial level the hint does not blink.
		StartGame(1);
		Seconds(0.5f);
		Assert.Equal(1f, Field<tk2dSprite>(Find<Blinking>(), "_sprite").color.a);
	}

	[Fact]
	public void UICameraFade_TheDimmerFadesOutInAboutASecond()
	{
		StartGame(1);
		tk2dSprite dimmer = Field<tk2dSprite>(Find<UICameraFade>(), "dimmer");
		Assert.True(dimmer.gameObject.activeSelf);
		// Alpha is near 0.5 at half a second, and the dimmer is hidden by 1.1 s.
		Seconds(0.5f);
		Assert.InRange(dimmer.color.a, 0.4f, 0.6f);
		Seconds(0.6f);
		Assert.False(dimmer.gameObject.activeSelf);
	}

	[Fact]
	public void HitText_ThePointsRiseFadeAndGo()
	{
		GameFacade game = StartGame(1);
		game.player.addScore(Player.ScoreType.eDestroyed, 40);
		HitTextController popup = Find<HitTextController>();
		tk2dTextMesh text = popup.GetComponent<tk2dTextMesh>();
		Assert.Equal("40", text.renderedText);
		// The points text is drawn at twice the normal size in x and y.
		Assert.Equal(new Vector3(2f, 2f, 1f), text.renderedScale);
		float y = popup.transform.position.y;
		// After 50 frames the text is half faded and has risen 0.05. It is gone after 102 frames.
		Host.Steps(50, Frame);
		Assert.Equal(0.5f, text.renderedColor.a, 2);
		Assert.Equal(y + 0.05f, popup.transform.position.y, 3);
		Host.Steps(52, Frame);
		// A destroyed Unity object equals null only through the == overload.
		Assert.True(popup == null);
	}

	[Fact]
	public void SmoothFollow_PlacesTheCameraRig()
	{
		StartGame(1);
		Assert.Equal(52f, Camera.main.transform.eulerAngles.x, 3);
		Assert.Equal(6.8f, Camera.main.transform.position.y, 3);
	}

	[Fact]
	public void DebugInfo_ShowsVersionAndFpsAndItsButtonTogglesDebug()
	{
		Scenes.BuildPersistent();
		Seconds(1f);
		Assert.Contains("Ver 1.0.0", Host.GuiText);
		Assert.Contains("60.00 FPS", Host.GuiText);
		Assert.Contains("Enable GameDebug", Host.GuiText);

		// Mouse y counts from the bottom, so 720 - 140 is 140 pixels below the top of the 720-high
		// screen.
		Host.SetMouse(new Vector2(200f, 720f - 140f), true);
		Host.Step(Frame);
		Assert.True(GameConstants.IsDebug);
		Host.SetMouse(new Vector2(200f, 720f - 140f), false);
		Host.Step(Frame);
		Assert.Contains("Disable GameDebug", Host.GuiText);

		// A second DebugInfo must not stay alongside the first.
		new GameObject("second").AddComponent<DebugInfo>();
		Host.Step(Frame);
		Assert.Single(Object.FindObjectsOfType(typeof(DebugInfo)));
	}

	[Fact]
	public void ImportTk2dAnimation_PutsAtlasSpritesOnTheBonesAndLoopsTheWalk()
	{
		// Registering the collection at this path makes the importer use it. "arm1" is index 2.
		tk2dSpriteCollectionData sapper = new tk2dSpriteCollectionData();
		sapper.spriteNames = new[] { "leg3", "body2", "arm1" };
		Host.RegisterAsset("Atlasses/SapperData/data", sapper);
		StartGame(1);
		GameObject arm = Named("arm1Sprite");
		tk2dSprite sprite = arm.GetComponent<tk2dSprite>();
		Assert.Same(sapper, sprite.Collection);
		Assert.Equal(2, sprite.spriteId);
		// Negative x scale mirrors the sprite.
		Assert.Equal(-1f, sprite.scale.x);
		Assert.Equal("arm1_png", arm.transform.parent.name);
		// The arm sprite sits 0.0005 from its bone, and leg3 sits three times as far from its
		// bone.
		Assert.Equal(0.0005f, Vector3.Distance(arm.transform.position, arm.transform.parent.position), 5);
		Assert.Equal(3 * 0.0005f, Vector3.Distance(Named("leg3Sprite").transform.position, Named("leg3_png").transform.position), 5);
		Animation walk = Named("rig").GetComponent<Animation>();
		Seconds(2.5f);
		Assert.True(walk.IsPlaying("walk"));
	}

	[Fact]
	public void MoreGames_TheRareButtonIsHidden()
	{
		Scenes.BuildPersistent();
		Host.Step(Frame);
		Application.LoadLevel("Menu");
		Host.Step(Frame);
		// The rare button is hidden while the subscribe button stays shown.
		Assert.False(Field<tk2dButton>(Find<MoreGames>(), "buttonRare").gameObject.activeSelf);
		Assert.True(Field<tk2dButton>(Find<MoreGames>(), "buttonSubscribe").gameObject.activeSelf);
	}
}
