// Stand-in for UnityEngine's BoxCollider: a box shape of the given size around the object's position.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		/// <summary>The box in the world, scaled by the object's lossy scale; the object's rotation is ignored.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 worldSize = Vector3.Scale(size, transform.lossyScale);
				worldSize = new Vector3(Mathf.Abs(worldSize.x), Mathf.Abs(worldSize.y), Mathf.Abs(worldSize.z));
				return new Bounds(transform.position, worldSize);
			}
		}
	}
}
