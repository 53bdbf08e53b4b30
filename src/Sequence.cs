using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs its actions one after another on the same target; done when the last one is done.
/// </summary>
public class Sequence : Action
{
	public List<Action> actions;
	private int _current;

	public Sequence (params Action[] actions)
	{
		this.actions = new List<Action>(actions);
	}

	public override void startWithTarget (GameObject target)
	{
		base.startWithTarget (target);
		_current = 0;
		if (actions.Count > 0) {
			actions[0].startWithTarget(target);
		}
	}

	public override void step (float dt)
	{
		if (isDone()) {
			return;
		}
		actions[_current].step(dt);
		if (actions[_current].isDone()) {
			_current++;
			if (_current < actions.Count) {
				actions[_current].startWithTarget(_target);
			}
		}
	}

	public override bool isDone ()
	{
		return _current >= actions.Count;
	}

	public override void dealloc ()
	{
		// Only the actions it started have a target to let go of.
		for (int i = 0; i <= _current && i < actions.Count; i++) {
			actions[i].dealloc();
		}
		base.dealloc();
	}
}
