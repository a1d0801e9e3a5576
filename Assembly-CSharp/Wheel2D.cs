using UnityEngine;

/// <summary>
/// A wheel of a Vehicle2D. It spins with the engine torque and, while it touches the ground, drives
/// the vehicle's body with a force that grows with torque and tenacity, up to the speed that its
/// capped spin allows. A locked wheel neither spins nor drives.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class Wheel2D : MonoBehaviour {
	//	grip on the ground
	public float tenacity = 1f;
	public float radius = 0.5f;

	private float torgue;
	private bool isLocked;
	private bool isGrounded;
	private Rigidbody _physics;
	private Rigidbody body;

	void Start () {
		// The vehicle's body is the nearest rigidbody above the wheel.
		for (Transform t = transform.parent; body == null && t != null; t = t.parent) {
			body = t.rigidbody;
		}
	}

	void FixedUpdate () {
		if (isLocked) {
			return;
		}
		physics.AddTorque (Vector3.back * torgue);
		// The body's speed in the torque's direction is held under the wheel's capped spin times
		// its radius.
		float maxSpeed = physics.maxAngularVelocity * radius;
		if (isGrounded && torgue != 0 && body.velocity.x * Mathf.Sign (torgue) < maxSpeed) {
			body.AddForce (new Vector3 (torgue * tenacity / radius, 0, 0));
		}
	}

	public void SetTorgue (float value) {
		torgue = value;
	}

	public void Lock () {
		isLocked = true;
		physics.angularVelocity = Vector3.zero;
	}

	public void Release () {
		isLocked = false;
	}

	public Rigidbody physics {
		get {
			if (_physics == null) {
				_physics = rigidbody;
			}
			return _physics;
		}
	}

	void OnCollisionStay (Collision collisionInfo) {
		isGrounded = true;
	}

	void OnCollisionExit (Collision collisionInfo) {
		isGrounded = false;
	}
}
