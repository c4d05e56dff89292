// Stand-in for UnityEngine's Camera: renders nothing; maps points between world and screen as a pinhole camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Viewport rectangle, as fractions of the screen.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		/// <summary>Only stored: nothing here renders.</summary>
		public Matrix4x4 projectionMatrix;
		public Matrix4x4 worldToCameraMatrix;

		/// <summary>The first enabled camera on an active object, in creation order (there are no tags here).</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.AllObjects)
				{
					Camera c = go.GetComponent<Camera>();
					if ((object)c != null && c.enabled && go.activeInHierarchy)
						return c;
				}
				return null;
			}
		}

		/// <summary>
		/// Pinhole mapping: a point in camera space (x right, y up, z forward) goes to the viewport centre plus
		/// x / halfWidth and y / halfHeight of half the viewport's pixels, where the half extents are
		/// orthographicSize (times the aspect for x) for an orthographic camera, and z * tan(fieldOfView / 2)
		/// (times the aspect for x) for a perspective one; the screen z is the camera-space z.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = halfHeightAt(local.z), halfWidth = halfHeight * aspect;
			return new Vector3(pixelX + (local.x / halfWidth + 1) * 0.5f * pixelWidth, pixelY + (local.y / halfHeight + 1) * 0.5f * pixelHeight, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = halfHeightAt(position.z), halfWidth = halfHeight * aspect;
			var local = new Vector3(((position.x - pixelX) / pixelWidth * 2 - 1) * halfWidth, ((position.y - pixelY) / pixelHeight * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}

		float halfHeightAt(float depth)
		{
			return orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
		}

		float pixelX { get { return rect.x * Screen.width; } }
		float pixelY { get { return rect.y * Screen.height; } }
		float pixelWidth { get { return rect.width * Screen.width; } }
		float pixelHeight { get { return rect.height * Screen.height; } }
		float aspect { get { return pixelWidth / pixelHeight; } }
	}
}
