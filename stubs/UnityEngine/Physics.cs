// Stand-in for the Unity engine (not Unity's code): a plain physics. Gravity and a floor at y = 0 for
// free bodies, rotation about z only, and sphere colliders of radius 0.5 that report contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each step moves every active body, then sends floor contact messages for free bodies resting
	/// at y = 0 and their child bodies, then reports newly touching collider pairs; Unity's physics
	/// has no such built-in floor.
	/// </summary>
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool isKinematic;
		public Vector3 velocity, angularVelocity, centerOfMass;
		Vector3 force, torque;
		internal bool onFloor;

		/// <summary>A force acts at the next step; an impulse changes the velocity at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			else this.force += force;
		}

		public void AddTorque(Vector3 torque) { this.torque += torque; }

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			this.force += force;
			Vector3 r = position - transform.position - Vector3.RotateZ(centerOfMass, transform.eulerAngles.z);
			torque.z += r.x * force.y - r.y * force.x;
		}

		/// <summary>A body under another body (a wheel) only spins; a free one also moves and falls.</summary>
		internal void Step(float dt, bool free)
		{
			if (!isKinematic)
			{
				float spin = (angularVelocity.z + torque.z / mass * dt) * Math.Max(0, 1 - angularDrag * dt);
				angularVelocity = new Vector3(0, 0, Math.Clamp(spin, -maxAngularVelocity, maxAngularVelocity));
				transform.Rotate(new Vector3(0, 0, angularVelocity.z * dt * 180 / (float)Math.PI));
				if (free)
				{
					velocity = (velocity + (force / mass + new Vector3(0, -Physics.Gravity, 0)) * dt) * Math.Max(0, 1 - drag * dt);
					Vector3 p = transform.position + velocity * dt;
					if (p.y < 0) { p.y = 0; velocity.y = Math.Max(0, velocity.y); }
					transform.position = p;
				}
			}
			force = torque = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class Collision
	{
		public Transform transform { get; private set; }
		internal Collision(Transform other) { transform = other; }
	}

	internal static class Physics
	{
		internal const float Gravity = 9.81f;
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static bool Free(Rigidbody b)
		{
			for (Transform t = b.transform.parent; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return false;
			return true;
		}

		static bool Touch(Collider a, Collider b)
		{
			return a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy
				&& (a.transform.position - b.transform.position).magnitude < 1;
		}

		internal static void Step()
		{
			List<Rigidbody> bodies = Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList();
			foreach (Rigidbody b in bodies) b.Step(Engine.FixedStep, Free(b));

			// A free body resting on the floor, and each body below it, touches the scene's Ground.
			GameObject ground = GameObject.Find("Ground");
			var floor = new Collision(ground == null ? null : ground.transform);
			foreach (Rigidbody b in bodies.Where(b => !b.isKinematic && Free(b)))
			{
				bool resting = b.transform.position.y <= 0;
				if (resting || b.onFloor)
					foreach (GameObject o in b.transform.Descendants().Where(o => o.activeInHierarchy && o.GetComponent<Rigidbody>() != null).ToList())
						Engine.Notify(o, resting ? "OnCollisionStay" : "OnCollisionExit", floor);
				b.onFloor = resting;
			}

			List<Collider> colliders = Engine.objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			contacts.RemoveWhere(p => p.Item1.gameObject.destroyed || p.Item2.gameObject.destroyed || !Touch(p.Item1, p.Item2));
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// A touching pair gets only an Enter message here, once until it parts; Unity
					// also sends Stay and Exit messages for such pairs.
					if (a.rigidbody == null && b.rigidbody == null || !Touch(a, b) || !contacts.Add((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Notify(a.gameObject, "OnTriggerEnter", b);
						Engine.Notify(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.Notify(a.gameObject, "OnCollisionEnter", new Collision(b.transform));
						Engine.Notify(b.gameObject, "OnCollisionEnter", new Collision(a.transform));
					}
				}
		}
	}
}
