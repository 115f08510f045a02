/*
 * Shows the splash theme for half a second, then starts PrinoZaActivity with a fade and finishes
 * itself.
 */
using Android.OS;
using Android.App;

namespace PrinoZa
{
	[Activity (Label = "PrinoZa", MainLauncher = true, Icon = "@drawable/appicon", Theme = "@style/Theme.Splash", ScreenOrientation = Android.Content.PM.ScreenOrientation.SensorLandscape)]			
	public class SplashActivity : Activity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			new Handler().PostDelayed(() => {
			StartActivity (typeof(PrinoZaActivity));
			OverridePendingTransition (global::Android.Resource.Animation.FadeIn, global::Android.Resource.Animation.FadeOut);
			// Finishing removes the splash from the back stack, so pressing back from the game
			// does not return here.
			this.Finish ();
			}, 500); 
		}
	}

}
