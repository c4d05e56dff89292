// Stand-in for UnityEngine's SphereCollider: a sphere shape of the given radius around the object's position.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		/// <summary>The radius times the largest axis of the object's lossy scale, as Unity scales it.</summary>
		internal float worldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
			}
		}

		public override Bounds bounds
		{
			get
			{
				float diameter = worldRadius * 2f;
				return new Bounds(transform.position, new Vector3(diameter, diameter, diameter));
			}
		}
	}
}
