using UnityEngine;

/// <summary>
/// Empty placeholder for the tutorial screen; Start and Update do nothing.
/// </summary>
public class Controller_Tutorial : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
