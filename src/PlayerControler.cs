/*
 * Watches the walking player's contacts. Touching water fails the level, staying in a "Stay" or
 * "TruckPosition" trigger shows the boat or drive button, and leaving any trigger hides both.
 */
using UnityEngine;

public class PlayerControler : MonoBehaviour {
	public GameManager GM;
	
	// Use this for initialization
	void Start () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	// Update is called once per frame
	void Update () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
	}
	
	
	void OnTriggerEnter (Collider other) {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (other.gameObject.tag =="Water") {
			
			// A water trigger fails at once with time frozen, while a water collision below goes
			// through GameManager.levelfail and its 1.5 s delay.
			GetComponent<AudioSource>().PlayOneShot(GM.Failsouind,1.0f);
			GM.fail.SetActive(true);
			Time.timeScale = 0;
			print("Player trigger With water");
		}
	}
	
	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "Stay") {
			GM.boat_btn.SetActive (true);
		}			
		if (other.gameObject.tag == "TruckPosition") {
			GM.drive_btn.SetActive (true);
		}			
	}
	
	void OnCollisionEnter(Collision other) {
		print (other.gameObject.name);
		if (other.gameObject.tag == "Water") {
			GM.levelfail = true;
			print("Fail");
		}
		
	}
	
	void OnTriggerExit (Collider other) {
		GM.boat_btn.SetActive (false);
		GM.drive_btn.SetActive (false);
	}
}
