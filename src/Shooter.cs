using UnityEngine;

public class Shooter : MonoBehaviour {
	
	public Rigidbody bullet;
	public float power = 1500;
	public float moveSpeed = 2;	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// when the Fire1 button is released
		if (Input.GetButtonUp("Fire1")) {
			
			// Forward direction of this transform in world space
			Vector3 direction = transform.TransformDirection(Vector3.forward);
			
			// Instantiate the projectile at the position and rotation of this transform
			Rigidbody clone;
			// Spawns 10 units ahead along this transform's forward and pushes it with power once,
			// on release of Fire1.
			clone = Instantiate(bullet, transform.position + (direction * 10) , transform.rotation) as Rigidbody;
			
			// Add force to the cloned object in the object's forward direction
			clone.AddForce(direction * power );
		}

	}
}
