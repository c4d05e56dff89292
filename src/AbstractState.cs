/*
 * Base for states owned by a StateManager: enterState records the entry time and marks the state
 * as entered, exitState clears the mark, and getStatusDuration gives the seconds since entry, or
 * -1 when the state is not entered.
 */
using UnityEngine;

public class AbstractState 
{
    protected readonly StateManager stateM;     //状态管理器

    private float enterTimeStamp;       //进入时间戳
    private bool stateEntered;     //是否进入了状态机

    public AbstractState(StateManager stateM)
    {
        this.stateM = stateM;
    }

	public float getEnterTimeStamp()
	{
		return enterTimeStamp;
	}
	
    public virtual void enterState()
    {
        enterTimeStamp = Time.time;
        stateEntered = true;
    }

    /// <summary>
    /// 获取机器机器当前状态时间
    /// </summary>
    public float getStatusDuration()
    {
        if (isStateEntered())
            return Time.time - getEnterTimeStamp();
        else
            return -1;
    }

	public bool isStateEntered()
	{
		return stateEntered;	
	}

    /// <summary>
    /// The entry time is kept after exit; only the flag is cleared.
    /// </summary>
    public virtual void exitState()
    {
        stateEntered = false;
    }
    
    public StateManager getStateManager()
    {
        return stateM;
    }

    protected virtual bool enableLog()
    {
        return false;
    }
}
