/*
 * Plays a named legacy animation on the target and reports done once its normalized time passes
 * 0.95.
 */
using UnityEngine;

public class AnimationAction : Action
{
	private string _name;

	public AnimationAction (string name)
	{
		_name = name;
	}

	public override void dealloc()
	{
		// This must run before base.dealloc, which clears the target.
		_target.animation.Stop(_name);
		_name = null;

		base.dealloc();
	}

	public override void startWithTarget (GameObject target)
	{
		base.startWithTarget (target);

		_target.animation.Stop(_name);
		_target.animation.Play(_name);
	}

	public override bool isDone ()
	{
		AnimationState animationState = _target.animation[_name];

		if (null == animationState) {
			return false;		
		}

		return animationState.normalizedTime > 0.95f;
	}
}
