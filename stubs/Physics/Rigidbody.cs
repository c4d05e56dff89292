// Stand-in for UnityEngine's Rigidbody: a body that Physics.Simulate moves under gravity and forces each fixed step.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians per second about each world axis.</summary>
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;
		public float drag;

		/// <summary>Velocity change per second from forces added since the last step.</summary>
		internal Vector3 pendingAcceleration;
		/// <summary>Velocity change from impulses added since the last step.</summary>
		internal Vector3 pendingVelocityChange;

		/// <summary>The object's world position.</summary>
		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		/// <summary>Takes effect at the next physics step.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingAcceleration += force / mass; break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: pendingVelocityChange += force / mass; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}
	}
}
