// Stand-in for UnityEngine's Collider: the shape base class that Physics.Simulate tests for contacts.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The world-space box that holds the shape.</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}
}
