// Stand-in for UnityEngine's Collision: what OnCollisionEnter and OnCollisionStay receive, naming the other object.
namespace UnityEngine
{
	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		/// <summary>The other object's Rigidbody, or null.</summary>
		public Rigidbody rigidbody;
		public Transform transform;

		internal Collision(Collider other)
		{
			collider = other;
			gameObject = other.gameObject;
			transform = other.transform;
			rigidbody = other.gameObject.GetComponent<Rigidbody>();
		}
	}
}
