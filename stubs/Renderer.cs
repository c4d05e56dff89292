// Stand-in for UnityEngine's renderers: they draw nothing, but hold a material and an enabled flag.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material ownMaterial;
		public bool enabled = true;

		/// <summary>Made on first use, as every Unity renderer has one.</summary>
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material()); }
			set { ownMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5;
	}
}
