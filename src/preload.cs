/*
 * Waits two seconds after starting, then loads the scene named ballon.
 */
using UnityEngine;
using System.Collections;

public class preload : MonoBehaviour {

	
	IEnumerator Start () {
	yield return new WaitForSeconds(2);
		Application.LoadLevel("ballon");
	}
	
	void Update () {
	
	}


}
