/*
 * Ends the drive. At a "Destination" trigger it locks the truck, raises GM.levelup for
 * GameManager's success sequence, and starts a camera orbit of the truck; hitting water fails the
 * level instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TruckController : MonoBehaviour {
	public GameManager GM;
	public GameObject Cam;
	bool rotate;
	public GameObject Arrow;



	void Start () {
	GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		Cam.SetActive (false);
	}

	void Update () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (rotate == true) {

			GM.TruckCam.SetActive(false);
			Cam.SetActive (true);
			Cam.transform.LookAt(GM.truck.transform.position); 
			// Orbits at 25 degrees per second. wait is started every frame, and the first one to
			// finish clears rotate after 5 s of scaled time.
			Cam.transform.RotateAround (GM.truck.transform.position, Vector3.up, Time.deltaTime * 25);
			StartCoroutine(wait());
		}
	
	}


	void OnTriggerEnter (Collider other) {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (other.gameObject.tag == "Destination") {
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			GM.RCC.enabled = false;
			other.gameObject.SetActive (false);
			Arrow.SetActive (false);
			GM.levelup = true;
			rotate = true;
		}
	}
	void OnCollisionEnter(Collision other) {
		if (other.gameObject.tag =="Water") {
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			GetComponent<AudioSource>().PlayOneShot(GM.Failsouind,1.0f);
		
			GM.fail.SetActive(true);
			Time.timeScale = 0;
		}
		
	}

	IEnumerator  wait(){

		yield return new WaitForSeconds(5);
		rotate = false;
	}
}
