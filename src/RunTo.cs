using UnityEngine;

/// <summary>
/// Moves and turns a player together; the callback runs once both have ended.
/// </summary>
public class RunTo
{
	public delegate void RunEndCallBack();

	private MoveTo moveTo = new MoveTo();
	private RotateTo rotateTo = new RotateTo();
	private RunEndCallBack runEndCallBack;

	/// <summary>
	/// Returns the planned time of the whole run, delay included.
	/// </summary>
	public float init(Player player, float runSpeed, float rotateSpeed, Vector3 dest, Quaternion endRotation, RunEndCallBack callBack, bool playRunAni, Interpolation.InterFun fun, float delayTime)
	{
		runEndCallBack = callBack;
		float moveTime = moveTo.init(player, runSpeed, dest, moveEnd, playRunAni, fun, delayTime);
		float rotateTime = rotateTo.init(player, endRotation, rotateEnd, rotateSpeed, delayTime);
		return Mathf.Max(moveTime, rotateTime);
	}

	public void update()
	{
		moveTo.updateMovingTo();
		rotateTo.updateRotateTo();
	}

	public bool isRunning()
	{
		return !moveTo.arriveDest || !rotateTo.arriveDestAngle;
	}

	private void moveEnd(Vector3 dest, float timeUsed, float delayTime)
	{
		checkRunEnd();
	}

	private void rotateEnd(Quaternion target, float timeUsed, float delayTime)
	{
		checkRunEnd();
	}

	private void checkRunEnd()
	{
		if (isRunning())
		{
			return;
		}
		// Cleared before the call, so a run started inside the callback keeps its own.
		RunEndCallBack callBack = runEndCallBack;
		runEndCallBack = null;
		if (callBack != null)
		{
			callBack();
		}
	}
}
