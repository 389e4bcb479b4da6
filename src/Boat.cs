/*
 * Moves play between the boat and the walking stages when this object touches tagged triggers,
 * switching objects held by the scene's GameManager. A "stop" trigger hides the boat controls and
 * runs wait, which shows the net scene and then the Load panel with time frozen until
 * GameManager.LoadOk resumes it. An "End" trigger puts the player and the truck dummy back at the
 * spots for GM.count. Start turns both boat objects in levels L2 and L3.
 */
using UnityEngine;
using System.Collections;

public class Boat : MonoBehaviour {
	public GameManager GM;

	void Start () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (MadLevelManager.MadLevel.arguments == "L2") {
			GM.boat_dummy.transform.Rotate (0, -90, 0);
			GM.boat.transform.Rotate (0, -90, 0);
		}
		if (MadLevelManager.MadLevel.arguments == "L3") {
			GM.boat_dummy.transform.Rotate (0, 180, 0);
			GM.boat.transform.Rotate (0, 180, 0);
		}
	}
	void Update () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
	}

	void OnTriggerEnter (Collider other) {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		if (other.gameObject.tag == "stop") {
		other.gameObject.SetActive(false);
			GM.boatCam.SetActive (false);
			GM.boat_joystick.SetActive (false);
			StartCoroutine (wait ());
		}

		if (other.gameObject.tag == "End") {
		other.gameObject.SetActive(false);
			GM.boatCam.SetActive (false);
			GM.boat.SetActive (false);
			GM.playerCam.SetActive (true);
			GM.player_joystick.SetActive (true);
			GM.TruckDummy.SetActive (true);
			// GM.count is the level number minus one (L1 gives 0), so TruckPositions and
			// PlayerPositions2 need an entry for every level.
			GM.TruckDummy.transform.position = GM.TruckPositions[GM.count].transform.position;
			GM.player.SetActive (true);
			GM.player.transform.position = GM.PlayerPositions2[GM.count].transform.position;
			GM.player_arrow.SetActive (true);
			if (MadLevelManager.MadLevel.arguments == "L1"||MadLevelManager.MadLevel.arguments == "L4"||MadLevelManager.MadLevel.arguments == "L8") {
				GM.player.transform.Rotate (0, 180, 0);
				GM.TruckDummy.transform.Rotate (0, 180, 0);
			}
			if (MadLevelManager.MadLevel.arguments == "L7") {
		
				GM.TruckDummy.transform.Rotate (0, 180, 0);
			}

		}
	}

	IEnumerator wait(){
		GM.EndPositions [GM.count].SetActive (true);
		GM.Cam.SetActive (true);
		GM.Cam.transform.position = GM.NetPosition[GM.count].transform.position;
		GM.Cam.transform.Translate (Vector3.forward * Time.deltaTime);
		GM.Net [GM.count].SetActive (true);
		// WaitForSeconds counts scaled time, so the Load panel appears after 3 s of game time;
		// timeScale 0 then holds the scene until LoadOk sets it back to 1.
		yield return new WaitForSeconds(3f);
		GM.Load.SetActive (true);
		Time.timeScale = 0;
	}
}
