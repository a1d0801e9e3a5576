using UnityEngine;

/// <summary>
/// The parts of a Vehicle2D: its wheels, the Wheel2D components of the vehicle's own children.
/// </summary>
public class Vehicle2DParts : MonoBehaviour {
	public Wheel2D[] wheels;

	// Found in Awake, so every Start that sets up the wheels already has them.
	void Awake () {
		wheels = GetComponentsInChildren<Wheel2D> ();
	}
}
