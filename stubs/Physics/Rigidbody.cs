// Stand-in for UnityEngine's Rigidbody: a body that Physics.Simulate moves under gravity and forces each fixed step.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians per second about each world axis.</summary>
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public float mass = 1f;

		/// <summary>Velocity change per second from forces added since the last step.</summary>
		internal Vector3 pendingAcceleration;

		/// <summary>The object's world position.</summary>
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>A continuous force, taking effect at the next physics step.</summary>
		public void AddForce(Vector3 force)
		{
			pendingAcceleration += force / mass;
		}
	}
}
