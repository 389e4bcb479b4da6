using UnityEngine;

public class lookAtBoat : MonoBehaviour {
	public Transform[] enemy;
	public Transform[] target;
	public GameManager GM;

	// Use this for initialization
	void Start () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
	
	}
	
	// Update is called once per frame
	void Update () {
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		// Both arrays need an entry at GM.count; target wins once GM.s is 1.
		transform.LookAt (enemy [GM.count]);
		
		if (GM.s == 1) {
			transform.LookAt (target[GM.count]);
		}
	}
}
