/*
 * Small action scheduler. An ActionHolder keeps a list of _Action objects and calls update on each
 * one whenever its own update runs. Actions that return true are removed with actionRemoved(true).
 * An action is added at most once, and removal by name takes the first match and reports it as not
 * completed.
 */
using UnityEngine;
using System.Collections.Generic;

//行为
public class _Action : Pools.Poolable
{
    public string name = "defaultName";
    protected ActionHolder holder;

    //添加到actionholder时回调 初始化做的事情
    public virtual void actionAdded(ActionHolder holder)
    {
        this.holder = holder;
    }
    //返回执行的状态，执行完毕返回true
    public virtual bool update()
    {
        // The base action finishes on its first update.
        return true;
    }

    public virtual void actionRemoved(bool completed)
    {
    }

    public virtual void init(bool isPooled)
    {
    }

    public virtual void recycled()
    {
    }
}

/**
 * ActionHolder拥有很多action
 * ActionHolder每帧update，会检查actions的每个update，完成则调用moveAcion，否则继续下一帧
 */
public class ActionHolder
{
    List<_Action> actions = new List<_Action>();
    /// <summary>
    /// Collects finished actions so that the main list is not changed while it is being walked.
    /// </summary>
    List<_Action> tempActions = new List<_Action>();

    public void addAction(_Action action)
    {
        if (action != null && !actions.Contains(action))
        {
            actions.Add(action);
            action.actionAdded(this);
        }
    }

    /**
     * 通过名字移除
     */
    public void removeAction(string name)
    {
        for (int i = 0; i < actions.Count; i++)
        {
            _Action action = actions[i];
            if (string.Equals(action.name, name))
            {
                removeAction(action, false);
                break;
            }
        }
    }

    private void removeAction(_Action action, bool completed)
    {
        actions.Remove(action);
        action.actionRemoved(completed);
        //add remove
        // The check is on the holder, not the removed action, so the action itself is never
        // recycled here.
        if (typeof(Pools.Poolable).IsInstanceOfType(this))
        {
            Pools.Poolable myself = this as Pools.Poolable;
            Pools.recycle(myself);
        }
    }

    public void update()
    {
        tempActions.Clear();
        //遍历一次所有的action的update，然后加入tempactions里面执行
        for (int i = 0; i < actions.Count; i++)
        {
            _Action action = actions[i];
            // An action added during another action's update is appended and, since Count is read
            // on each pass, it is also updated in this same call.
            if (action.update())
            {
                tempActions.Add(action);
            }

        }
        //实际执行删除
        for (int i = 0; i < tempActions.Count; i++)
        {
            _Action action = tempActions[i];
            removeAction(action, true);
        }
    }

}
