/*
 * When an object named "BigFoot" hits this body, knocks the body away from the main camera, raises
 * SoundHandler.ishitVlc and spawns a hit effect. The effect appears one unit above the hitter and
 * a coroutine destroys it 0.7 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Vlc : MonoBehaviour {
	   GameObject vlcs;
	// Use this for initialization
	void Start () {

	}
		
	// Update is called once per frame
	void Update () {

	}


	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name  == "BigFoot"){
			rigidbody.AddForce(-(Camera.main.transform.position - transform.position).normalized * 15, ForceMode.Impulse);
			SoundHandler.ishitVlc = true;
			// A fast second hit first removes the previous effect, so only one lives at a time.
			Destroy(vlcs);
			vlcs = Instantiate(Resources.Load("Prefabs/CFX_GroundHit+Text"), new Vector3(collision.transform.position.x,collision.transform.position.y + 1f,collision.transform.position.z), Quaternion.identity)as GameObject;
			StartCoroutine("destroyParticle");
		}
		
	}
	IEnumerator destroyParticle(){
		yield return new WaitForSeconds(0.7f);
		Destroy(vlcs);
		StopCoroutine("destroyParticle");
	}

}
