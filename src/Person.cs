/*
 * Places this object in the 3D scene under a UI shadow sprite. The sprite's position is converted
 * to screen space through the UI camera, then back to world space through the 3D camera.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

public class Person : MonoBehaviour
{
    public Camera camera3D;
    public Camera cameraNGUI;
    public UISprite personShadow;
    public UIRoot uiRoot;

	public void testCode ()
	{
    }

    void Start()
    {
        Transform shadowTransform = personShadow.gameObject.transform;
        Vector3 shadowPosition = shadowTransform.position;
        Vector3 screenPoint = cameraNGUI.WorldToScreenPoint(shadowPosition);
        // ScreenToWorldPoint reads z as the distance from camera3D, so the object's own local z
        // sets its depth.
        screenPoint.z = gameObject.transform.localPosition.z;
        Vector3 worldPoint = camera3D.ScreenToWorldPoint(screenPoint);
        gameObject.transform.position = worldPoint;

    }
}
