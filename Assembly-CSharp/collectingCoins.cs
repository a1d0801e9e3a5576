/*
 * Handles pickups that enter this object's trigger, chosen by the other object's tag. Coins,
 * hearts and boosts raise PlayerPrefs counters and refresh their UI labels. "danger" items shrink
 * the health bar. Start caches the UI objects by name and must run before any pickup, since the
 * handlers use those references.
 */
using UnityEngine;

public class collectingCoins : MonoBehaviour {

	GameObject obj_Heart;
	GameObject obj_Coins;
    GameObject obj_btn_boost;
	GameObject obj_BoostBar;
	GameObject skull;
	GameObject obj_healthBars;

	UILabel label_Heart;
	UILabel label_coins;
	/// <summary>
	/// Health lost per danger hit as a fraction of a full bar; Start resets it to 0.2.
	/// </summary>
	public static float healthValue;

	// Use this for initialization
	void Start () {
		healthValue = 0.2f;
		obj_btn_boost = GameObject.Find ("btn_boost");
		obj_BoostBar = GameObject.Find ("BoostBar");

		obj_healthBars = GameObject.Find("HealthMeter");
		
		obj_Heart = GameObject.Find ("lbl_heart");
		
		
		label_Heart = obj_Heart.GetComponent<UILabel> ();
	
		obj_Coins = GameObject.Find ("lbl_coins");
		
		label_coins = obj_Coins.GetComponent<UILabel> ();
		
		// From a full bar of 1, five danger hits at 0.2 each bring the fill to 0.
		obj_healthBars.GetComponent<UISprite> ().fillAmount = 1f;

	}
	
	// Update is called once per frame
	void Update () {
							
	}
	 /// <summary>
	 /// The coin test is a separate if, then danger, heart and nos form one else-if chain.
	 /// </summary>
	 void OnTriggerEnter(Collider col){
	
		if(col.transform.tag == "coin"){
		  
			col.animation.Play("CoinGoUp");
			// Disabling the collider stops the coin from being counted again while its rise
			// animation plays.
			col.collider.enabled = false;
            PlayerPrefs.SetInt("Total_Coins", PlayerPrefs.GetInt("Total_Coins") + 1);    
            label_coins.text = "" + PlayerPrefs.GetInt("Total_Coins");
			SoundHandler.isCoin = true;
 
		}
		if(col.transform.tag == "danger"){
			SoundHandler.isDangerPower = true;
			obj_healthBars.GetComponent<UISprite>().fillAmount -= healthValue;
			Instantiate(Resources.Load("Prefabs/CFX_Virus"), new Vector3(col.transform.position.x + 1f,col.transform.position.y,col.transform.position.z), Quaternion.identity);
			Instantiate(Resources.Load("Prefabs/CFX_ElectricityBolt"),col.transform.position, Quaternion.identity);
			// Deactivating the pickup keeps it from triggering again.
			col.transform.gameObject.active = false;
		}else if (col.transform.tag == "heart"){
			SoundHandler.isHeartPower = true;
	        Instantiate(Resources.Load("Prefabs/CFX_MagicPoof"), col.transform.position, Quaternion.identity);
            PlayerPrefs.SetInt("Total_Hearts", PlayerPrefs.GetInt("Total_Hearts") + 1);
            label_Heart.text = "" + PlayerPrefs.GetInt("Total_Hearts");
			col.transform.gameObject.active = false;
		}else if(col.transform.tag == "nos"){
			SoundHandler.isboost = true;
			Instantiate(Resources.Load("Prefabs/CFX_Flash"), col.transform.position, Quaternion.identity);
			// Boost pickups also show the boost button and bar and update the count label held by
			// Vehicle2D.
			Vehicle2D.isBoostUp = true;
			NGUITools.SetActive(obj_btn_boost, true);
			NGUITools.SetActive(obj_BoostBar, true);
			PlayerPrefs.SetInt("totalBoost", PlayerPrefs.GetInt("totalBoost") + 1);
			    Vehicle2D.totalBoost_Label.text = "" + PlayerPrefs.GetInt("totalBoost");
			col.transform.gameObject.active = false;
		}
    }
}
