// Stand-in for Unity's physics and navigation, part of the engine stand-in. There is no physics
// engine: bodies move by their velocity, spheres touch, and the floor is open everywhere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Rigidbody : Component
{
	public Vector3 velocity;
	public float mass = 1f;
}

public class Collider : Component
{
	public bool isTrigger;
	public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
}

public class SphereCollider : Collider
{
	public float radius = 0.5f;
}

public class Collision
{
	public Vector3 impulse;
}

public struct Ray
{
	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct RaycastHit
{
	public Collider collider;
	public Vector3 point;
	public float distance;
}

public static class Physics
{
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
	{
		hit = new RaycastHit { distance = maxDistance };
		foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>()) {
			Vector3 toCentre = sphere.transform.position - ray.origin;
			float along = Vector3.Dot(toCentre, ray.direction);
			float depth = sphere.radius * sphere.radius - Vector3.Dot(toCentre, toCentre) + along * along;
			bool inside = toCentre.magnitude < sphere.radius;
			if ((layerMask & (1 << sphere.gameObject.layer)) == 0 || inside || along < 0f || depth < 0f) continue;
			float distance = along - Mathf.Sqrt(depth);
			if (distance <= hit.distance) {
				hit = new RaycastHit { collider = sphere, point = ray.origin + ray.direction * distance, distance = distance };
			}
		}
		return hit.collider != null;
	}

	internal static void Step()
	{
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
			body.transform.position += body.velocity * Time.fixedDeltaTime;
		}
		SphereCollider[] spheres = Object.FindObjectsOfType<SphereCollider>();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < spheres.Length; i++) {
			for (int j = i + 1; j < spheres.Length; j++) {
				SphereCollider a = spheres[i], b = spheres[j];
				if (a.attachedRigidbody == b.attachedRigidbody) continue;
				if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
				now.Add((a, b));
				if (!touching.Contains((a, b))) Touch(a, b);
			}
		}
		touching = now;
	}

	static void Touch(Collider a, Collider b)
	{
		if (a.isTrigger || b.isTrigger) {
			a.gameObject.Broadcast("OnTriggerEnter", b);
			b.gameObject.Broadcast("OnTriggerEnter", a);
			return;
		}
		Rigidbody moving = a.attachedRigidbody ?? b.attachedRigidbody;
		// Here the impulse is the velocity difference times the mass of a's Rigidbody, or b's if a
		// has none, unlike Unity, where it is the impulse the solver applied to resolve the
		// contact.
		Collision collision = new Collision { impulse = (Velocity(a) - Velocity(b)) * moving.mass };
		a.gameObject.Broadcast("OnCollisionEnter", collision);
		b.gameObject.Broadcast("OnCollisionEnter", collision);
	}

	static Vector3 Velocity(Collider collider) => collider.attachedRigidbody?.velocity ?? Vector3.zero;
}

public class NavMeshPath
{
	public Vector3[] corners = new Vector3[0];

	public void ClearCorners() => corners = new Vector3[0];
}

public static class NavMesh
{
	public const int AllAreas = -1;

	public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
	{
		path.corners = new[] { sourcePosition, targetPosition };
		return true;
	}
}
