// Stand-in for UnityEngine's Physics: gravity and the fixed-step simulation of rigidbodies, spheres meeting boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>Share of a sphere's speed into a box that it keeps, reversed, after they meet.</summary>
		private const float bounce = 0.5f;

		/// <summary>Sphere and box pairs that touched in the last step, so the next touch is a Stay.</summary>
		private static HashSet<(SphereCollider, BoxCollider)> touching = new HashSet<(SphereCollider, BoxCollider)>();

		/// <summary>
		/// One fixed step of dt seconds, called by Engine.Frame: moves every body, then pushes spheres on
		/// bodies out of the boxes they overlap and sends OnCollisionEnter, or OnCollisionStay while a pair
		/// keeps touching, to both objects. Boxes are treated as axis-aligned: their objects' rotation is
		/// ignored. Spheres do not meet spheres.
		/// </summary>
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in Engine.AllObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null)
				{
					bodies.Add(body);
				}
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					if (box.enabled)
					{
						boxes.Add(box);
					}
				}
			}

			foreach (Rigidbody body in bodies)
			{
				move(body, dt);
			}

			HashSet<(SphereCollider, BoxCollider)> nowTouching = new HashSet<(SphereCollider, BoxCollider)>();
			List<(SphereCollider, BoxCollider, string)> messages = new List<(SphereCollider, BoxCollider, string)>();
			foreach (Rigidbody body in bodies)
			{
				foreach (SphereCollider sphere in body.gameObject.GetComponents<SphereCollider>())
				{
					if (!sphere.enabled)
					{
						continue;
					}
					foreach (BoxCollider box in boxes)
					{
						if (box.gameObject != body.gameObject && pushOut(body, sphere, box))
						{
							nowTouching.Add((sphere, box));
							messages.Add((sphere, box, touching.Contains((sphere, box)) ? "OnCollisionStay" : "OnCollisionEnter"));
						}
					}
				}
			}
			touching = nowTouching;

			foreach ((SphereCollider sphere, BoxCollider box, string message) in messages)
			{
				Engine.Send(sphere.gameObject, message, new Collision(box));
				Engine.Send(box.gameObject, message, new Collision(sphere));
			}
		}

		private static void move(Rigidbody body, float dt)
		{
			body.velocity += body.pendingAcceleration * dt;
			body.pendingAcceleration = Vector3.zero;
			if (body.useGravity)
			{
				body.velocity += gravity * dt;
			}
			body.position += body.velocity * dt;

			float turnSpeed = body.angularVelocity.magnitude;
			if (turnSpeed > 0f)
			{
				Transform transform = body.transform;
				transform.rotation = Quaternion.AngleAxis(turnSpeed * dt * Mathf.Rad2Deg, body.angularVelocity) * transform.rotation;
			}
		}

		/// <summary>
		/// If the sphere overlaps the box, moves the body out along the axis where the overlap is least
		/// and reflects its speed into the box, scaled by bounce; says whether they touch.
		/// </summary>
		private static bool pushOut(Rigidbody body, SphereCollider sphere, BoxCollider box)
		{
			Vector3 center = sphere.transform.position;
			float radius = sphere.worldRadius;
			Bounds bounds = box.bounds;
			Vector3 min = bounds.min;
			Vector3 max = bounds.max;
			Vector3 closest = new Vector3(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y), Mathf.Clamp(center.z, min.z, max.z));
			if ((center - closest).sqrMagnitude >= radius * radius)
			{
				return false;
			}

			int axis = 0;
			float side = 0f;
			float depth = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float outBelow = center[i] + radius - min[i];
				float outAbove = max[i] - (center[i] - radius);
				if (outBelow < depth)
				{
					depth = outBelow;
					axis = i;
					side = -1f;
				}
				if (outAbove < depth)
				{
					depth = outAbove;
					axis = i;
					side = 1f;
				}
			}
			Vector3 normal = Vector3.zero;
			normal[axis] = side;
			body.position += normal * depth;

			float speedIn = Vector3.Dot(body.velocity, normal);
			if (speedIn < 0f)
			{
				body.velocity -= normal * (speedIn * (1f + bounce));
			}
			return true;
		}
	}
}
