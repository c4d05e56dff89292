/*
 * Holds an array of states and one current index. switchState either switches at once, calling the
 * callback, then exitState on the old state and enterState on the new one, or, when byManager is
 * true, queues the index. update first updates the current state if it is an UpdatableState, then
 * applies any queued switch.
 */
using UnityEngine;

public abstract class StateManager
{
	public delegate void StateSwitchCallBack(int oldIndex, int newIndex);

	private StateSwitchCallBack stateSwitchCallBack;

	/// <summary>
	/// -1 means no state yet.
	/// </summary>
	protected int currentIndex = -1;

	protected int lastIndex = -1;

	private AbstractState[] states;

	/// <summary>
	/// Queued index, or -1 when none; a later queue overwrites an earlier one.
	/// </summary>
	private int stateSwitchTask = -1;

	public abstract void init();

	public void setStateSwitchCallBack(StateSwitchCallBack callBack)
	{
		stateSwitchCallBack = callBack;
	}

	protected void init(AbstractState[] states, int initState)
	{
		clearAllState();
		this.states = states;
		// A negative initState leaves no state entered.
		if (initState >= 0)
		{
			switchState(initState);
		}
	}

	public virtual void clearAllState()
	{
		states = null;
		currentIndex = -1;
		lastIndex = -1;
	}

	public virtual void switchState(int stateIndex)
	{
		switchState(stateIndex, byManager: false);
	}

	public void switchState(int stateIndex, bool byManager)
	{
		if (byManager)
		{
			stateSwitchTask = stateIndex;
			return;
		}
		// The same index does nothing, so exit and enter are not rerun.
		if (stateIndex == currentIndex)
		{
			return;
		}
		if (stateIndex >= 0 && stateIndex < states.Length)
		{
			// The callback sees the old index (-1 on the first switch) before the indices change.
			if (stateSwitchCallBack != null)
			{
				stateSwitchCallBack(currentIndex, stateIndex);
			}
			lastIndex = currentIndex;
			currentIndex = stateIndex;
			AbstractState lastState = getLastState();
			AbstractState currentState = getCurrentState();
			if (lastState != null)
			{
				lastState.exitState();
			}
			currentState.enterState();
		}
		else
		{
			// An out-of-range index is logged, and the current state stays.
			Debug.LogError("attemp to enter invalid state, stateIndex:" + stateIndex);
		}
	}

	private void updateState()
	{
		if (getCurrentState() is UpdatableState updatableState)
		{
			updatableState.update();
		}
	}

	private void checkAndDoStateSwitch()
	{
		if (stateSwitchTask >= 0)
		{
			int queuedIndex = stateSwitchTask;
			// Cleared before switching, so a switch queued during this switch is kept for the next
			// update.
			stateSwitchTask = -1;
			switchState(queuedIndex);
		}
	}

	public void update()
	{
		updateState();
		checkAndDoStateSwitch();
	}

	protected AbstractState getState(int stateIndex)
	{
		if (stateIndex >= 0 && stateIndex < states.Length)
		{
			return states[stateIndex];
		}
		// Returned for -1 and any other out-of-range index.
		return null;
	}

	public int indexOf(AbstractState state)
	{
		for (int i = 0; i < states.Length; i++)
		{
			// Matches by reference and the first hit wins; -1 if not found.
			if (state == states[i])
			{
				return i;
			}
		}
		return -1;
	}

	public int getStateNum()
	{
		if (states == null)
		{
			return 0;
		}
		return states.Length;
	}

	public int getCurrentStateIndex()
	{
		return currentIndex;
	}

	public AbstractState getCurrentState()
	{
		return getState(currentIndex);
	}

	public int getLastStateIndex()
	{
		return lastIndex;
	}

	public AbstractState getLastState()
	{
		return getState(lastIndex);
	}
}
