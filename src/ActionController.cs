/*
 * Runs actions per target, keyed by GameObject instance id. runAction, removeAllActionsFromTarget
 * and stopAllActionsFromTarget only stage changes. update applies those changes first, then steps
 * every active action with the frame time and drops actions that are deallocated or done. Removal
 * and stopping by tag or by instance change active lists at once, and tag lookup also searches
 * inside Sequence actions.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionController: IDealloc
{
	private Dictionary<int, List<Action>> _actionsByTargetsMap;
	/// <summary>
	/// Lists staged by runAction, moved into the active map on the next update.
	/// </summary>
	private Dictionary<int, List<Action>> _addedActionsByTargetMap;
	/// <summary>
	/// Target ids whose active list is dropped on the next update.
	/// </summary>
	private List<int> _removedActionIds;

	public ActionController ()
	{
		_actionsByTargetsMap = new Dictionary<int, List<Action>>();
		_addedActionsByTargetMap = new Dictionary<int, List<Action>>();
		_removedActionIds = new List<int>();
	}

	public void dealloc ()
	{
		_removedActionIds.Clear();
		_removedActionIds = null;

		_addedActionsByTargetMap.Clear();
		_addedActionsByTargetMap = null;

		_actionsByTargetsMap.Clear();
		_actionsByTargetsMap = null;
	}

	public void update ()
	{
		// Removals run before additions, so a target that is removed and then re-run in the same
		// frame keeps its freshly staged list.
		foreach (int removedActionId in _removedActionIds) {
			_actionsByTargetsMap.Remove(removedActionId);
		}

		_removedActionIds.Clear();

		foreach (int addedActionsByTargetKey in _addedActionsByTargetMap.Keys) {
			_actionsByTargetsMap[addedActionsByTargetKey] = _addedActionsByTargetMap[addedActionsByTargetKey];
		}

		_addedActionsByTargetMap.Clear();

		foreach (List<Action> actions in _actionsByTargetsMap.Values) {
			// Walks backwards so RemoveAt never shifts an unvisited entry: with [a, b, c] and c
			// done, removing index 2 leaves a and b where the loop expects them.
			for (int actionIndex = actions.Count - 1; actionIndex >= 0; actionIndex--) {
				Action action = actions[actionIndex];

				if (action.isDeallocated) {
					actions.RemoveAt(actionIndex);
					continue;
				}

				action.step(Time.deltaTime);

				if (action.isDone()) {
					actions.RemoveAt(actionIndex);
				}
			}
		}
	}

	public void runAction (Action action, GameObject target)
	{
		// A list whose removal is pending is dropped on the next update, so a new one is staged.
		bool actionsByTargetsContains = _actionsByTargetsMap.ContainsKey(target.GetInstanceID()) && !_removedActionIds.Contains(target.GetInstanceID());
		List<Action> actions = actionsByTargetsContains ? _actionsByTargetsMap[target.GetInstanceID()]
			: _addedActionsByTargetMap.ContainsKey(target.GetInstanceID()) ? _addedActionsByTargetMap[target.GetInstanceID()] : new List<Action>();

		// A new or already staged list is stored under the target id, and its actions are first
		// stepped on the update after it becomes active.
		if (actionsByTargetsContains == false) {
			_addedActionsByTargetMap[target.GetInstanceID()] = actions;
		}

		action.startWithTarget(target);
		actions.Add(action);
	}

	public void removeAllActionsFromTarget (GameObject target)
	{
		if (_actionsByTargetsMap.ContainsKey(target.GetInstanceID()) == false) {
			return;
		}

		List<Action> actions = _actionsByTargetsMap[target.GetInstanceID()];

		foreach (Action action in actions) {
			action.dealloc();
		}

		// The deallocated actions stay in place until the next update drops the whole list under
		// this id.
		_removedActionIds.Add(target.GetInstanceID());
	}

	public void stopAllActionsFromTarget (GameObject target)
	{
		if (_actionsByTargetsMap.ContainsKey(target.GetInstanceID()) == false) {
			return;
		}
		
		List<Action> actions = _actionsByTargetsMap[target.GetInstanceID()];
		
		foreach (Action action in actions) {
			// Each stop applies that action's final state before the list is dropped.
			action.stop();
		}
		
		_removedActionIds.Add(target.GetInstanceID());
	}

	public void removeAction (Action removedAction)
	{
		if (_actionsByTargetsMap.ContainsKey(removedAction.target.GetInstanceID()) == false) {
			return;
		}

		List<Action> actions = _actionsByTargetsMap[removedAction.target.GetInstanceID()];
		// Only the active list is searched, and the action leaves it at once.
		actions.Remove (removedAction);
		removedAction.dealloc ();
	}
	
	public void stopActionsByTag (int tag, GameObject target) 
	{			
			if (! _actionsByTargetsMap.ContainsKey(target.GetInstanceID())) 
			{
				return;		
			}	
		
			List<Action> actions = _actionsByTargetsMap[target.GetInstanceID()];
		
			for (int actionIndex = (actions.Count - 1); actionIndex >= 0; actionIndex--) 
			{	
				if (actions[actionIndex].tag != tag)
				{
					continue;
				}
				
				// The final state is applied before dealloc clears the target.
				actions[actionIndex].stop();
				actions[actionIndex].dealloc();
				actions.RemoveAt(actionIndex);
			}
	}

	public void removeActionByTag (int tag, GameObject target)
	{
		if (_actionsByTargetsMap.ContainsKey (target.GetInstanceID ()) == false) {
			return;
		}
		
		List<Action> actions = _actionsByTargetsMap [target.GetInstanceID ()];
		for (int actionIndex = actions.Count - 1; actionIndex >= 0; actionIndex--) {
			if (actions[actionIndex].tag != tag) {
				continue;		
			}

			actions[actionIndex].dealloc();
			actions.RemoveAt (actionIndex);
		}
	}

	public Action getActionByTagInActions (int tag, List<Action> actions)
	{
		foreach (Action action in actions) {
			// For a Sequence the search goes into its actions, so the Sequence's own tag is never
			// compared; the first match in depth-first order is returned.
			Action inspectableAction = action is Sequence ? getActionByTagInActions(tag, (action as Sequence).actions) : action;

			if (inspectableAction == null || inspectableAction.tag != tag) {
				continue;		
			}

			return inspectableAction; 
		}

		return null;
	}

	public Action getActionByTag (int tag, GameObject target)
	{
		// Only active lists are searched, and the target must already have a list in the active
		// map.
		return getActionByTagInActions (tag, _actionsByTargetsMap [target.GetInstanceID()]);
	}
}
