// Stand-in for UnityEngine's Collision: what OnCollisionEnter and OnCollisionStay receive, naming the other object.
namespace UnityEngine
{
	public class Collision
	{
		public GameObject gameObject;

		internal Collision(Collider other)
		{
			gameObject = other.gameObject;
		}
	}
}
