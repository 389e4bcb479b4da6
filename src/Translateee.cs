/*
 * Moves its object forward along its own facing at speed units per second.
 */
using UnityEngine;

public class Translateee : MonoBehaviour {

	public float speed;
	void Start () {
	
	}
	

	void Update () {
	transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
}
