// Stand-in for UnityEngine's MonoBehaviour: the base of game scripts, with Invoke and simple coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method of this component after delay seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(i => i.target == this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		}

		/// <summary>Runs the first step now and later steps once a frame after Update, honouring WaitForSeconds.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (Engine.step(co))
				Engine.coroutines.Add(co);
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
