/*
 * Awake stores this instance in a static field, gets a Java object through the Android bridge and
 * asks it to show an ad at once; cerroBannerMethod later asks the same object and caches the
 * answer.
 */
using UnityEngine;

[System.Serializable]
public class AdMobControllerInterstitial : MonoBehaviour {

	[System.NonSerialized]
	static private AdMobControllerInterstitial s_Controller;

	private readonly string pubID = "YOUR_ADMOB_AD_UNIT_ID";
	private AndroidJavaObject jo;
	private float timer;
	private bool cerroBanner;

	void Awake () {
		s_Controller = this;

		AndroidJavaClass jc = new AndroidJavaClass("com.example.admob.Interstitial");
		// jo must be set here before showAdd or cerroBannerMethod run, because both call straight
		// into it.
		jo = jc.CallStatic<AndroidJavaObject>("instance",pubID);

		showAdd();
}


	
	public bool cerroBannerMethod()
	{
		cerroBanner = jo.Call<bool>("cerroBannerMethod");
		return cerroBanner;
	}

	public void showAdd()
	{
		jo.Call("showAdd");
	}

}
