using UnityEngine;

public class parallex : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// The offset follows Time.time, scrolling 0.4 texture widths per second regardless of
		// frame rate.
		renderer.material.mainTextureOffset = new Vector2(Time.time * 0.4F, 0);

	}
}
