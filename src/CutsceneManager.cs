/*
 * Flies the cutscene camera toward and around a per-level actor while typing the intro message
 * into a UI text. Start shows the cutscene panel and the fish for GM.count. GameManager.Start
 * calls StartCutscene with the level number, which places the camera at that level's start point
 * and starts an 8 s timer that hides the object again. Meanwhile Update steers the camera every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class CutsceneManager : MonoBehaviour {

	public GameManager GM;

	/// <summary>
	/// Pairs the object the camera circles with the spot it starts from; level n uses element n -
	/// 1.
	/// </summary>
	[Serializable]
	public class Scenes 	
	{
		public GameObject actor;
		public GameObject initialPoint;
	}
	bool started,rot;
	public Text cut_text;
	private string cut_txt_string;
	public Scenes[] scene;
	int level;
	public float speed;
	
	void Start () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		GM.Cut_panel.SetActive (true);
		GM.Fish [GM.count].SetActive (true);
		StartCoroutine (print_text ("Catch The Fishes In The Fish Net ,Transfer In Water Tank & Transport To Fish Farm."));
	}

	
	void Update () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;

		// level must be 1 to 10, as set by StartCutscene, for scene[level - 1] to be in range.
		// Each frame the camera faces the actor twice, steps forward speed * deltaTime each time,
		// and orbits 2 and then 8 degrees per second. It therefore circles at 10 degrees per
		// second while closing in at twice speed.
		transform.LookAt (scene [level - 1].actor.transform.position);
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
		transform.RotateAround (scene [level - 1].actor.transform.position, Vector3.down, 2 * Time.deltaTime);
		transform.LookAt (scene [level - 1].actor.transform.position);
		transform.Translate (Vector3.forward * speed * Time.deltaTime);
		transform.RotateAround (scene [level - 1].actor.transform.position, Vector3.down, 8 * Time.deltaTime);
	}

	IEnumerator startScene (float time)
	{	
		started = true;
		yield return new WaitForSeconds (2f);
		started = false;
		rot = true;
		yield return new WaitForSeconds (2f);
		rot = false;
		// 2 + 2 + 4 = 8 s of scaled time before the camera is hidden; GameManager.Controls waits
		// 8.01 s, so the player comes on just after.
		yield return new WaitForSeconds(4f);      
		gameObject.SetActive (false);
	}
	

	/// <summary>
	/// Levels outside 1 to 10 only activate the object and store level; no position is set and no
	/// timer starts. Level 3, for example, uses scene[2].
	/// </summary>
	public void StartCutscene(int level,float time){
		
		gameObject.SetActive (true);
		this.level = level;
		if (level == 1) {
			transform.position = scene [0].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 2) {
			transform.position = scene [1].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 3) {
			transform.position = scene [2].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 4) {
			transform.position = scene [3].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 5) {
			transform.position = scene [4].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 6) {
			transform.position = scene [5].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 7) {
			transform.position = scene [6].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 8) {
			transform.position = scene [7].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 9) {
			transform.position = scene [8].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
		if (level == 10) {
			transform.position = scene [9].initialPoint.transform.position;
			StartCoroutine (startScene (time));
		}
	}

	IEnumerator print_text(string str)

	{
		// Adds one character every 0.04 s of scaled time, so a 50-character message takes 2 s; the
		// text keeps whatever earlier calls added.
		for (int i = 0; i < str.Length; i++) {
			yield return new WaitForSeconds (0.04f);
			cut_txt_string += str [i];
			cut_text.text = cut_txt_string;
		}
		
	}

}
