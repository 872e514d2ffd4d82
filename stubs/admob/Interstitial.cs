// Stand-in for the Android ad plug-in's Java class com.example.admob.Interstitial. No ad service is
// reached: showing prints a line, and a shown ad counts as closed, since nobody is there to watch it.
namespace com.example.admob
{
	public class Interstitial
	{
		string adUnitId;
		bool shown;

		public static Interstitial instance (string adUnitId)
		{
			return new Interstitial { adUnitId = adUnitId };
		}

		public void showAdd ()
		{
			shown = true;
			System.Console.WriteLine ("interstitial shown: " + adUnitId);
		}

		public bool cerroBannerMethod ()
		{
			return shown;
		}
	}
}
