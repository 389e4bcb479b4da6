using UnityEngine;

public class lookAt : MonoBehaviour {
	public Transform[] enemy;
	public Transform[] target;
	public GameManager GM;
	public int s;

	// Use this for initialization
	void Start () {
		//finding object GM of component gameManager
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		//setting s=0 when game starts
		s = 0;

	}
	
	// Update is called once per frame
	void Update () {
		//finding object GM of component gameManager
		GM = FindObjectOfType(typeof(GameManager)) as GameManager;
		// GM.count indexes both arrays, so each needs more than GM.count entries.
		transform.LookAt (enemy [GM.count]);
		
		// Overrides the enemy facing within the same frame.
		if (GM.s == 1) {
			transform.LookAt (target[GM.count]);
		}
	}
}
