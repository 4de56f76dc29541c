// Stand-in for Unity's physics (UnityEngine), plainly: bodies integrated each fixed step with
// linear drag and a sleep speed; spheres and axis-aligned boxes; triggers and collisions sent to
// the scripts of both objects. Rocks bounce as elastic spheres; a solid box stops what hits it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>Below this speed a body stops.</summary>
		public const float sleepSpeed = 0.05f;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool detectCollisions = true;
		internal Vector3 m_force;
		internal Vector3 m_torque;

		/// <summary>A force for this step: the velocity changes by force / mass * step.</summary>
		public void AddForce(Vector3 force) { m_force += force; }

		public void AddTorque(Vector3 torque) { m_torque += torque; }

		public void AddRelativeTorque(Vector3 torque) { m_torque += transform.rotation * torque; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;

		internal Vector3 worldCenter { get { return transform.position + center; } }

		internal Rigidbody body { get { return gameObject.rigidbody; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>Axis-aligned: the transform's rotation and scale are not applied.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	internal static class PhysicsWorld
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			touching.Clear();
			overlapping.Clear();
		}

		static bool Takes(Collider c)
		{
			Rigidbody body = c.body;
			return c && c.gameObject.m_active && (body == null || body.detectCollisions);
		}

		internal static void Step(float dt)
		{
			List<Component> parts = Engine.SceneObjects().SelectMany(go => go.m_components).Where(c => !c.m_destroyed).ToList();
			foreach (Rigidbody body in parts.OfType<Rigidbody>()) Integrate(body, dt);
			List<Collider> colliders = parts.OfType<Collider>().Where(Takes).ToList();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)>();
			HashSet<(Collider, Collider)> nowOverlapping = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = 0; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.body == null || (b.body != null && j <= i) || a.gameObject == b.gameObject) continue;
					if (!Overlap(a, b)) continue;
					if (a.isTrigger || b.isTrigger) nowOverlapping.Add((a, b));
					else
					{
						nowTouching.Add((a, b));
						Resolve(a, b);
					}
				}
			// Only the start of a contact is sent in this stub, unlike Unity, which also sends
			// OnCollisionStay while bodies touch and OnCollisionExit when they part.
			foreach ((Collider a, Collider b) in nowTouching)
				if (!touching.Contains((a, b)))
				{
					Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			HashSet<(Collider, Collider)> before = overlapping;
			touching = nowTouching;
			overlapping = nowOverlapping;
			foreach ((Collider a, Collider b) in nowOverlapping)
				Trigger(a, b, before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider a, Collider b) in before)
				if (!nowOverlapping.Contains((a, b)) && Takes(a) && Takes(b)) Trigger(a, b, "OnTriggerExit");
		}

		static void Trigger(Collider a, Collider b, string message)
		{
			if (a && b)
			{
				Engine.Send(a.gameObject, message, b);
				Engine.Send(b.gameObject, message, a);
			}
		}

		static void Integrate(Rigidbody body, float dt)
		{
			// No gravity is applied in this stub, whereas a Unity Rigidbody falls under gravity by
			// default.
			body.velocity += body.m_force * (dt / body.mass);
			// Torque is divided by mass here, unlike Unity, which divides it by the body's inertia
			// tensor, so turning rates differ.
			body.angularVelocity += body.m_torque * (dt / body.mass);
			body.m_force = Vector3.zero;
			body.m_torque = Vector3.zero;
			body.velocity = body.velocity * (1f / (1f + dt * body.drag));
			body.angularVelocity = body.angularVelocity * (1f / (1f + dt * body.angularDrag));
			if (body.velocity.magnitude < Rigidbody.sleepSpeed) body.velocity = Vector3.zero;
			if (body.angularVelocity.magnitude < Rigidbody.sleepSpeed) body.angularVelocity = Vector3.zero;
			body.transform.position += body.velocity * dt;
			float turn = body.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (turn > 0f) body.transform.rotation = Quaternion.AngleAxis(turn, body.angularVelocity) * body.transform.rotation;
		}

		static bool Overlap(Collider a, Collider b)
		{
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			BoxCollider ba = a as BoxCollider, bb = b as BoxCollider;
			if (sa != null && sb != null) return Vector3.Distance(a.worldCenter, b.worldCenter) < sa.radius + sb.radius;
			if (sa != null && bb != null) return SphereBox(sa, bb).sqrMagnitude < sa.radius * sa.radius;
			if (ba != null && sb != null) return SphereBox(sb, ba).sqrMagnitude < sb.radius * sb.radius;
			if (ba != null && bb != null)
			{
				Vector3 d = a.worldCenter - b.worldCenter, reach = (ba.size + bb.size) * 0.5f;
				return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y && Mathf.Abs(d.z) < reach.z;
			}
			return false;
		}

		/// <summary>From the box's closest point to the sphere's centre.</summary>
		static Vector3 SphereBox(SphereCollider s, BoxCollider box)
		{
			Vector3 c = s.worldCenter, min = box.worldCenter - box.size * 0.5f, max = box.worldCenter + box.size * 0.5f;
			Vector3 closest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
			return c - closest;
		}

		/// <summary>Two spheres exchange momentum along their normal (elastic); a body hitting a solid box stops against it.</summary>
		static void Resolve(Collider a, Collider b)
		{
			// Only two spheres that both have bodies, or a sphere against a box, are moved here;
			// when the pair's first collider is a box, or the second sphere has no body,
			// OnCollisionEnter is still sent but nothing is pushed apart, where Unity would keep
			// the colliders from passing through each other.
			Rigidbody ra = a.body, rb = b.body;
			SphereCollider sa = a as SphereCollider, sb = b as SphereCollider;
			if (sa != null && sb != null && rb != null)
			{
				Vector3 normal = (b.worldCenter - a.worldCenter).normalized;
				float approach = Vector3.Dot(ra.velocity - rb.velocity, normal);
				if (approach > 0f)
				{
					float impulse = 2f * approach / (1f / ra.mass + 1f / rb.mass);
					ra.velocity -= normal * (impulse / ra.mass);
					rb.velocity += normal * (impulse / rb.mass);
				}
				float overlap = sa.radius + sb.radius - Vector3.Distance(a.worldCenter, b.worldCenter);
				a.transform.position -= normal * (overlap * 0.5f);
				b.transform.position += normal * (overlap * 0.5f);
			}
			else if (sa != null && b is BoxCollider)
			{
				BoxCollider box = (BoxCollider)b;
				Vector3 d = a.worldCenter - box.worldCenter, half = box.size * 0.5f;
				float px = half.x + sa.radius - Mathf.Abs(d.x), pz = half.z + sa.radius - Mathf.Abs(d.z);
				Vector3 push = px < pz ? new Vector3(Mathf.Sign(d.x) * px, 0, 0) : new Vector3(0, 0, Mathf.Sign(d.z) * pz);
				a.transform.position += push;
				ra.velocity = Vector3.zero;
			}
		}
	}
}
