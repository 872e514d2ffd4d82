/*
 * Plays one of ten clips chosen at random, or the separate pasoNivelClip, through this object's
 * AudioSource.
 */
using UnityEngine;

public class audioFx : MonoBehaviour {

	public AudioClip clip1;
	public AudioClip clip2;
	public AudioClip clip3;
	public AudioClip clip4;
	public AudioClip clip5;
	public AudioClip clip6;
	public AudioClip clip7;
	public AudioClip clip8;
	public AudioClip clip9;
	public AudioClip clip10;
	public AudioClip pasoNivelClip;
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void playSonido()
	{
		// The integer form of Random.Range excludes its upper bound, so numero runs from 1 to 10
		// and each clip has equal odds; the final else covers 10.
		int numero = Random.Range(1,11);
		AudioClip clip = null;
		if(numero==1)
			clip = clip1;
		else if(numero==2)
			clip = clip2;
		else if(numero==3)
			clip = clip3;
		else if(numero==4)
			clip = clip4;
		else if(numero==5)
			clip = clip5;
		else if(numero==6)
			clip = clip6;
		else if(numero==7)
			clip = clip7;
		else if(numero==8)
			clip = clip8;
		else if(numero==9)
			clip = clip9;
		else
			clip = clip10;

		audio.PlayOneShot(clip);
	}

	public void pasoNivel()
	{
		audio.PlayOneShot(pasoNivelClip);
	}
}
