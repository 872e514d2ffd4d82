/*
 * Plays alertaClip or perdiClip once through this object's AudioSource when the matching method is
 * called.
 */
using UnityEngine;

public class audioSecondFx : MonoBehaviour {

	public AudioClip alertaClip;
	public AudioClip perdiClip;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void playAlerta()
	{
		audio.PlayOneShot(alertaClip);
	}

	public void playPerdi()
	{
		audio.PlayOneShot(perdiClip);
	}
}
