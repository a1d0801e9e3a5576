using UnityEngine;

public class barrel2 : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name  == "BigFoot"){
			// Unlike barrel, this pushes toward the camera with an impulse of 2 and plays no sound
			// or effect.
			rigidbody.AddForce((Camera.main.transform.position - transform.position).normalized * 2, ForceMode.Impulse);		
		}
	}
}
