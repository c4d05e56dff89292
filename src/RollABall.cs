using UnityEngine; 

[System.Serializable]
[RequireComponent (typeof (Rigidbody))]
public class RollABall : MonoBehaviour
{
	public Vector3 tilt;
	public float speed;
	
	private float circ; 		// Circumference of the ball
	private Vector3 previousPosition;
	
	public RollABall()
	{
		tilt = Vector3.zero;
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Circumference comes from the collider's x extent, so the roll matches only a round
		// collider.
		circ = 2 * Mathf.PI * collider.bounds.extents.x;
		previousPosition = transform.position;
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		// Read the input from the accelerometer and apply the tilt transformation
		tilt.x = -Input.acceleration.y;
		// The device's y tilt drives world x and its x tilt drives world z.
		tilt.z = Input.acceleration.x;

		rigidbody.AddForce(tilt * speed * Time.deltaTime);
	}
	
	/// <summary>
	/// Rolls by distance over circumference times 360 degrees about the horizontal axis across the
	/// motion, ignoring y. E.g. radius 0.5 and a 0.785 move give 90 degrees.
	/// </summary>
	public virtual void LateUpdate ()
	{
		// Calculate the current velocity.
		Vector3 change = transform.position - previousPosition;

		// Since the z is forward in this game, we need to remap the position values.
		change = new Vector3(change.z, 0, -change.x);
		
		// Rotate based on the velocity and circumference.
		transform.Rotate((change / circ) * 360, Space.World);

		// For the next frame set the previous position.
		previousPosition = transform.position;
	}
	
	public virtual void Main ()
	{
	}
}
