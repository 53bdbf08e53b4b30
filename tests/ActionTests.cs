using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ActionTests : GameTest
{
	private readonly ActionController controller = new ActionController();
	private readonly GameObject target;

	public ActionTests()
	{
		target = Animated("target");
	}

	/// <summary>
	/// Both clips last half a second and nothing plays on its own, so only the actions under test
	/// start animations.
	/// </summary>
	private static GameObject Animated(string name)
	{
		GameObject animated = new GameObject(name);
		Animation animation = animated.AddComponent<Animation>();
		animation.playAutomatically = false;
		animation.AddClip(new AnimationClip("a", 0.5f), "a");
		animation.AddClip(new AnimationClip("b", 0.5f), "b");
		return animated;
	}

	/// <summary>
	/// Each frame advances the host before the controller updates, the same order as in the game.
	/// </summary>
	private void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Host.Step(Frame);
			controller.update();
		}
	}

	private static AnimationAction Tagged(string clip, int tag)
	{
		AnimationAction action = new AnimationAction(clip);
		action.tag = tag;
		return action;
	}

	[Fact]
	public void Actions_ASequencePlaysItsAnimationsInTurnThenEnds()
	{
		AnimationAction first = Tagged("a", 1);
		Sequence sequence = new Sequence(first, Tagged("b", 2));
		controller.runAction(sequence, target);
		Assert.True(target.animation.IsPlaying("a"));

		// At 60 frames a second, 10 frames is about 0.17 s, still inside "a". 35 frames is about
		// 0.58 s, into "b". 65 frames is past both clips.
		Frames(10);
		Assert.Same(first, controller.getActionByTag(1, target));
		Assert.False(target.animation.IsPlaying("b"));
		Frames(25);
		Assert.True(target.animation.IsPlaying("b"));
		Frames(30);
		Assert.True(sequence.isDone());
		// A finished sequence no longer holds its children, so looking up a child's tag gives
		// null.
		Assert.Null(controller.getActionByTag(2, target));

		Sequence running = new Sequence(Tagged("a", 3), Tagged("b", 4));
		running.tag = 5;
		controller.runAction(running, target);
		Frames(1);
		controller.stopActionsByTag(5, target);
		Assert.False(target.animation.IsPlaying("a"));
		controller.runAction(new Sequence(Tagged("a", 6), Tagged("b", 7)), target);
		Frames(1);
		controller.removeAllActionsFromTarget(target);
		Frames(1);
		Assert.False(target.animation.IsPlaying("a"));
		controller.runAction(Tagged("a", 8), target);
		Frames(1);
		// A new action run right after removing everything on the target must survive the next
		// update.
		controller.removeAllActionsFromTarget(target);
		controller.runAction(Tagged("b", 9), target);
		Frames(1);
		Assert.NotNull(controller.getActionByTag(9, target));

		GameObject fresh = Animated("fresh");
		Action instant = new Action();
		instant.tag = 2;
		controller.runAction(Tagged("a", 1), fresh);
		// The instant action ends and is dropped in its first update, while the animation action
		// beside it keeps running until its clip is over.
		controller.runAction(instant, fresh);
		Frames(1);
		Assert.NotNull(controller.getActionByTag(1, fresh));
		Assert.Null(controller.getActionByTag(2, fresh));
		Frames(30);
		Assert.Null(controller.getActionByTag(1, fresh));
		Assert.False(fresh.animation.IsPlaying("a"));
	}

	[Fact]
	public void Actions_StopRemoveAndDeallocEndTheirAnimations()
	{
		AnimationAction a = Tagged("a", 1);
		controller.runAction(a, target);
		Frames(1);
		controller.removeActionByTag(1, target);
		Assert.False(target.animation.IsPlaying("a"));
		Assert.True(a.isDeallocated);

		AnimationAction b = Tagged("b", 2);
		controller.runAction(b, target);
		// Stopping works even before the first update has run the action.
		controller.stopActionsByTag(2, target);
		Assert.False(target.animation.IsPlaying("b"));
		Assert.Null(controller.getActionByTag(2, target));

		Action plain = new Action();
		controller.runAction(plain, target);
		controller.removeAction(plain);
		Assert.Null(plain.target);

		controller.runAction(Tagged("a", 3), target);
		controller.removeAllActionsFromTarget(target);
		Frames(1);
		// Once the target has no actions and an update has passed, the controller forgets it, so a
		// tag lookup throws rather than returning null.
		Assert.Throws<KeyNotFoundException>(() => controller.getActionByTag(3, target));
	}
}
