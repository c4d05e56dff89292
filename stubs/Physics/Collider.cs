// Stand-in for UnityEngine's Collider: the shape base class that Physics.Simulate tests for contacts.
namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool enabled = true;

		/// <summary>The world-space box that holds the shape.</summary>
		public abstract Bounds bounds { get; }
	}
}
