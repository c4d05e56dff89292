using System;
using UnityEngine;

using Object = UnityEngine.Object;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
    public Transform plane;

    // Adjusts the given projection matrix so that near plane is the given clipPlane
    // clipPlane is given in camera space. See article in Game Programming Gems 5.
    public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
    {
        // q is the clip-space corner opposite the plane, taken back to camera space. Scaling by
        // 2/dot(plane,q) puts that corner on the far plane.
        Vector4 q = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1.0f, 1.0f);
        Vector4 c = clipPlane * (2.0F / (Vector4.Dot(clipPlane, q)));
        // third row = clip plane - fourth row
        projection[2] = c.x - projection[3];
        projection[6] = c.y - projection[7];
        projection[10] = c.z - projection[11];
        projection[14] = c.w - projection[15];
        return projection;
    }


    /// <summary>
    /// The projection is rebuilt every frame before culling. The clip plane faces world down and
    /// passes through plane.position.
    /// </summary>
    public virtual void OnPreCull()
    {
        Matrix4x4 originalProjection = camera.projectionMatrix;

        Matrix4x4 worldToCameraMatrix = camera.worldToCameraMatrix;
        Vector3 pos = worldToCameraMatrix.MultiplyPoint(plane.position);
        Vector3 cnormal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
        cnormal.Normalize();

	    Vector4 clip = cnormal;
	    clip.w = -Vector3.Dot(cnormal, pos);

        camera.projectionMatrix = CalculateObliqueMatrix(originalProjection, clip);
    }

    public virtual void Main()
    {
    }
}
