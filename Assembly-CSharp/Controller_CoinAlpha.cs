using UnityEngine;

public class Controller_CoinAlpha : MonoBehaviour {
	
	private Color coinColor;
	private float colorValue;
	
	// Use this for initialization
	void Start () {
	}
	
	// Invoked every fixed physics step.
	void FixedUpdate () {
		if (animation.IsPlaying ("CoinGoUp"))
		{
			coinColor = renderer.material.color;
			colorValue = coinColor.a;
			// Moves alpha a quarter-ish step toward zero each tick, so fading slows asymptotically
			// and never quite reaches zero.
			colorValue = Mathf.Lerp (colorValue,0,4 * Time.deltaTime);
			coinColor.a = colorValue;
			renderer.material.color = coinColor;
		}
	}
}
