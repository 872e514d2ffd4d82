/*
 * Destroys its own GameObject once more than two seconds have passed since Start.
 */
using UnityEngine;

public class fireWorks : MonoBehaviour {

	private float timer;

	void Start () {
	timer = Time.time ;
	
	}
	
	void Update () {
		if(Time.time-timer>2)
			Destroy(gameObject);
	}
}
