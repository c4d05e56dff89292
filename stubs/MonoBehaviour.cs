// Stand-in for UnityEngine's MonoBehaviour: the base of game scripts, with Invoke.
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method of this component after delay seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
