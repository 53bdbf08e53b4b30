/*
 * Base for actions run by ActionController: startWithTarget binds a target, step runs each frame
 * until isDone, and the deallocated flag makes the controller drop the action.
 */
using UnityEngine;

public class Action : IDealloc
{
	private int _tag;
	protected GameObject _target;
	private bool _isDeallocated;

	public Action ()
	{
	}

	public virtual void dealloc ()
	{
		_isDeallocated = true;
		_target = null;
	}

	public int tag
	{
		get
		{
			return _tag;
		}
		set
		{
			_tag = value;
		}
	}

	public GameObject target
	{
		get
		{
			return _target;
		}
	}

	public bool isDeallocated
	{
		get
		{
			return _isDeallocated;
		}
	}

	public virtual void startWithTarget(GameObject target)
	{
		_target = target;
	}

	public virtual void step (float dt)
	{
	}

	public virtual void update (float time)
	{
	}

	public virtual bool isDone ()
	{
		return true;
	}

	/// <summary>
	/// Applies the final state through update(1), then flags the action for removal.
	/// </summary>
	public void stop ()
	{
		update(1f);
		_isDeallocated = true;
	}
}
