using UnityEngine;

public class rotateTyres : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 10 degrees per second about -Z, independent of frame rate.
		transform.Rotate (Vector3.back * Time.deltaTime * 10);
	}
}
