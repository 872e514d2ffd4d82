/*
 * Handles the two choices of a rating prompt. Both hide fondoNegro and destroy the
 * rateUsObj(Clone) instance. onRateNow also stores rate=1 in PlayerPrefs and opens url.
 */
using UnityEngine;

public class rateUs : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onRateNow()
	{
		PlayerPrefs.SetInt("rate",1);
		string url = "https://play.google.com/store/apps/details?id=com.example.wantedBalloons";
	    Application.OpenURL(url);
		GameObject.Find("fondoNegro").active = false;
		GameObject myObject = GameObject.Find("rateUsObj(Clone)");
		Destroy(myObject);
	}

	public void onRateAfter()
	{
		GameObject.Find("fondoNegro").active = false;
		GameObject myObject = GameObject.Find("rateUsObj(Clone)");
		Destroy(myObject);
	}




}
