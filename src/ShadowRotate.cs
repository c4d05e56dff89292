/*
 * Spins the object around the vertical axis at 30 degrees per second. When GlobalDefine.PhoneLevel
 * is 0 or more, it also pulses the x and z scale between 0.8 and 1.0 at 0.2 per second, starting
 * by shrinking.
 */
using UnityEngine;

public class ShadowRotate : MonoBehaviour {
    private const float RotateSpeed = 30.0f;
    private const float ScaleSpeed = 0.2f;
    private const float ScaleRangeMin = 0.8f;
    private const float ScaleRangeMax = 1.0f;
    private float tempScaleSpeed;
	// Use this for initialization
	void Start () {
        tempScaleSpeed = -ScaleSpeed; 
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Rotate(Vector3.up * Time.deltaTime * RotateSpeed);
        if (GlobalDefine.PhoneLevel>=0)
        {
            this.transform.localScale = new Vector3(this.transform.localScale.x + tempScaleSpeed * Time.deltaTime, this.transform.localScale.y, this.transform.localScale.z + tempScaleSpeed * Time.deltaTime);
            // Direction flips only after a limit is crossed, so the scale can overshoot 0.8 or 1.0
            // by one frame's step.
            if (this.transform.localScale.x >= ScaleRangeMax)
            {
                tempScaleSpeed = -ScaleSpeed;
            }
            else if (this.transform.localScale.x <= ScaleRangeMin)
            {
                tempScaleSpeed = ScaleSpeed;
            }
        }
        
	}
}
